namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Lokalizacja części w magazynie
    /// </summary>
    public class WarehousePartLocation : GenericModel
    {
    }
}
