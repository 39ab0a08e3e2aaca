namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Konserwacja
    /// </summary>
    public class Maintenance : GenericModel
    {
    }
}
