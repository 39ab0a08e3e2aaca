/*
 * Chooses a user's default warehouse and restricts warehouse queries to those the user may access.
 * DefaultWarehouse tries the preferred warehouse id first, then any active warehouse, passing both
 * lookups through FilterAllowedWarehouses.
 */
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Services.User;

namespace IxneliaDbLib.Services.Warehouse
{
    public class LibWarehouseService
    {
        private IUserPreferences _userPreferences;
        private IxneliaDbContext _dbContext;

        public LibWarehouseService(IxneliaDbContext dbContext, IUserPreferences userPreferences)
        {
            _userPreferences = userPreferences;
            this._dbContext = dbContext;
        }

        /// <summary>
        /// Get default warehouse.
        /// <br/>1 Try to get from user preferences
        /// <br/>2 If isn't set try to get active warehouse
        /// </summary>
        /// <returns></returns>
        public Models.Warehouse DefaultWarehouse(Models.User user)
        {
            Models.Warehouse warehouse = null;
            // A value of 0 means no preference. A preferred warehouse outside the user's allowed
            // set is ignored, as if it were not set.
            var defWarehouseId = _userPreferences.DefaultWarehouseId();
            if (defWarehouseId != 0)
            {
                warehouse = FilterAllowedWarehouses(user, _dbContext.Warehouse)
                    .FirstOrDefault(w => w.Id == defWarehouseId);
            }
            // The fallback is the first active allowed warehouse. The result is null when the user
            // has no active allowed warehouse.
            if (warehouse == null)
            {
                warehouse = FilterAllowedWarehouses(user, _dbContext.Warehouse)
                    .FirstOrDefault(w => w.IsActive);
            }

            return warehouse;
        }

        public IQueryable<Models.Warehouse> FilterAllowedWarehouses(Models.User user, IQueryable<Models.Warehouse> warehouses)
        {
            if (!HasAccessToAllWarehouses(user))
            {
                // When the user lacks full access, user.Employee must be non-null.
                long loggedEmployeeId = user.Employee.Id;
                // The allowed ids are loaded into memory first. The following Contains is then
                // applied to the caller's query as an id list.
                var allowedWarehouses = _dbContext.WarehouseEmployees
                    .Where(we => we.Employee.Id == loggedEmployeeId)
                    .Select(we => we.Warehouse.Id)
                    .ToList();
                warehouses = warehouses.Where(w => allowedWarehouses.Contains(w.Id));
            }
            return warehouses;
        }

        private static bool HasAccessToAllWarehouses(Models.User user)
        {
            // Any one of the three grants full access: an admin, a user group with a non-zero
            // flag, or a non-zero flag on the user. A missing group is simply skipped.
            return user.IsAdmin
                || (user.UserGroup != null && user.UserGroup.AccessToAllWarehouses != 0)
                || user.AccessToAllWarehouses != 0;
        }
    }
}
