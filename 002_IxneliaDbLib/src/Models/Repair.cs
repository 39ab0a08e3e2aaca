using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zlecenie naprawy
    /// </summary>
    public class Repair : GenericModel
    {
        public virtual Machine Machine { get; set; }
        /// <summary>
        /// Zatrzymanie maszyny
        /// </summary>
        public DateTime? DateOfMachineStop { get; set; }
        /// <summary>
        /// Zakończenie naprawy
        /// </summary>
        public DateTime? DateOfDone { get; set; }
        /// <summary>
        /// Pracownicy wykonujący naprawę
        /// </summary>
        public virtual List<ActivityWorker> WorkersDb { get; set; }
    }
}
