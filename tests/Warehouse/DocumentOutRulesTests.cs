/*
 * Tests the rules for issue documents against the shared database, using LibDocumentOutService,
 * LibReminderService and LibWarehouseService. It checks numbering per document type and year,
 * splitting a position across receipt positions, reminders when stock falls below the minimum, and
 * the default warehouse of a user. Each test starts from emptied tables and seeds data with
 * TestDb.Add, using separate calls where the order of Ids matters. The work itself happens in a
 * fresh context. Lookup rows such as the RW type, the reminder type and the change reason are not
 * in the tables Reset empties, so the tests look them up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleNo.Db;
using ElleNo.Services;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;
using IxneliaDbLib.Services.Reminder;
using IxneliaDbLib.Services.Warehouse;
using Xunit;

namespace Tests.WarehouseRules
{
    public class DocumentOutRulesTests
    {
        private readonly Warehouse _warehouse = new Warehouse { Name = "Główny", IsActive = true };
        private readonly Warehouse _other = new Warehouse { Name = "Drugi", IsActive = true };
        private readonly User _user = new User { Employee = new Employee { Name = "Jan", Surname = "Kowalski" } };

        public DocumentOutRulesTests()
        {
            TestDb.Reset();
        }

        /// <summary>
        /// The service works on the given context, with user preferences read from that same
        /// context.
        /// </summary>
        private static LibDocumentOutService Service(IxneliaDbContext context)
        {
            return new LibDocumentOutService(context, new RestUserPreferences(context), RestDbContextFactory.Instance);
        }

        [Fact]
        public void NumberIsOneAboveTheHighestOfTheYearAndType()
        {
            var year = new DateTime(2031, 5, 10);
            using (var context = IxneliaDbContext.Create())
            {
                var rw = context.WarehouseTypeOfOutDocs.First(t => t.Name == "RW");
                var first = new WarehouseDocumentOut { Date = year, WarehouseTypeOfOutDoc = rw };
                // No RW document exists in 2031 yet, so the number is 1 and NumberString joins
                // type, number, month and year.
                Service(context).GenerateDocumentNumberIfNeeded(first);
                Assert.Equal(1, first.Number);
                Assert.Equal("RW 1/5/2031", first.NumberString);

                var other = new WarehouseTypeOfOutDoc { Name = "WZ" };
                // These are saved through a separate context, so the rows below fetch them with
                // Find to attach instances that this context tracks.
                TestDb.Add(other, _warehouse);
                // RW 41 in the same year, RW 90 in the year before and WZ 70 in the same year.
                // Only the first shares both type and year, so the next number is 42, even though
                // its month differs.
                context.WarehouseDocumentsOut.Add(new WarehouseDocumentOut { Date = year.AddMonths(-3), Number = 41, WarehouseTypeOfOutDoc = rw, SourceWarehouse = context.Warehouse.Find(_warehouse.Id) });
                context.WarehouseDocumentsOut.Add(new WarehouseDocumentOut { Date = year.AddYears(-1), Number = 90, WarehouseTypeOfOutDoc = rw, SourceWarehouse = context.Warehouse.Find(_warehouse.Id) });
                context.WarehouseDocumentsOut.Add(new WarehouseDocumentOut { Date = year, Number = 70, WarehouseTypeOfOutDoc = context.WarehouseTypeOfOutDocs.Find(other.Id), SourceWarehouse = context.Warehouse.Find(_warehouse.Id) });
                context.SaveChanges();

                var next = new WarehouseDocumentOut { Date = year, WarehouseTypeOfOutDoc = rw };
                Service(context).GenerateDocumentNumberIfNeeded(next);
                Assert.Equal("RW 42/5/2031", next.NumberString);

                // A document that already has a number keeps it.
                var numbered = new WarehouseDocumentOut { Date = year, WarehouseTypeOfOutDoc = rw, NumberString = "RW 7/1/2031", Number = 7 };
                Service(context).GenerateDocumentNumberIfNeeded(numbered);
                Assert.Equal(7, numbered.Number);
                // The WZ type is removed because Reset does not empty the type table, and it would
                // otherwise remain for later tests.
                context.WarehouseTypeOfOutDocs.Remove(context.WarehouseTypeOfOutDocs.Find(other.Id));
                context.SaveChanges();
            }
        }

        [Fact]
        public void PositionIsSplitAcrossReceiptsOldestFirst()
        {
            var part = new WarehousePart { PartCode = "P1", Name = "Pasek" };
            // Separate Add calls give the receipts rising Ids in this order. The first has no
            // stock, and the third is in the other warehouse.
            TestDb.Add(TestDb.Receipt(part, _warehouse, 0), _user);
            TestDb.Add(TestDb.Receipt(part, _warehouse, 4));
            TestDb.Add(TestDb.Receipt(part, _other, 50));
            TestDb.Add(TestDb.Receipt(part, _warehouse, 8));

            using (var context = IxneliaDbContext.Create())
            {
                var service = Service(context);
                var document = service.CreateDocumentOut(context.FindUser(_user.Id));
                document.SourceWarehouse = context.FindWarehouse(_warehouse.Id);
                var position = service.CreatePosition(document);
                position.Part = context.FindWarehousPart(part.Id);
                position.Stock = 10;

                // For 10 pieces, the empty receipt is skipped, 4 are taken from the receipt of 4
                // and the remaining 6 from the receipt of 8. The other warehouse is not touched.
                service.AddPositionToDocument(document, position);

                Assert.Equal(new decimal[] { 4, 6 }, document.StocksToRemove.Select(p => p.Stock));
                // Adding the position records what to draw, but LeftStock on the receipts stays at
                // 4 and 8 until the document is saved.
                Assert.Equal(new decimal[] { 4, 8 }, document.StocksToRemove.Select(p => p.WarehouseDocumentInPosition.LeftStock));
                Assert.All(document.StocksToRemove, p => Assert.Equal(part.Id, p.Part.Id));
                // Each split position gets the default change reason checked here.
                Assert.Equal("Inny", document.StocksToRemove[0].ChangeStockReason.Name);
            }
        }

        [Fact]
        public void WithoutStockLeftThePartsNewestReceiptTakesItAll()
        {
            var part = new WarehousePart { PartCode = "P1", Name = "Pasek" };
            // This receipt is created first but saved second, so it has the higher Id, and it
            // belongs to the other warehouse.
            var newest = TestDb.Receipt(part, _other, 0);
            TestDb.Add(TestDb.Receipt(part, _warehouse, 0));
            TestDb.Add(newest);

            using (var context = IxneliaDbContext.Create())
            {
                var service = Service(context);
                // A document built by hand, with an empty list that AddPositionToDocument fills.
                var document = new WarehouseDocumentOut { SourceWarehouse = context.FindWarehouse(_warehouse.Id), StocksToRemove = new List<WarehouseDocumentOutPosition>() };
                var position = service.CreatePosition(document);
                position.Part = context.FindWarehousPart(part.Id);
                position.Stock = 3;

                service.AddPositionToDocument(document, position);

                // The source warehouse has nothing left, so all 3 pieces are drawn from the part's
                // newest receipt, whatever its warehouse.
                var taken = Assert.Single(document.StocksToRemove);
                Assert.Equal(3m, taken.Stock);
                Assert.Equal(newest.Id, taken.WarehouseDocumentInPosition.Id);
            }
        }

        [Fact]
        public void StockBelowMinimumRaisesAReminder()
        {
            var part = new WarehousePart { PartCode = "P1", Name = "Pasek", MinimalStock = 10 };
            // Minimum 10 and a receipt of 5. Issuing 2 leaves 3, which is 7 short of the minimum,
            // as the reminder text below shows.
            TestDb.Add(TestDb.Receipt(part, _warehouse, 5), _user);

            long documentId;
            using (var context = IxneliaDbContext.Create())
            {
                var service = Service(context);
                var user = context.FindUser(_user.Id);
                var document = service.CreateDocumentOut(user);
                document.SourceWarehouse = context.FindWarehouse(_warehouse.Id);
                var position = service.CreatePosition(document);
                position.Part = context.FindWarehousPart(part.Id);
                position.Stock = 2;
                service.AddPositionToDocument(document, position);

                // Saving the document lowers LeftStock, sets DateOfLastExceeding and adds a
                // reminder for the issuing user's employee.
                service.AddDocumentOut(document, user);
                documentId = document.Id;
            }

            // A new context, so the values are read from the database and not from tracked
            // objects.
            using (var context = IxneliaDbContext.Create())
            {
                var reminder = Assert.Single(context.Remindes.ToList());
                Assert.Equal(documentId, reminder.IdRelatedObject);
                Assert.Equal("Magazyn", reminder.ReminderType.Name);
                Assert.Equal(_user.Employee.Id, reminder.RecivingEmployee.Id);
                Assert.Equal("Został przekroczony minimalny stan magazynowy na części:\nP1 Pasek o 7.00 szt", reminder.EventDesc);
                Assert.NotNull(context.WarehouseParts.Find(part.Id).DateOfLastExceeding);
                Assert.Equal(3m, context.WarehouseDocumentInPositions.Single().LeftStock);
            }
        }

        [Fact]
        public void AnExistingReminderOfTheDocumentIsUpdated()
        {
            var belt = new WarehousePart { PartCode = "P1", Name = "Pasek", MinimalStock = 10 };
            var filter = new WarehousePart { PartCode = "F1", Name = "Filtr", MinimalStock = 3 };
            var document = new WarehouseDocumentOut { SourceWarehouse = _warehouse };
            // The document is saved with no positions, in the same call as the receipts.
            TestDb.Add(TestDb.Receipt(belt, _warehouse, 5), TestDb.Receipt(filter, _warehouse, 1), document, _user);
            using (var context = IxneliaDbContext.Create())
            {
                // A warehouse reminder that already exists for the document, so the call below
                // must update it.
                context.Remindes.Add(new Reminder { IdRelatedObject = document.Id, ReminderType = context.ReminderTypes.First(t => t.Name == "Magazyn"), EventDesc = "stary" });
                context.SaveChanges();
            }

            using (var context = IxneliaDbContext.Create())
            {
                // Belt is 10 - 5 = 5 short and filter is 3 - 1 = 2 short.
                var tooLow = new List<PartStock>
                {
                    LibWarehousePartService.GetStocksSum(context, belt.Id, _warehouse.Id),
                    LibWarehousePartService.GetStocksSum(context, filter.Id, _warehouse.Id)
                };
                // Only one reminder exists afterwards, holding the plural text with one line for
                // each part and the receiving employee set.
                new LibReminderService(context).AddOrUpdateStockLevelReminder(context.WarehouseDocumentsOut.Find(document.Id), tooLow, context.FindUser(_user.Id));
            }

            using (var context = IxneliaDbContext.Create())
            {
                var reminder = Assert.Single(context.Remindes.ToList());
                Assert.Equal("Został przekroczony minimalny stan magazynowy na częściach:\nP1 Pasek o 5.00 szt\nF1 Filtr o 2.00 szt", reminder.EventDesc);
                Assert.Equal(_user.Employee.Id, reminder.RecivingEmployee.Id);
            }
        }

        [Fact]
        public void DefaultWarehouseIsTheFirstActiveOneTheUserMayUse()
        {
            var inactive = new Warehouse { Name = "Zamknięty", IsActive = false };
            var employee = new Employee { Name = "Anna" };
            var admin = new User { IsAdmin = true, Employee = new Employee() };
            var byGroup = new User { UserGroup = new UserGroup { AccessToAllWarehouses = 1 } };
            var byFlag = new User { AccessToAllWarehouses = 1 };
            var plain = new User { Employee = employee };
            var noGroupFlag = new User { UserGroup = new UserGroup(), Employee = new Employee() };
            // Added alone first so it gets the lowest Id of the three warehouses.
            TestDb.Add(_warehouse);
            // The plain user's employee is linked to the other warehouse and to the inactive one.
            TestDb.Add(inactive, _other, new WarehouseEmployee { Employee = employee, Warehouse = _other }, new WarehouseEmployee { Employee = employee, Warehouse = inactive }, admin, byGroup, byFlag, plain, noGroupFlag);

            using (var context = IxneliaDbContext.Create())
            {
                var service = new LibWarehouseService(context, new RestUserPreferences(context));
                // The user is fetched again in this context before the call.
                Func<User, Warehouse> defaultOf = u => service.DefaultWarehouse(context.FindUser(u.Id));

                // Admin, a group with access to all warehouses and the user flag each get the
                // first active warehouse.
                Assert.Equal(_warehouse.Id, defaultOf(admin).Id);
                Assert.Equal(_warehouse.Id, defaultOf(byGroup).Id);
                Assert.Equal(_warehouse.Id, defaultOf(byFlag).Id);
                // Only linked warehouses count for the plain user, and the inactive one is
                // skipped.
                Assert.Equal(_other.Id, defaultOf(plain).Id);
                // A group without the access flag and no linked warehouse give no default.
                Assert.Null(defaultOf(noGroupFlag));
            }
        }
    }
}
