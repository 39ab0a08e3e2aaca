/*
 * Tests the warehouse HTTP endpoints through Api, which sends a request and parses the JSON reply,
 * against the shared database that is emptied before each test. The third argument of Send is the
 * id of the calling user, given as text. The tests cover listing warehouses and parts, parts with
 * stock in a warehouse, creating an issue document and listing recent ones.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using Tests.ElleNoApi;
using Xunit;

namespace Tests.WarehouseRules {
    public class WarehouseApiTests {
        private readonly Api _api = new Api();
        private readonly Warehouse _warehouse = new Warehouse { Name = "Główny", IsActive = true };
        private readonly User _user = new User { IsAdmin = true, Employee = new Employee { Name = "Jan", Surname = "Kowalski" } };

        public WarehouseApiTests() {
            TestDb.Reset();
        }

        [Fact]
        public void WarehousesAreTheActiveOnesByName() {
            // The inactive warehouse is left out, and sorting by name puts the added "Biuro"
            // before the field's "Główny".
            TestDb.Add(_warehouse, new Warehouse { Name = "Archiwum", IsActive = false }, new Warehouse { Name = "Biuro", IsActive = true });

            var response = _api.Send(HttpMethod.Get, "api/warehouse/warehouses", null);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var warehouses = Api.Json(response);
            Assert.Equal(new[] { "Biuro", "Główny" }, warehouses.Select(w => (string)w["Name"]));
            Assert.Equal(_warehouse.Id, (long)warehouses[1]["Id"]);
        }

        [Fact]
        public void PartsAreAllByCode() {
            var filter = new WarehousePart { PartCode = "F1", Name = "Filtr" };
            // Z9 is added before F1 yet comes second, so the list is sorted by code and not by
            // insert order.
            TestDb.Add(new WarehousePart { PartCode = "Z9", Name = "Zawór" }, filter);

            var parts = Api.Json(_api.Send(HttpMethod.Get, "api/warehouse/parts", null));

            Assert.Equal(new[] { "F1", "Z9" }, parts.Select(p => (string)p["Code"]));
            Assert.Equal(filter.Id, (long)parts[0]["Id"]);
            Assert.Equal("Filtr", (string)parts[0]["Name"]);
        }

        [Fact]
        public void PartsInWarehouseHaveStockAboveZero() {
            var belt = new WarehousePart { PartCode = "P1", Name = "Pasek", BarCode = "5901", MinimalStock = 2, CriticalStock = 1 };
            var filter = new WarehousePart { PartCode = "F1", Name = "Filtr" };
            // Filter has 1 received and 1 issued, so 0 is left and it is excluded, while belt
            // keeps 5.
            TestDb.Add(TestDb.Receipt(belt, _warehouse, 5), TestDb.Receipt(filter, _warehouse, 1), new WarehouseDocumentOutPosition { Part = filter, Warehouse = _warehouse, Stock = 1 }, _user);
            var path = "api/warehouse/parts-in-warehouse?warehouseId=" + _warehouse.Id;

            var found = Api.Json(_api.Send(HttpMethod.Get, path, _user.Id.ToString()))["Parts"];
            // The code filter matches only the filter part, which has no stock, so the result is
            // empty.
            var byCode = Api.Json(_api.Send(HttpMethod.Get, path + "&code=F1", _user.Id.ToString()))["Parts"];

            var part = Assert.Single(found);
            Assert.Equal(belt.Id, (long)part["Id"]);
            Assert.Equal("P1", (string)part["Code"]);
            Assert.Equal("Pasek", (string)part["Name"]);
            Assert.Equal("5901", (string)part["BarCode"]);
            Assert.Equal(5m, (decimal)part["Stock"]);
            Assert.Equal(2, (int)part["MinimalStock"]);
            Assert.Equal(1, (int)part["CriticalStock"]);
            Assert.Empty(byCode);
        }

        [Fact]
        public void CreatingAnIssueDocumentDrawsFromTheReceipts() {
            var belt = new WarehousePart { PartCode = "P1", Name = "Pasek", MinimalStock = 10 };
            var older = TestDb.Receipt(belt, _warehouse, 4);
            var newer = TestDb.Receipt(belt, _warehouse, 8);
            // Separate Add calls give the older receipt the lower Id, so it is drawn first.
            TestDb.Add(older, _user);
            TestDb.Add(newer);
            // One position asks for 10 belts from the main warehouse.
            var body = "{ \"WarehouseId\": " + _warehouse.Id + ", \"Positions\": [ { \"PartId\": " + belt.Id + ", \"Stock\": 10 } ] }";

            var response = _api.Send(HttpMethod.Post, "api/warehouse/documents/outs", _user.Id.ToString(), body);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var id = (long)Api.Json(response)["DocumentOutId"];
            using (var context = IxneliaDbContext.Create()) {
                var document = context.WarehouseDocumentsOut.Find(id);
                var now = DateTime.Now;
                // This is the first RW document of the current month and year, because Reset
                // emptied the documents.
                Assert.Equal("RW 1/" + now.Month + "/" + now.Year, document.NumberString);
                Assert.Equal(_warehouse.Id, document.SourceWarehouse.Id);
                Assert.Equal(_user.Employee.Id, document.IssuingDocumentPerson.Id);
                // 4 pieces come from the older receipt and 6 from the newer, leaving 0 and 2. The
                // 2 left against a minimum of 10 give the shortfall of 8 in the reminder.
                Assert.Equal(new decimal[] { 4, 6 }, document.StocksToRemove.OrderBy(p => p.Id).Select(p => p.Stock));
                Assert.Equal(new decimal[] { 0, 2 }, context.WarehouseDocumentInPositions.OrderBy(p => p.Id).Select(p => p.LeftStock));
                var reminder = context.Remindes.Single();
                Assert.Equal(id, reminder.IdRelatedObject);
                Assert.EndsWith("P1 Pasek o 8.00 szt", reminder.EventDesc);
                Assert.NotNull(context.WarehouseParts.Find(belt.Id).DateOfLastExceeding);
            }
            // An unknown part or user id is reported in the reply's UserMessage field.
            var unknownPart = _api.Send(HttpMethod.Post, "api/warehouse/documents/outs", _user.Id.ToString(), body.Replace("\"PartId\": " + belt.Id, "\"PartId\": 0"));
            Assert.Equal("Nie znaleziono części o id=0", (string)Api.Json(unknownPart)["UserMessage"]);
            var unknownUser = _api.Send(HttpMethod.Post, "api/warehouse/documents/outs", "0", body);
            Assert.Equal("Nie znaleziono użytkownika o id=0", (string)Api.Json(unknownUser)["UserMessage"]);
        }

        [Fact]
        public void RecentIssueDocumentsAreTheLatest100() {
            var start = new DateTime(2030, 1, 1);
            // 101 documents dated one day apart, saved together.
            var documents = Enumerable.Range(0, 101)
                .Select(i => new WarehouseDocumentOut { Date = start.AddDays(i), SourceWarehouse = _warehouse, IssuingDocumentPerson = _user.Employee })
                .ToArray();
            TestDb.Add(documents);

            var listed = Api.Json(_api.Send(HttpMethod.Get, "api/warehouse/documents/outs", _user.Id.ToString()))["Documents"];

            // The list holds at most 100 entries, newest first, so the oldest document is dropped:
            // documents[100] comes first and documents[1] comes last.
            Assert.Equal(100, listed.Count());
            Assert.Equal(documents[100].Id, (long)listed[0]["Id"]);
            Assert.Equal(start.AddDays(100), (DateTime)listed[0]["CreatedAt"]);
            Assert.Equal(documents[1].Id, (long)listed[99]["Id"]);
            // Each entry nests the warehouse and the issuing person as objects.
            Assert.Equal("Główny", (string)listed[0]["Warehouse"]["Name"]);
            Assert.Equal(_warehouse.Id, (long)listed[0]["Warehouse"]["Id"]);
            Assert.Equal("Kowalski", (string)listed[0]["IssuingDocumentPerson"]["Surname"]);
            Assert.Equal("Jan", (string)listed[0]["IssuingDocumentPerson"]["Name"]);
        }
    }
}
