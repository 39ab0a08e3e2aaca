/*
 * One part found in a warehouse, with its codes and stock levels; Stock is nullable, while the
 * minimal and critical levels are not.
 */
namespace ElleNo.Controllers.Warehouse.Parts.FindInWarehouse {
    public class FoundPart {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string BarCode { get; set; }
        public decimal? Stock { get; set; }
        public int MinimalStock { get; set; }
        public int CriticalStock { get; set; }
    }
}
