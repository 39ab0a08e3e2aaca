/*
 * Dictionary entry for reminder statuses, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class ReminderStatus : Dictionary
    {
    }
}
