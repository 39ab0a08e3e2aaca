/*
 * Media-usage record that can point at a repair, a review and a machine.
 */
namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zużycie mediów
    /// </summary>
    public class Media : GenericModel
    {
        public virtual Repair Repair { get; set; }
        public virtual Review Review { get; set; }
        public virtual Machine Machine { get; set; }
    }
}
