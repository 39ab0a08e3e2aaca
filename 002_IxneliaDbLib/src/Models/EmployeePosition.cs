/*
 * Dictionary entry for employee positions; its copy constructor takes Id, Name and Description
 * from an existing position.
 */
namespace IxneliaDbLib.Models
{ 
    public class EmployeePosition : Dictionary
    {
        public EmployeePosition(EmployeePosition position)
        {
            Id = position.Id;
            Name = position.Name;
            Description = position.Description;
        }
        public EmployeePosition() { }
    }
}
