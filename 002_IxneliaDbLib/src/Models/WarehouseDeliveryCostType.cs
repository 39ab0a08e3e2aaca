/*
 * Dictionary entry for warehouse delivery cost types; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseDeliveryCostType : Dictionary
    {
    }       
}
