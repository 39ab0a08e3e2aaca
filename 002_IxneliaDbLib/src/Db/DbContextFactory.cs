/*
 * Supplies database contexts to callers such as the settings cache.
 */
namespace IxneliaDbLib.Db
{
    public interface DbContextFactory
    {
        IxneliaDbContext Create();
    }
}
