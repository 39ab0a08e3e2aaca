namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Typ maszyny
    /// </summary>
    public class MachinesType : GenericModel
    {
    }
}
