namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Grupa maszyn
    /// </summary>
    public class MachinesGroup : GenericModel
    {
    }
}
