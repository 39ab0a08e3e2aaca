using IxneliaDbLib.Db;
using IxneliaDbLib.Services.User;

namespace ElleNo.Services {
    public class RestUserPreferences : IUserPreferences {
        public RestUserPreferences(IxneliaDbContext dbContext) { }

        // The model keeps no per-user preference; 0 means "no preferred warehouse".
        public long DefaultWarehouseId() {
            return 0;
        }
    }
}
