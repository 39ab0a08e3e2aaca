/*
 * Dictionary entry for action types; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class ActionType : Dictionary
    {
    }
}
