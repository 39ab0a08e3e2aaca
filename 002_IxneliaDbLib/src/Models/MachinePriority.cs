/*
 * Machine priority levels with explicit values, so stored integers keep their meaning.
 */
namespace IxneliaDbLib.Models
{
    public enum MachinePriority
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
