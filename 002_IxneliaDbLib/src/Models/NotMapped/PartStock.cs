namespace IxneliaDbLib.Models.NotMapped
{
    /// <summary>
    /// Stan części w magazynie, wypełniany po nazwach kolumn przez LibWarehousePartService.GetStocksSum
    /// </summary>
    public class PartStock
    {
        public long Id { get; set; }
        public string PartCode { get; set; }
        public string PartName { get; set; }
        public int PartMinimalStock { get; set; }
        public decimal PartStockAvailable { get; set; }
    }
}
