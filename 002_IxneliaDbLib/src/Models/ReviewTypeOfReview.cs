/*
 * Review-type lookup entry, with a name and description, and its reviews.
 */
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Typ przeglądu
    /// </summary>
    public class ReviewTypeOfReview : Dictionary
    {
        public virtual List<Review> Reviews { get; set; }
    }
}
