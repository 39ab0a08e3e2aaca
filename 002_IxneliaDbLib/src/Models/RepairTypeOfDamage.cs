/*
 * Dictionary entry for types of damage in repairs, with no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class RepairTypeOfDamage : Dictionary
    {
    }
}
