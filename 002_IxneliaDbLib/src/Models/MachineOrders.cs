namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zamówienie maszyny
    /// </summary>
    public class MachineOrders : GenericModel
    {
    }
}
