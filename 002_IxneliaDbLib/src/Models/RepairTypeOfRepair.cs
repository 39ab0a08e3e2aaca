/*
 * Dictionary entry for types of repair, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class RepairTypeOfRepair : Dictionary
    {
    }
}
