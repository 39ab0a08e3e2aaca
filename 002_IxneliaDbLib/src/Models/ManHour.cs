namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Roboczogodziny
    /// </summary>
    public class ManHour : GenericModel
    {
    }
}
