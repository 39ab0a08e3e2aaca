/*
 * Dictionary entry for types of warehouse out-documents, with no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseTypeOfOutDoc : Dictionary
    {
    }      
}
