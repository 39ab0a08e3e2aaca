/*
 * Wraps the list of parts found in a warehouse.
 */
using System.Collections.Generic;

namespace ElleNo.Controllers.Warehouse.Parts.FindInWarehouse {
    public class FindPartsResponse {
        public List<FoundPart> Parts { get; set; }
    }
}
