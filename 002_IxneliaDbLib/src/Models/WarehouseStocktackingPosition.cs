/*
 * A stocktaking line, tied through Stocktaking to the count it belongs to.
 */
namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pozycja inwentaryzacji
    /// </summary>
    public class WarehouseStocktackingPosition : GenericModel
    {
        public virtual WarehouseStocktaking Stocktaking { get; set; }
    }
}
