namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dzień wolny
    /// </summary>
    public class FreeDay : GenericModel
    {
    }
}
