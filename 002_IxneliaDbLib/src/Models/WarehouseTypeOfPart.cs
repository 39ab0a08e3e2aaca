/*
 * Dictionary entry for warehouse part types, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseTypeOfPart : Dictionary
    {
    }        
}
