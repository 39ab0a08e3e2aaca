/*
 * Hideable dictionary entry for order acceptance, inheriting IsHidden and IsActive.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseOrderAcceptance : HideableDictionary
    {
    }       
}
