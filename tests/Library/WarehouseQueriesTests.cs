/*
 * Tests the stock queries of LibWarehousePartService and the not-found lookups of IxneliaDbContext
 * against the shared test database. The constructor empties the tables, and each test saves its
 * data through TestDb.Add, which also gives the entities their Ids. The expected stock of a part
 * in a warehouse is the sum of its receipts minus the sum of its issues there.
 */
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Exceptions;
using IxneliaDbLib.Models;
using IxneliaDbLib.Services.Warehouse;
using Xunit;

namespace Tests.Library
{
    public class WarehouseQueriesTests
    {
        /// <summary>
        /// Fresh, unsaved warehouses for each test; the first TestDb.Add that references them saves
        /// them.
        /// </summary>
        private readonly Warehouse _warehouse = new Warehouse { Name = "Główny", IsActive = true };
        private readonly Warehouse _other = new Warehouse { Name = "Drugi", IsActive = true };

        public WarehouseQueriesTests()
        {
            TestDb.Reset();
        }

        /// <summary>
        /// Name and bar code are built from the code, so assertions can check that each column maps
        /// correctly.
        /// </summary>
        private WarehousePart Part(string code, int minimalStock = 0)
        {
            return new WarehousePart { PartCode = code, Name = "Część " + code, BarCode = "590" + code, MinimalStock = minimalStock, CriticalStock = 1 };
        }

        /// <summary>
        /// An issue position with no document, enough for the stock sums.
        /// </summary>
        private static WarehouseDocumentOutPosition Issue(WarehousePart part, Warehouse warehouse, decimal stock)
        {
            return new WarehouseDocumentOutPosition { Part = part, Warehouse = warehouse, Stock = stock };
        }

        [Fact]
        public void PartsWithStockAreReceiptsMinusIssuesAboveZero()
        {
            var bolt = Part("B1");
            var nut = Part("N1");
            var gone = Part("G1");
            var elsewhere = Part("E1");
            // In the main warehouse, bolt has 10 + 5 - 4 = 11, nut has 3 and gone has 2 - 2 = 0,
            // so gone is left out. Elsewhere and the bolt issue of 1 belong to the other warehouse
            // and do not count.
            TestDb.Add(
                TestDb.Receipt(bolt, _warehouse, 10), TestDb.Receipt(bolt, _warehouse, 5), Issue(bolt, _warehouse, 4),
                TestDb.Receipt(nut, _warehouse, 3),
                TestDb.Receipt(gone, _warehouse, 2), Issue(gone, _warehouse, 2),
                TestDb.Receipt(elsewhere, _other, 7), Issue(bolt, _other, 1));

            using (var context = IxneliaDbContext.Create())
            {
                // Sorted here because the test does not rely on the order of the query.
                var parts = LibWarehousePartService.GetPartsWithStock(context, _warehouse.Id, false).OrderBy(p => p.PartCode).ToList();

                Assert.Equal(new[] { "B1", "N1" }, parts.Select(p => p.PartCode));
                Assert.Equal(new decimal?[] { 11, 3 }, parts.Select(p => p.Stock));
                Assert.Equal("Część B1", parts[0].Name);
                Assert.Equal("590B1", parts[0].BarCode);
                Assert.Equal(bolt.Id, parts[0].Id);

                // The code filter needs the whole code: "N1" finds nut, while "N" finds nothing.
                var byCode = Assert.Single(LibWarehousePartService.GetPartsWithStock(context, _warehouse.Id, false, "N1"));
                Assert.Equal(nut.Id, byCode.Id);
                Assert.Empty(LibWarehousePartService.GetPartsWithStock(context, _warehouse.Id, false, "N"));
            }
        }

        [Fact]
        public void StocksSumOfOnePartInOneWarehouse()
        {
            var producer = new Contractor { Name = "Producent" };
            var bolt = Part("B1", minimalStock: 20);
            bolt.Producer = producer;
            // Main warehouse: 10 - 4 = 6. The receipt of 100 is in the other warehouse and does
            // not count.
            TestDb.Add(TestDb.Receipt(bolt, _warehouse, 10), Issue(bolt, _warehouse, 4), TestDb.Receipt(bolt, _other, 100));

            using (var context = IxneliaDbContext.Create())
            {
                var stock = LibWarehousePartService.GetStocksSum(context, bolt.Id, _warehouse.Id);

                Assert.Equal(6m, stock.PartStockAvailable);
                Assert.Equal(bolt.Id, stock.Id);
                Assert.Equal("B1", stock.PartCode);
                Assert.Equal("Część B1", stock.PartName);
                Assert.Equal(20, stock.PartMinimalStock);
                // The sum of both Ids plus 1 matches neither warehouse, so the result is null.
                Assert.Null(LibWarehousePartService.GetStocksSum(context, bolt.Id, _warehouse.Id + _other.Id + 1));
            }
        }

        [Fact]
        public void FindingAMissingRecordThrowsWithThePolishMessage()
        {
            using (var context = IxneliaDbContext.Create())
            {
                // The exception has an English Message with the entity and id, and a Polish
                // UserMessage naming a warehouse.
                var ex = Assert.Throws<NotFoundException>(() => context.FindWarehouse(424242));

                Assert.Equal("Cannot find record Warehouse id=424242", ex.Message);
                Assert.Equal("Nie znaleziono magazynu o id=424242", ex.UserMessage);
                // FindRecord on a type without its own text uses the generic record wording in
                // UserMessage.
                Assert.Equal("Nie znaleziono rekordu o id=7", Assert.Throws<NotFoundException>(() => context.FindRecord<Employee>(7)).UserMessage);
            }
        }
    }
}
