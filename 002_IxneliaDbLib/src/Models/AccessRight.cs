/*
 * Dictionary entry for an access right, adding an integer Value.
 */
namespace IxneliaDbLib.Models
{
    public class AccessRight : Dictionary
    {
        public int Value { get; set; }
    }
}
