/*
 * Two man-hour data modes with the fixed integer values zero and one.
 */
namespace IxneliaDbLib.Models
{
    public enum ManHoursDataMode
    {
        Incremental = 0,
        CounterState = 1
    }
}
