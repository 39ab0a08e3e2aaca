using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Część magazynowa. Every mapped property is virtual, so a loaded part is tracked by a
    /// change-tracking proxy and its edits are saved without DetectChanges.
    /// </summary>
    public class WarehousePart : GenericModel
    {
        public virtual string PartCode { get; set; }
        public virtual string Name { get; set; }
        public virtual string BarCode { get; set; }
        /// <summary>
        /// Stan minimalny; poniżej niego powstaje przypomnienie. Ujemny wyłącza przypomnienia.
        /// </summary>
        public virtual int MinimalStock { get; set; }
        public virtual int CriticalStock { get; set; }
        public virtual string CatalogNumber { get; set; }
        public virtual string UndefiniedField1 { get; set; }
        public virtual string UndefiniedField2 { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// Kiedy ostatnio stan spadł poniżej minimalnego
        /// </summary>
        public virtual DateTime? DateOfLastExceeding { get; set; }
        public virtual bool IsPriorityPart { get; set; }
        public virtual decimal? UnitNetValue { get; set; }

        public virtual WarehouseTypeOfPart TypeOfPart { get; set; }
        public virtual Contractor Producer { get; set; }
        public virtual Contractor Supplier { get; set; }
        public virtual WarehouseUnit Unit { get; set; }

        public virtual ICollection<CrashReport> CrashReportsRecommended { get; set; }
        public virtual ICollection<CrashReport> CrashReportsReplaced { get; set; }
        public virtual ICollection<Warehouse> WithdrawedInWarehouses { get; set; }
    }
}
