/*
 * Lists the 100 most recent outgoing documents, newest first, with their source warehouse and
 * issuing person. The documents are loaded into memory with ToList before they are mapped, so the
 * navigation properties are read from the loaded entities while the context is still open.
 */
using System;
using System.Linq;
using IxneliaDbLib.Db;

namespace ElleNo.Controllers.Warehouse.DocumentsOut.Listing {
    public class DocumentsOutListingFacade {
        public DocumentsOutListingResponse GetDocuments() {
            using (var dbContext = IxneliaDbContext.Create()) {
                var documents = dbContext.WarehouseDocumentsOut
                    .OrderByDescending(d => d.Date)
                    .Take(100)
                    .ToList();

                // A document with no Date gets DateTime.MinValue as its CreatedAt, and a null
                // SourceWarehouse or IssuingDocumentPerson throws during this mapping.
                var documentOuts = documents
                    .Select(src => new DocumentsOutListingResponse.DocumentOut {
                        Id = src.Id,
                        CreatedAt = src.Date ?? DateTime.MinValue,
                        Warehouse = new DocumentsOutListingResponse.DocumentOutWarehouse {
                            Id = src.SourceWarehouse.Id,
                            Name = src.SourceWarehouse.Name
                        },
                        IssuingDocumentPerson = new DocumentsOutListingResponse.DocumentOutEmployee {
                            Id = src.IssuingDocumentPerson.Id,
                            Name = src.IssuingDocumentPerson.Name,
                            Surname = src.IssuingDocumentPerson.Surname
                        }
                    })
                    .ToList();

                return new DocumentsOutListingResponse {
                    Documents = documentOuts
                };
            }
        }
    }
}
