using System;
using System.Data.Entity;
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using ElleNo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The database the tests share, set up by the program's start code from the shipped settings
    /// file, which points at the SQL Server stand-in that the test command starts. Reset empties
    /// every table but the built-in lookup entries.
    /// </summary>
    public static class TestDb
    {
        private static readonly string[] Tables =
        {
            "WarehouseDocumentOutPositions", "WarehouseDocumentOuts", "WarehouseDocumentInPositions", "Reminders",
            "WarehouseEmployees", "WarehouseParts", "Warehouses", "Employees", "Users", "UserGroups", "ApplicationSettings", "Contractors"
        };

        static TestDb()
        {
            Database.SetInitializer<IxneliaDbContext>(null);
            WebApiApplication.ConfigureDatabase(AppDomain.CurrentDomain.BaseDirectory + "/DatabaseSettings.xml");
        }

        public static void Reset()
        {
            using (var context = IxneliaDbContext.Create())
            {
                foreach (var table in Tables)
                {
                    context.Database.ExecuteSqlCommand("DELETE FROM [dbo].[" + table + "]");
                }
            }
        }

        /// <summary>
        /// A receipt position with all of its stock left.
        /// </summary>
        public static WarehouseDocumentInPosition Receipt(WarehousePart part, Warehouse warehouse, decimal stock)
        {
            return new WarehouseDocumentInPosition { Part = part, Warehouse = warehouse, Stock = stock, LeftStock = stock };
        }

        /// <summary>
        /// Adds the entities with everything they reference that is not saved yet, and saves them
        /// in one SaveChanges, whose order of inserts is EF's own.
        /// </summary>
        public static void Add(params object[] entities)
        {
            using (var context = IxneliaDbContext.Create())
            {
                foreach (var entity in entities)
                {
                    context.Set(entity.GetType()).Add(entity);
                }
                foreach (var saved in context.ChangeTracker.Entries<GenericModel>().Where(e => e.Entity.Id != 0))
                {
                    saved.State = EntityState.Unchanged;
                }
                context.SaveChanges();
            }
        }
    }
}
