/*
 * Dictionary entry for event types, adding no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class EventType : Dictionary
    {
    }
}
