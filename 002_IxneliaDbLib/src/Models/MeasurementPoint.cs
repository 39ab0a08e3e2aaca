/*
 * Dictionary entry for measurement points, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class MeasurementPoint : Dictionary
    {
    }
}
