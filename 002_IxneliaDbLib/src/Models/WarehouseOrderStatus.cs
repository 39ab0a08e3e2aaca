/*
 * Dictionary entry for warehouse order statuses; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseOrderStatus : Dictionary
    {
    }        
}
