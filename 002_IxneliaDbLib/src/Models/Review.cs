using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Przegląd
    /// </summary>
    public class Review : GenericModel
    {
        public virtual ReviewTypeOfReview TypeOfReview { get; set; }
        /// <summary>
        /// Pracownicy wykonujący przegląd
        /// </summary>
        public virtual List<ActivityWorker> WorkersDb { get; set; }
    }
}
