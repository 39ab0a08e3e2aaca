namespace IxneliaDbLib.Models.NotMapped
{
    /// <summary>
    /// Część ze stanem w magazynie, wypełniana po nazwach kolumn przez LibWarehousePartService.GetPartsWithStock
    /// </summary>
    public class WarehousePartWithStock
    {
        public long Id { get; set; }
        public string PartCode { get; set; }
        public string Name { get; set; }
        public string BarCode { get; set; }
        public int MinimalStock { get; set; }
        public int CriticalStock { get; set; }
        /// <summary>
        /// Przychody minus rozchody; null dla części spoza magazynu
        /// </summary>
        public decimal? Stock { get; set; }
    }
}
