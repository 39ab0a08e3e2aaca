/*
 * Shared factory whose Create opens a new IxneliaDbContext on each call; callers dispose each
 * context, as CreateDocumentOutFacade does with using.
 */
using IxneliaDbLib.Db;

namespace ElleNo.Db {
    public class RestDbContextFactory : DbContextFactory {
        private static readonly DbContextFactory _instance = new RestDbContextFactory();

        public static DbContextFactory Instance {
            get {
                return _instance;
            }
        }

        public IxneliaDbContext Create() {
            return IxneliaDbContext.Create();
        }
    }
}
