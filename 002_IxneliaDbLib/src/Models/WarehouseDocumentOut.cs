using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dokument rozchodowy
    /// </summary>
    public class WarehouseDocumentOut : GenericModel
    {
        /// <summary>
        /// Numer w roku dla danego typu dokumentu
        /// </summary>
        public virtual int Number { get; set; }
        /// <summary>
        /// Numer z typem, miesiącem i rokiem, np. "RW 3/5/2026"
        /// </summary>
        public virtual string NumberString { get; set; }
        public virtual DateTime? Date { get; set; }
        public virtual Warehouse SourceWarehouse { get; set; }
        public virtual WarehouseTypeOfOutDoc WarehouseTypeOfOutDoc { get; set; }
        public virtual Employee IssuingDocumentPerson { get; set; }
        public virtual Employee ReceivingPartPerson { get; set; }
        public virtual List<WarehouseDocumentOutPosition> StocksToRemove { get; set; }
    }
}
