/*
 * Dictionary entry for VAT rates, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class VatRate : Dictionary
    {
    }
}
