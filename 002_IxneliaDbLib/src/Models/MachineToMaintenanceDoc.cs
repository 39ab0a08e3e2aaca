namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dokument konserwacji maszyny
    /// </summary>
    public class MachineToMaintenanceDoc : GenericModel
    {
    }
}
