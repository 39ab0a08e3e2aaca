namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dokument maszyny
    /// </summary>
    public class MachineToDocument : GenericModel
    {
    }
}
