/*
 * Loads every warehouse part ordered by code and projects each one to its id, name and code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneliaDbLib.Db;
using ElleNo.Models.Warehouse;

namespace ElleNo.Controllers.Warehouse.Parts.Get {
    public class GetWarehousePartsFacade {
        public Task<List<AWarehousePart>> GetPartsAsync() {
            // The blocking database query runs on a thread-pool task, and the context is created
            // and disposed inside that task.
            return Task<List<AWarehousePart>>.Factory.StartNew(GetParts);
        }

        private List<AWarehousePart> GetParts() {
            using (var dbContext = IxneliaDbContext.Create()) {
                return dbContext.WarehouseParts
                    .OrderBy(p => p.PartCode)
                    .Select(p => new AWarehousePart {
                        Id = p.Id,
                        Name = p.Name,
                        Code = p.PartCode
                    })
                    .ToList();
            }
        }
    }
}
