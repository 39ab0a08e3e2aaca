namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Odpowiedź konserwacji maszyny
    /// </summary>
    public class MachineMaintenanceAnswer : GenericModel
    {
    }
}
