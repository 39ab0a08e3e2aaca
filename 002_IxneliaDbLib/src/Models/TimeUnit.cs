/*
 * Dictionary entry for time units; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class TimeUnit : Dictionary
    {
    }
}
