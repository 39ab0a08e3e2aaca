namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja dokumentu przychodowego. Every mapped property is virtual, so a loaded receipt is
    /// tracked by a change-tracking proxy and a lowered LeftStock is saved.
    /// </summary>
    public class WarehouseDocumentInPosition : GenericModel
    {
        /// <summary>
        /// Ilość przyjęta
        /// </summary>
        public virtual decimal Stock { get; set; }
        /// <summary>
        /// Ilość jeszcze nie rozchodowana z tej pozycji
        /// </summary>
        public virtual decimal LeftStock { get; set; }
        public virtual decimal? UnitGrossValue { get; set; }
        public virtual WarehousePart Part { get; set; }
        public virtual Warehouse Warehouse { get; set; }
    }
}
