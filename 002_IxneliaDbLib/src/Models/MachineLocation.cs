namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Lokalizacja maszyny
    /// </summary>
    public class MachineLocation : GenericModel
    {
    }
}
