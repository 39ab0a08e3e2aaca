namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Narzędzie maszyny
    /// </summary>
    public class MachineToTool : GenericModel
    {
    }
}
