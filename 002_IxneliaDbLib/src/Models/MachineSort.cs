namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Rodzaj maszyny
    /// </summary>
    public class MachineSort : GenericModel
    {
    }
}
