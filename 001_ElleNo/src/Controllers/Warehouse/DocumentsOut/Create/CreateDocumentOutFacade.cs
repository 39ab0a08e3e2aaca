/*
 * Creates an outgoing warehouse document from a request on behalf of a user. One database context
 * from RestDbContextFactory is opened for the whole operation and shared by the service, the user
 * preferences and the lookups. The document is created for the user and given its source
 * warehouse. It then gets one position per requested part, is passed to AddDocumentOut, and its id
 * is returned.
 */
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Services.Warehouse;
using ElleNo.Db;
using ElleNo.Services;

namespace ElleNo.Controllers.Warehouse.DocumentsOut.Create {
    public class CreateDocumentOutFacade {
        public CreateDocumentOutResponse Create(CreateDocumentOutRequest request, long userId) {
            using (var dbContext = RestDbContextFactory.Instance.Create()) {
                var service = new LibDocumentOutService(dbContext, new RestUserPreferences(dbContext), RestDbContextFactory.Instance);
                var person = dbContext.FindUser(userId);
                var warehouse = dbContext.FindWarehouse(request.WarehouseId);
                var document = service.CreateDocumentOut(person);
                document.SourceWarehouse = warehouse;

                // Positions are attached to the document before AddDocumentOut is called.
                AddPositions(dbContext, request, document, service);

                service.AddDocumentOut(document, person);

                // The id is read after AddDocumentOut, so it holds whatever value that call left
                // on the document.
                return Response(document);
            }
        }

        private void AddPositions(IxneliaDbContext dbContext, CreateDocumentOutRequest request, WarehouseDocumentOut document, LibDocumentOutService service) {
            // A null Positions list throws here, and an empty one adds no positions.
            foreach (var reqPosition in request.Positions) {
                var part = dbContext.FindWarehousPart(reqPosition.PartId);
                var position = service.CreatePosition(document);
                position.Part = part;
                position.Stock = reqPosition.Stock;

                service.AddPositionToDocument(document, position);
            }
        }

        private CreateDocumentOutResponse Response(WarehouseDocumentOut document) {
            return new CreateDocumentOutResponse {
                DocumentOutId = document.Id
            };
        }
    }
}
