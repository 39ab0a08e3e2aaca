namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Rodzaj mediów
    /// </summary>
    public class MediaType : Dictionary
    {
        public virtual WarehouseUnit Unit { get; set; }
    }
}
