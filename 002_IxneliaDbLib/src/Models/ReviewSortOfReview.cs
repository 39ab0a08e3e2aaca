/*
 * Dictionary entry for sorts of review; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class ReviewSortOfReview : Dictionary
    {
    }
}
