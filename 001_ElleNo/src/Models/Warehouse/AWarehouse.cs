/*
 * Warehouse summary returned by the warehouses endpoint: id and name.
 */
namespace ElleNo.Models.Warehouse {
    public class AWarehouse {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
