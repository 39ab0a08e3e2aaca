/*
 * GET endpoint at api/warehouse/parts that returns the task from GetWarehousePartsFacade, so the
 * part list is loaded off the request thread.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using ElleNo.Controllers.Warehouse.Parts.Get;
using ElleNo.Models.Warehouse;

namespace ElleNo.Controllers.Warehouse.Parts {
    [RoutePrefix("api/warehouse/parts")]
    public class PartsController : ApiController {
        [Route("")]
        public Task<List<AWarehousePart>> GetParts() {
            var facade = new GetWarehousePartsFacade();

            return facade.GetPartsAsync();
        }
    }
}
