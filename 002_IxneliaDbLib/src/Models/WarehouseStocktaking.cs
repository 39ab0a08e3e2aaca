/*
 * Stocktaking entity; Positions holds its lines, each linking back through Stocktaking.
 */
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Inwentaryzacja
    /// </summary>
    public class WarehouseStocktaking : GenericModel
    {
        public virtual List<WarehouseStocktackingPosition> Positions { get; set; }
    }
}
