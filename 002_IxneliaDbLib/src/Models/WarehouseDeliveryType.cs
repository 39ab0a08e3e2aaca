/*
 * Dictionary entry for warehouse delivery types, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseDeliveryType : Dictionary
    {
    }       
}
