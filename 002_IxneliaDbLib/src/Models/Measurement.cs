namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pomiar
    /// </summary>
    public class Measurement : GenericModel
    {
    }
}
