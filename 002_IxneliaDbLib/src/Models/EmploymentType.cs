/*
 * Dictionary entry for employment types; its copy constructor takes Id, Name and Description from
 * another instance.
 */
namespace IxneliaDbLib.Models
{
    public class EmploymentType: Dictionary
    {
        public EmploymentType(EmploymentType employmentType)
        {
            Id = employmentType.Id;
            Name = employmentType.Name;
            Description = employmentType.Description;
        }
        public EmploymentType() { }
    }
}
