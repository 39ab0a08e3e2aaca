/*
 * Reads warehouse stock with raw SQL. Stock is the sum of incoming document positions minus the
 * sum of outgoing ones, per part and warehouse. GetPartsWithStock returns parts with positive
 * stock in one warehouse, optionally joined with every other part at null stock. GetStocksSum
 * returns the stock and descriptive columns of a single part through the shared PartStockColumns
 * projection.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Services.Warehouse
{
    public class LibWarehousePartService
    {
        /// <summary>
        /// The projection assumes joins to WarehouseTypeOfParts and to Contractors aliased Producer
        /// and Supplier, as GetStocksSum provides. The trailing space lets the next "from" follow
        /// directly.
        /// </summary>
        public const string PartStockColumns = @"WarehouseParts.id as Id
          ,PartCode
          ,WarehouseParts.Name as PartName
          ,WarehouseTypeOfParts.Name as TypeOfPart
          ,MinimalStock as PartMinimalStock
          ,CriticalStock as PartCriticalStock
          ,CatalogNumber as PartCatalogNumber
          ,UndefiniedField1
          ,UndefiniedField2
          ,WarehouseParts.Description
          ,DateOfLastExceeding
          ,TypeOfPart_Id 
          ,UnitNetValue as UnitPrice 
          ,Producer.Name as ProducerName
          ,Supplier.Name as SupplierName
          ,IsPriorityPart ";

        /// <summary>
        /// Returns all parts with stock greater than 0
        /// </summary>
        /// <param name="dbContext"></param>
        /// <param name="warehouseId"></param>
        /// <param name="includeNonWarehouseParts">only for tree search, type PMK</param>
        /// <returns></returns>
        public static List<WarehousePartWithStock> GetPartsWithStock(IxneliaDbContext dbContext, long warehouseId, bool includeNonWarehouseParts, String code = null)
        {
            // This text is not a full query. It starts inside the PLUS derived table and ends
            // inside the MINUS one, and the caller wraps it as "( ... ) as MINUS", which yields
            // "(select ... plus) as PLUS left outer join (select ... minus) as MINUS".
            var subQueryStock = @"select part_id, warehouse_id, sum(stock) as plus from [WarehouseDocumentInPositions]
                            where warehouse_id = " + warehouseId + @"
                            group by part_id, warehouse_id) as PLUS
                        left outer join (
                            select part_id, warehouse_id, sum(stock) as minus from [WarehouseDocumentOutPositions]
                            where warehouse_id = " + warehouseId +
                      @"                      
                            group by part_id, warehouse_id";

            // ISNULL counts a part with no outgoing positions as zero out. For example, 12 in and
            // nothing out gives 12, while 5 in and 5 out gives 0, and that part is left out by the
            // "> 0" filter.
            var query = @"select plus - ISNULL(minus, 0) as Stock, WarehouseParts.*  
          from ( " + subQueryStock + @" ) as MINUS on PLUS.Part_Id = MINUS.Part_Id and PLUS.warehouse_id=MINUS.warehouse_id
            inner join WarehouseParts on PLUS.part_id=WarehouseParts.Id
            where plus - ISNULL(minus, 0) > 0";

            // The code filter goes through the @code parameter, not into the text.
            if (!String.IsNullOrEmpty(code))
            {
                query += " and WarehouseParts.PartCode = @code ";
            }

            // The union adds every part that is not in the positive-stock set, with a null Stock.
            // It repeats the same stock query in "not in", so a part with stock never appears
            // twice.
            if (includeNonWarehouseParts)
            {
                query +=
                    @"union
select null as Stock, WarehouseParts.*  
from WarehouseParts
where WarehouseParts.id not in (
select WarehouseParts.id  
          from ( " + subQueryStock + @" ) as MINUS on PLUS.Part_Id = MINUS.Part_Id and PLUS.warehouse_id=MINUS.warehouse_id
            inner join WarehouseParts on PLUS.part_id=WarehouseParts.Id
            where plus - ISNULL(minus, 0) > 0)";

                // This filter is appended after the "not in" subquery, so it restricts the second
                // union branch in the same way as the first.
                if (!String.IsNullOrEmpty(code))
                {
                    query += " and WarehouseParts.PartCode = @code ";
                }
            }

            // @code is always passed, as DBNull when code is null. The SQL refers to it only when
            // code is non-empty.
            return dbContext.Database.SqlQuery<WarehousePartWithStock>(query, new SqlParameter("@code", (object)code ?? DBNull.Value)).ToList();
        }

        /// <summary>
        /// Both Stock and PartStockAvailable carry in minus out for one part in one warehouse. The
        /// inner joins from PLUS mean that a part without incoming positions in that warehouse
        /// yields no row, and then the method returns null.
        /// </summary>
        public static PartStock GetStocksSum(IxneliaDbContext dbContext, long partId, long warehouseId)
        {
            return dbContext.Database.SqlQuery<PartStock>(@"select Warehouses.Name as WarehouseName, Warehouses.id as WarehouseId,
                    PLUS.part_id, plus - ISNULL(minus, 0) as Stock, 
                    PLUS.part_id, plus - ISNULL(minus, 0) as PartStockAvailable, 
                    PartCode," + PartStockColumns + @"from (
                            select part_id, warehouse_id, sum(stock) as plus from [dbo].[WarehouseDocumentInPositions]
                            where warehouse_id = " + warehouseId + @"
                            and part_id = " + partId + @"
                            group by part_id, warehouse_id) as PLUS
                        left outer join (
                            select part_id, warehouse_id, sum(stock) as minus from [dbo].[WarehouseDocumentOutPositions]
                            where warehouse_id = " + warehouseId + @"
                            and part_id = " + partId + @"
                            group by part_id, warehouse_id) as MINUS on PLUS.Part_Id = MINUS.Part_Id and PLUS.warehouse_id=MINUS.warehouse_id
                        inner join WarehouseParts on PLUS.Part_Id = WarehouseParts.Id
                        left outer join WarehouseTypeOfParts on WarehouseParts.TypeOfPart_Id = WarehouseTypeOfParts.Id
				        inner join Warehouses on PLUS.Warehouse_Id = Warehouses.Id
                left outer join Contractors as Producer on WarehouseParts.Producer_id = Producer.id                
                left outer join Contractors as Supplier on WarehouseParts.Supplier_id = Supplier.id ")
                .FirstOrDefault();
        }
    }
}
