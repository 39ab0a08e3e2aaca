/*
 * User preference contract that exposes the default warehouse identifier as a long.
 */
namespace IxneliaDbLib.Services.User
{
    public interface IUserPreferences
    {
        long DefaultWarehouseId();
    }
}
