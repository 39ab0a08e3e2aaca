/*
 * Hideable dictionary entry for order realization, inheriting IsHidden and IsActive.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseOrderRealization : HideableDictionary
    {
    }       
}
