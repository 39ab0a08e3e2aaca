/*
 * Builds and saves warehouse issue documents whose positions draw stock from earlier receipt
 * positions, oldest first. A new document is prefilled from the user. Positions are then created,
 * split across receipt positions that still hold stock, and added. AddDocumentOut numbers the
 * document, lowers the receipt positions' remaining stock, syncs the linked repair used parts,
 * saves, and then raises stock level reminders. The injected context carries most changes, while
 * contexts made by the factory read the stored document and stamp parts separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;
using IxneliaDbLib.Services.Reminder;
using IxneliaDbLib.Services.User;

namespace IxneliaDbLib.Services.Warehouse
{
    public class LibDocumentOutService
    {
        private LibWarehouseService _warehouseService;
        private IxneliaDbContext _dbContext;
        /// <summary>
        /// Makes separate short-lived contexts, used to read the stored state of a document and to
        /// save part timestamps apart from the shared context.
        /// </summary>
        private DbContextFactory _dbContextFactory;

        public LibDocumentOutService(
            IxneliaDbContext dbContext,
            IUserPreferences userPreferences,
            DbContextFactory dbContextFactory)
        {
            _dbContext = dbContext;
            _dbContextFactory = dbContextFactory;
            _warehouseService = new LibWarehouseService(dbContext, userPreferences);
        }

        /// <summary>
        /// Returns an unsaved document prefilled for the user: the user's default warehouse as
        /// source, the user's employee as both issuing and receiving person, the current time, and
        /// the out-document type named RW (null when no type has that name).
        /// </summary>
        public WarehouseDocumentOut CreateDocumentOut(Models.User user)
        {
            var document = new WarehouseDocumentOut()
            {
                StocksToRemove = new List<WarehouseDocumentOutPosition>(),
                SourceWarehouse = _warehouseService.DefaultWarehouse(user)
            };
            document.ReceivingPartPerson = document.IssuingDocumentPerson = user.Employee;
            document.Date = DateTime.Now;
            document.WarehouseTypeOfOutDoc = _dbContext.WarehouseTypeOfOutDocs.FirstOrDefault(d => d.Name.Equals("RW"));
            return document;
        }

        /// <summary>
        /// Order matters: numbering and remaining-stock updates are only for new documents, used
        /// parts are synced before the single SaveChanges, and reminders run after it.
        /// </summary>
        public WarehouseDocumentOut AddDocumentOut(WarehouseDocumentOut document, Models.User loggedUser)
        {
            BeforeSaveNewDocumentOut(document, 0);
            BeforeSaveDocumentOut(document);

            _dbContext.WarehouseDocumentsOut.Add(document);
            _dbContext.SaveChanges();

            AfterSaveDocumentOut(document, loggedUser);

            return document;
        }

        public void AfterSaveDocumentOut(WarehouseDocumentOut document, Models.User loggedUser)
        {
            GenerateStockLevelReminders(document, loggedUser);
        }

        /// <summary>
        /// An existing number is left untouched. Otherwise the method takes the highest number
        /// among stored documents of the same type dated in the reference year and adds one plus
        /// the offset; with no such documents the result is 1 plus the offset. Example: highest 7
        /// and offset 2 give 9. Documents not yet saved are not counted by the query, so the offset
        /// lets callers number several of them in a row.
        /// </summary>
        public void GenerateDocumentNumberIfNeeded(WarehouseDocumentOut document, int documentOffset = 0)
        {
            if (string.IsNullOrEmpty(document.NumberString))
            {
                // A document without a date is numbered by the current year and month.
                var refDate = document.Date ?? DateTime.Now;
                document.Number =
                (_dbContext.WarehouseDocumentsOut
                    .Where(d =>
                        d.Date != null &&
                        d.Date.Value.Year == refDate.Year &&
                        d.WarehouseTypeOfOutDoc.Id == document.WarehouseTypeOfOutDoc.Id)
                .Max(d => (int?)d.Number) + 1 + documentOffset) ?? 1 + documentOffset;

                // Gives the form "TYPE N/M/YYYY", with the month not zero-padded.
                document.NumberString = string.Format("{0} {1}/{2}/{3}",
                    document.WarehouseTypeOfOutDoc.Name,
                    document.Number,
                    refDate.Month,
                    refDate.Year);
            }
        }

        public void BeforeSaveNewDocumentOut(WarehouseDocumentOut document, int documentOffset = 0)
        {
            GenerateDocumentNumberIfNeeded(document, documentOffset);

            UpdateLeftStockForAddedOutPositions(document, document.StocksToRemove);
        }

        /// <summary>
        /// Places each position in the document's source warehouse and subtracts its quantity from
        /// the linked receipt position's remaining stock; running it twice for the same positions
        /// would subtract twice.
        /// </summary>
        public void UpdateLeftStockForAddedOutPositions(WarehouseDocumentOut document, ICollection<WarehouseDocumentOutPosition> outPositions)
        {
            foreach (var position in outPositions)
            {
                position.Warehouse = document.SourceWarehouse;
                position.WarehouseDocumentInPosition.LeftStock -= position.Stock;
            }
        }

        public void BeforeSaveDocumentOut(WarehouseDocumentOut document)
        {
            UpdateUsedParts(document);
        }

        /// <summary>
        /// Copies quantity, gross unit price (0 when the receipt position has none), part and
        /// warehouse from each position onto its linked repair used part, then deletes the used
        /// parts of positions dropped since the last save.
        /// </summary>
        private void UpdateUsedParts(WarehouseDocumentOut document)
        {
            foreach (var outPos in document.StocksToRemove)
            {
                // update
                if (outPos.RepairReviewUsedPart != null)
                {
                    var usedPart = outPos.RepairReviewUsedPart;
                    usedPart.Amount = outPos.Stock;
                    usedPart.UnitPrice = outPos.WarehouseDocumentInPosition.UnitGrossValue ?? 0;
                    usedPart.Part = outPos.Part;
                    usedPart.Warehouse = outPos.Warehouse;
                }
            }
            RemoveUsedPartsForRemovedOutPositions(document);
        }

        private void RemoveUsedPartsForRemovedOutPositions(WarehouseDocumentOut editedDocument)
        {
            // A separate context gives the stored version of the document, unaffected by edits
            // tracked in the shared context; when no stored document has this Id, nothing is
            // removed.
            using (var originalContext = _dbContextFactory.Create())
            {
                WarehouseDocumentOut originalDocument = originalContext.WarehouseDocumentsOut.Find(editedDocument.Id);
                if (originalDocument != null)
                {
                    // find removed positions
                    var removedOutPos = originalDocument.StocksToRemove
                        .Where(p => (editedDocument.StocksToRemove.Find(p2 => p2.Id == p.Id)) == null);
                    foreach (WarehouseDocumentOutPosition p in removedOutPos)
                    {
                        if (p.RepairReviewUsedPart != null)
                        {
                            // The used part is removed through the shared context so the deletion
                            // is saved with the rest of the document; this method does not save by
                            // itself.
                            RepairUsedParts usedPart = _dbContext.RepairUsedParts.Find(p.RepairReviewUsedPart.Id);
                            if (usedPart != null)
                            {
                                _dbContext.RepairUsedParts.Remove(usedPart);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a position with quantity 1, the source warehouse and the "Other" change-stock
        /// reason (null when none is found); its receipt position is assigned later, when
        /// AddPositionToDocument splits it.
        /// </summary>
        public WarehouseDocumentOutPosition CreatePosition(WarehouseDocumentOut document)
        {
            var position = new WarehouseDocumentOutPosition();
            position.Warehouse = document.SourceWarehouse;
            position.Stock = 1;
            position.ChangeStockReason = _dbContext.WarehouseChangeStockReason.FirstOrDefault(r => r.Name.Equals(WarehouseChangeStockReason.Other));
            position.WarehouseDocumentOut = document;
            return position;
        }

        /// <summary>
        /// Adds the split result rather than the given position; when the part has never been
        /// received, nothing is added.
        /// </summary>
        public void AddPositionToDocument(WarehouseDocumentOut document, WarehouseDocumentOutPosition position)
        {
            var outpos = GetDocOutPositionsConnectedWithInPos(position, document.SourceWarehouse.Id);
            foreach (var p in outpos)
            {
                document.StocksToRemove.Add(p);
            }
        }

        /// <summary>
        /// Splits OutPosition to many positions if needed. If no InPosition with leftStock is found, returns the position
        /// conected with the last InPosition (last inventory price is taken).
        /// </summary>
        public List<WarehouseDocumentOutPosition> GetDocOutPositionsConnectedWithInPos(WarehouseDocumentOutPosition orgOutPosition, long warehouseId)
        {
            // Receipt positions are used in ascending Id order, so stock leaves in the order it
            // arrived.
            var availablePos = GetAvailablePositions(orgOutPosition.Part.Id, warehouseId);

            List<WarehouseDocumentOutPosition> outPositions = new List<WarehouseDocumentOutPosition>();
            decimal leftStock = orgOutPosition.Stock;
            // Example: 5 requested, receipt positions with 2 and 4 left. A copy takes 2 from the
            // first; the second then has 4 >= 3, so the original takes 3 and the loop stops. If
            // all receipt positions run out first, only copies are returned, covering just the
            // available quantity.
            foreach (var inPos in availablePos)
            {
                if (inPos.LeftStock >= leftStock)
                {
                    orgOutPosition.WarehouseDocumentInPosition = inPos;
                    orgOutPosition.Stock = leftStock;
                    outPositions.Add(orgOutPosition);
                    break;
                }
                else
                {
                    var newOutPos = new WarehouseDocumentOutPosition(orgOutPosition);
                    newOutPos.WarehouseDocumentInPosition = inPos;
                    newOutPos.Stock = inPos.LeftStock;
                    outPositions.Add(newOutPos);

                    leftStock -= inPos.LeftStock;
                }
            }

            // With no receipt position holding stock in this warehouse, the original keeps its
            // quantity and is tied to the newest receipt position of the part in any warehouse,
            // which supplies its price.
            if (outPositions.Count == 0)
            {
                var inPos = GetLastInPosition(orgOutPosition.Part.Id);
                if (inPos != null)
                {
                    orgOutPosition.WarehouseDocumentInPosition = inPos;
                    outPositions.Add(orgOutPosition);
                }
            }

            return outPositions;
        }

        /// <summary>
        /// Gets InPositons of the given part in the given warehouse with leftStock
        /// sorted by id in ascending order.
        /// </summary>
        private List<WarehouseDocumentInPosition> GetAvailablePositions(long partId, long warehouseId)
        {
            return _dbContext.WarehouseDocumentInPositions
                .Where(position => position.Part.Id == partId && position.LeftStock > 0 && position.Warehouse.Id == warehouseId)
                .OrderBy(position => position.Id)
                .ToList();
        }

        /// <summary>
        /// Gets last added InPosition (last inventory take).
        /// </summary>
        private WarehouseDocumentInPosition GetLastInPosition(long partId)
        {
            return _dbContext.WarehouseDocumentInPositions.OrderByDescending(p => p.Id)
                .FirstOrDefault(p => p.Part.Id == partId);
        }

        /// <summary>
        /// Generates report about parts whiches stock is below defined level.
        /// </summary>
        /// <param name="document"></param>
        public void GenerateStockLevelReminders(
           WarehouseDocumentOut document,
           Models.User loggedUser)
        {
            List<PartStock> tooLowList = new List<PartStock>();
            // Only parts with a minimal stock of zero or more are checked. A part that appears in
            // several positions is checked once per position and can be listed more than once.
            foreach (var p in document.StocksToRemove.Where(p => p.Part.MinimalStock >= 0).ToList())
            {
                PartStock partStock = LibWarehousePartService.GetStocksSum(_dbContext, p.Part.Id, document.SourceWarehouse.Id);
                // Strictly below: stock equal to the minimum does not trigger a reminder.
                if (partStock.PartStockAvailable < p.Part.MinimalStock)
                {
                    tooLowList.Add(partStock);
                }
            }

            if (tooLowList.Count > 0)
            {
                new LibReminderService(_dbContext)
                    .AddOrUpdateStockLevelReminder(document, tooLowList, loggedUser);
                UpdateDateOfLastExceeding(tooLowList);
            }
        }

        private void UpdateDateOfLastExceeding(List<PartStock> tooLowList)
        {
            // Stamps every listed part with one shared timestamp in its own context, which is
            // saved at once and apart from the shared context.
            using (var context = _dbContextFactory.Create())
            { 
                var now = DateTime.Now;
                foreach (PartStock p in tooLowList)
                {
                    WarehousePart part = context.WarehouseParts.Find(p.Id);
                    if (part != null)
                    {
                        part.DateOfLastExceeding = now;
                    }
                }
                context.SaveChanges();
            }
        }
    }
}
