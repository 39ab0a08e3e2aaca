namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Lista kontrolna maszyny
    /// </summary>
    public class MachineControlList : GenericModel
    {
    }
}
