/*
 * Dictionary entry whose copy constructor copies only Id and Name, not Description.
 */
namespace IxneliaDbLib.Models
{
    public class EmployeeDistinct: Dictionary
    {
        public EmployeeDistinct() { }
        public EmployeeDistinct(EmployeeDistinct distinct)
        {
            Id = distinct.Id;
            Name = distinct.Name;
        }
    }
}
