/*
 * Request body for creating an outgoing document: the source warehouse id, and for each position a
 * part id and its Stock value.
 */
using System.Collections.Generic;

namespace ElleNo.Controllers.Warehouse.DocumentsOut.Create {
    public class CreateDocumentOutRequest {
        public long WarehouseId { get; set; }
        public List<CreateDocumentOutPosition> Positions { get; set; }
    }

    public class CreateDocumentOutPosition {
        public long PartId { get; set; }
        public long Stock { get; set; }
    }
}
