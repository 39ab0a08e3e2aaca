namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja zamówienia magazynowego
    /// </summary>
    public class WarehouseOrderPosition : GenericModel
    {
    }
}
