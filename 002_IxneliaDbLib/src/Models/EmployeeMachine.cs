/*
 * Links an employee to a machine, recording whether the employee is responsible, the scope of that
 * responsibility and annotations.
 */
namespace IxneliaDbLib.Models
{
    public class EmployeeMachine : GenericModel
    {
        public bool IsEmployeeResponsible { get; set; }

        public string ScopeOfResponsibility { get; set; }

        public string Annotations { get; set; }

        public virtual Machine Machine { get; set; }

        public virtual Employee Employee { get; set; }
    }
}
