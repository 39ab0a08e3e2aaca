namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Magazyn, z którego pracownik może korzystać
    /// </summary>
    public class WarehouseEmployee : GenericModel
    {
        public virtual Employee Employee { get; set; }
        public virtual Warehouse Warehouse { get; set; }
    }
}
