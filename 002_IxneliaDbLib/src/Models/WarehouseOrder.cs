namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zamówienie magazynowe
    /// </summary>
    public class WarehouseOrder : GenericModel
    {
    }
}
