namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Konserwacja przypisana do maszyny
    /// </summary>
    public class MachineMaintenancesAssigned : GenericModel
    {
    }
}
