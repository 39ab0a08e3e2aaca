/*
 * Dictionary entry for types of warehouse in-documents, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseTypeOfInDoc : Dictionary
    {
    }       
}
