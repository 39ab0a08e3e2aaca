using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zgłoszenie naprawy/przeglądu
    /// </summary>
    public class CrashReport : GenericModel
    {
        public virtual List<ActivityWorker> WorkersDb { get; set; }
        /// <summary>
        /// Części zalecane do wymiany
        /// </summary>
        public virtual List<WarehousePart> RecommendedParts { get; set; }
        /// <summary>
        /// Części wymienione
        /// </summary>
        public virtual List<WarehousePart> PartsReplaced { get; set; }
    }
}
