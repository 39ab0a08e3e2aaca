/*
 * Dictionary entry for warehouse completed types; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseCompletedType : Dictionary
    {
    }        
}
