/*
 * Listing payload built by DocumentsOutListingFacade: a list of documents, each with an id, a
 * creation time, a source warehouse and an issuing employee. The data is held in public fields,
 * not properties.
 */
using System;
using System.Collections.Generic;

namespace ElleNo.Controllers.Warehouse.DocumentsOut.Listing {
    public class DocumentsOutListingResponse {
        public List<DocumentOut> Documents;

        public class DocumentOut {
            public long Id;
            /// <summary>
            /// DateTime.MinValue when the source document has no date.
            /// </summary>
            public DateTime CreatedAt;
            public DocumentOutWarehouse Warehouse;
            public DocumentOutEmployee IssuingDocumentPerson;
        }

        public class DocumentOutWarehouse {
            public long Id;
            public string Name;
        }

        public class DocumentOutEmployee {
            public long Id;
            public string Name;
            public string Surname;
        }
    }
}
