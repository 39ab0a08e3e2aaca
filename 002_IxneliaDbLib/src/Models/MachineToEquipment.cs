namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Wyposażenie maszyny
    /// </summary>
    public class MachineToEquipment : GenericModel
    {
    }
}
