/*
 * Dictionary entry for warehouse cost centres, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseCostCentre : Dictionary
    {
    } 
}
