/*
 * Dictionary entry for warehouse units, also used as the unit of an EmployeeAssortment.
 */
namespace IxneliaDbLib.Models
{
    public class WarehouseUnit : Dictionary
    {
    }
}
