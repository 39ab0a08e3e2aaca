/*
 * Reply to a document creation, carrying the new document's id.
 */
namespace ElleNo.Controllers.Warehouse.DocumentsOut.Create {
    public class CreateDocumentOutResponse {
        public long DocumentOutId { get; set; }
    }
}
