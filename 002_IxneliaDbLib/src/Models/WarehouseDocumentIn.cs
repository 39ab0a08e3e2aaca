namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dokument przychodowy
    /// </summary>
    public class WarehouseDocumentIn : GenericModel
    {
        public virtual Warehouse Warehouse { get; set; }
    }
}
