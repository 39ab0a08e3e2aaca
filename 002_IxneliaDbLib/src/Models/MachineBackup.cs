namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Kopia zapasowa maszyny
    /// </summary>
    public class MachineBackup : GenericModel
    {
    }
}
