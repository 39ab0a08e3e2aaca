/*
 * Exposes authorised endpoints at api/warehouse/documents/outs. POST creates a document for the
 * calling user through CreateDocumentOutFacade, and GET lists documents through
 * DocumentsOutListingFacade. Each handler runs its facade on a thread-pool task.
 */
using System.Threading.Tasks;
using System.Web.Http;
using Microsoft.AspNet.Identity;
using ElleNo.Controllers.Warehouse.DocumentsOut.Create;
using ElleNo.Controllers.Warehouse.DocumentsOut.Listing;

namespace ElleNo.Controllers.Warehouse.DocumentsOut {
    [Authorize]
    [RoutePrefix("api/warehouse/documents/outs")]
    public class DocumentsOutController : ApiController {
        [HttpPost]
        [Route("")]
        public Task<CreateDocumentOutResponse> CreateDocument(CreateDocumentOutRequest request) {
            // The user id is parsed here, outside the task, and long.Parse throws if the identity
            // id is not numeric.
            var userId = long.Parse(User.Identity.GetUserId());

            return Task<CreateDocumentOutResponse>.Factory.StartNew(() => {
                var facade = new CreateDocumentOutFacade();
                return facade.Create(request, userId);
            });
        }

        [HttpGet]
        [Route("")]
        public Task<DocumentsOutListingResponse> GetDocuments() {
            return Task<DocumentsOutListingResponse>.Factory.StartNew(() => {
                var facade = new DocumentsOutListingFacade();

                return facade.GetDocuments();
            });
        }
    }
}
