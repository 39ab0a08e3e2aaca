/*
 * Finds the parts stocked in a warehouse, optionally narrowed by a code, and maps each one to a
 * FoundPart with its stock levels.
 */
using System.Linq;
using System.Web.Http;
using IxneliaDbLib.Db;
using IxneliaDbLib.Services.Warehouse;

namespace ElleNo.Controllers.Warehouse.Parts.FindInWarehouse {
    public class FindPartsInWarehouseFacade {
        public FindPartsResponse Find(long warehouseId, string code) {
            using (var dbContext = IxneliaDbContext.Create()) {
                // The false argument and a possibly null code are passed unchanged to the library
                // call.
                var partsWithStock = LibWarehousePartService.GetPartsWithStock(dbContext, warehouseId, false, code);
                // The result is mapped and materialised inside the using block, so the context is
                // still open while it is enumerated.
                var foundParts = partsWithStock.Select(part => new FoundPart {
                    Id = part.Id,
                    Code = part.PartCode,
                    Name = part.Name,
                    BarCode = part.BarCode,
                    Stock = part.Stock,
                    MinimalStock = part.MinimalStock,
                    CriticalStock = part.CriticalStock
                }).ToList();

                return new FindPartsResponse {
                    Parts = foundParts
                };
            }
        }
    }
}
