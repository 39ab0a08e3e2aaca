/*
 * Dictionary entry for organizational units; its copy constructor takes Id, Name and Description
 * from another unit.
 */
namespace IxneliaDbLib.Models
{
    public class EmployeeOrganizationalUnit : Dictionary
    {
        public EmployeeOrganizationalUnit(EmployeeOrganizationalUnit unit) {
            Id = unit.Id;
            Name = unit.Name;
            Description = unit.Description;
        }
        public EmployeeOrganizationalUnit() { }
    }
}
