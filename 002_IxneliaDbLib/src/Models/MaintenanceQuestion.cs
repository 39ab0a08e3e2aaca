namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pytanie konserwacji
    /// </summary>
    public class MaintenanceQuestion : GenericModel
    {
    }
}
