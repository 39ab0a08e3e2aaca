namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja dokumentu rozchodowego, pobrana z jednej pozycji przychodowej
    /// </summary>
    public class WarehouseDocumentOutPosition : GenericModel
    {
        public WarehouseDocumentOutPosition()
        {
        }

        /// <summary>
        /// Copy constructor for a split position; the receipt and the used part are not copied.
        /// </summary>
        public WarehouseDocumentOutPosition(WarehouseDocumentOutPosition position)
        {
            Stock = position.Stock;
            Part = position.Part;
            Warehouse = position.Warehouse;
            ChangeStockReason = position.ChangeStockReason;
            WarehouseDocumentOut = position.WarehouseDocumentOut;
        }

        public virtual decimal Stock { get; set; }
        public virtual WarehousePart Part { get; set; }
        public virtual Warehouse Warehouse { get; set; }
        public virtual WarehouseDocumentInPosition WarehouseDocumentInPosition { get; set; }
        public virtual WarehouseChangeStockReason ChangeStockReason { get; set; }
        public virtual WarehouseDocumentOut WarehouseDocumentOut { get; set; }
        /// <summary>
        /// Część użyta w naprawie lub przeglądzie, dla której powstała ta pozycja
        /// </summary>
        public virtual RepairUsedParts RepairReviewUsedPart { get; set; }
    }
}
