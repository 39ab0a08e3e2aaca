using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Maszyna
    /// </summary>
    public class Machine : GenericModel
    {
        /// <summary>
        /// Priorytet maszyny; wyznacza dopuszczalny czas przestoju
        /// </summary>
        public MachinePriority? Priority { get; set; }
        /// <summary>
        /// Producent maszyny
        /// </summary>
        public virtual Contractor Manufacturer { get; set; }
        /// <summary>
        /// Firmy zewnętrzne, do których maszyna należy (leasing)
        /// </summary>
        public virtual List<Contractor> Contractors { get; set; }
        public virtual List<Reminder> Reminders { get; set; }
    }
}
