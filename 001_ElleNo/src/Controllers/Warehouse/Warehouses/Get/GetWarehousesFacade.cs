/*
 * Loads the active warehouses ordered by name and projects each one to its id and name, so
 * inactive warehouses are filtered out in the query itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneliaDbLib.Db;
using ElleNo.Models.Warehouse;

namespace ElleNo.Controllers.Warehouse.Warehouses.Get {
    public class GetWarehousesFacade {
        public Task<List<AWarehouse>> GetWarehousesAsync() {
            // Runs the query on a thread-pool task, and the database context lives only inside
            // that task.
            return Task<List<AWarehouse>>.Factory.StartNew(GetWarehouses);
        }

        private List<AWarehouse> GetWarehouses() {
            using (var dbContext = IxneliaDbContext.Create()) {
                return dbContext.Warehouse
                    .Where(w => w.IsActive)
                    .OrderBy(w => w.Name)
                    .Select(w => new AWarehouse {
                        Id = w.Id,
                        Name = w.Name
                    })
                    .ToList();
            }
        }
    }
}
