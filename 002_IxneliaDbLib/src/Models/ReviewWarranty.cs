/*
 * Dictionary entry for review warranties, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class ReviewWarranty : Dictionary
    {
    }
}
