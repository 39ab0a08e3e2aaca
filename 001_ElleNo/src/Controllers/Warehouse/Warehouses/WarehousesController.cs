/*
 * GET endpoint at api/warehouse/warehouses that returns the active warehouses, ordered by name, as
 * loaded on a background task by GetWarehousesFacade.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using ElleNo.Controllers.Warehouse.Warehouses.Get;
using ElleNo.Models.Warehouse;

namespace ElleNo.Controllers.Warehouse.Warehouses {
    [RoutePrefix("api/warehouse/warehouses")]
    public class WarehousesController : ApiController {
        [Route("")]
        public Task<List<AWarehouse>> Get() {
            var facade = new GetWarehousesFacade();
            return facade.GetWarehousesAsync();
        }
    }
}
