namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja zamówienia maszyny
    /// </summary>
    public class MachineOrderPosition : GenericModel
    {
    }
}
