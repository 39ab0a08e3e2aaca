/*
 * Dictionary entry for stock-change reasons, with constant names for the three predefined reasons.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseChangeStockReason : Dictionary
    {
        public const string Repair = "Naprawa";
        public const string Review = "Przegląd";
        public const string Other = "Inny";
    }
}
