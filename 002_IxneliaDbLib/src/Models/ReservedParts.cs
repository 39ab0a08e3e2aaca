namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Części zarezerwowane
    /// </summary>
    public class ReservedParts : GenericModel
    {
    }
}
