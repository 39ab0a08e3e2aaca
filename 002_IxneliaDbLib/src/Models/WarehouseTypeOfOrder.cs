/*
 * Dictionary entry for warehouse order types; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseTypeOfOrder : Dictionary
    {
    }  
}
