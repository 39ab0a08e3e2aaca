/*
 * Part summary returned by the parts endpoint: id, name and code.
 */
namespace ElleNo.Models.Warehouse {
    public class AWarehousePart {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
