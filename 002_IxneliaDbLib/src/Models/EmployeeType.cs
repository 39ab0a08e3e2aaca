/*
 * Dictionary entry for employee types; its copy constructor takes Id, Name and Description from
 * another instance.
 */
namespace IxneliaDbLib.Models
{
    public class EmployeeType : Dictionary
    {
        public EmployeeType(EmployeeType employeeType)
        {
            Id = employeeType.Id;
            Name = employeeType.Name;
            Description = employeeType.Description;
        }
        public EmployeeType() { }
    }
}
