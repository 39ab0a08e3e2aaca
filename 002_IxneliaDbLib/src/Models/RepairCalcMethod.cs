/*
 * Dictionary entry for repair calculation methods; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class RepairCalcMethod : Dictionary
    {
    }
}
