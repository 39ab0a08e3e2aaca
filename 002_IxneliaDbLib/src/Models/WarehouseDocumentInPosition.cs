namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja dokumentu przychodowego
    /// </summary>
    public class WarehouseDocumentInPosition : GenericModel
    {
        /// <summary>
        /// Ilość przyjęta
        /// </summary>
        public decimal Stock { get; set; }
        /// <summary>
        /// Ilość jeszcze nie rozchodowana z tej pozycji
        /// </summary>
        public decimal LeftStock { get; set; }
        public decimal? UnitGrossValue { get; set; }
        public virtual WarehousePart Part { get; set; }
        public virtual Warehouse Warehouse { get; set; }
    }
}
