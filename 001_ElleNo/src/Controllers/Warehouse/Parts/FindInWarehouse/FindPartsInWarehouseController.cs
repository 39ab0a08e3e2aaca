/*
 * Authorised GET endpoint at api/warehouse/parts-in-warehouse that takes warehouseId and an
 * optional code from the query string and runs FindPartsInWarehouseFacade on a thread-pool task.
 */
using System.Threading.Tasks;
using System.Web.Http;

namespace ElleNo.Controllers.Warehouse.Parts.FindInWarehouse {
    [Authorize]
    [RoutePrefix("api/warehouse/parts-in-warehouse")]
    public class FindPartsInWarehouseController : ApiController {
        [Route("")]
        public Task<FindPartsResponse> GetParts([FromUri]long warehouseId, [FromUri]string code = null) {
            return Task<FindPartsResponse>.Factory.StartNew(() => {
                var facade = new FindPartsInWarehouseFacade();
                return facade.Find(warehouseId, code);
            });
        }
    }
}
