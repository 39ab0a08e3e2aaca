namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zadanie maszyny
    /// </summary>
    public class MachineTask : GenericModel
    {
    }
}
