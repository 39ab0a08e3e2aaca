/*
 * Dictionary entry for payment types; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class PaymentType : Dictionary
    {
    }
}
