/*
 * Warehouse part entity: its codes and name, stock thresholds, net price and the date it last fell
 * low, its type, producer, supplier and unit, plus the crash reports that recommend or replace it
 * and the warehouses it was withdrawn from.
 */
using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Część magazynowa
    /// </summary>
    public class WarehousePart : GenericModel
    {
        public string PartCode { get; set; }
        public string Name { get; set; }
        public string BarCode { get; set; }
        /// <summary>
        /// Stan minimalny; poniżej niego powstaje przypomnienie. Ujemny wyłącza przypomnienia.
        /// </summary>
        public int MinimalStock { get; set; }
        public int CriticalStock { get; set; }
        public string CatalogNumber { get; set; }
        public string UndefiniedField1 { get; set; }
        public string UndefiniedField2 { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Kiedy ostatnio stan spadł poniżej minimalnego
        /// </summary>
        public DateTime? DateOfLastExceeding { get; set; }
        public bool IsPriorityPart { get; set; }
        public decimal? UnitNetValue { get; set; }

        public virtual WarehouseTypeOfPart TypeOfPart { get; set; }
        public virtual Contractor Producer { get; set; }
        public virtual Contractor Supplier { get; set; }
        public virtual WarehouseUnit Unit { get; set; }

        /// <summary>
        /// CrashReport refers to parts through two lists, RecommendedParts and PartsReplaced, so
        /// the part keeps one collection for each side.
        /// </summary>
        public virtual ICollection<CrashReport> CrashReportsRecommended { get; set; }
        public virtual ICollection<CrashReport> CrashReportsReplaced { get; set; }
        /// <summary>
        /// Other side of Warehouse.WithdrawedParts, the withdrawal link.
        /// </summary>
        public virtual ICollection<Warehouse> WithdrawedInWarehouses { get; set; }
    }
}
