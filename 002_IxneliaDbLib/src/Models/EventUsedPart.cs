/*
 * Amount of one warehouse part used by one event.
 */
namespace IxneliaDbLib.Models
{
    public class EventUsedPart : GenericModel
    {
        public virtual WarehousePart Part { get; set; }

        public virtual Event Event { get; set; }

        public decimal Amount { get; set; }
    }
}
