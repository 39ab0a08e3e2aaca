/*
 * Join record that pairs one employee with one training.
 */
namespace IxneliaDbLib.Models
{
    public class EmployeeTrainingEmployees : GenericModel
    {
        public Employee Employee { get; set; }
        public EmployeeTraining Training { get; set; }
    }
}
