using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Magazyn
    /// </summary>
    public class Warehouse : GenericModel
    {
        public virtual string Name { get; set; }

        /// <summary>
        /// Czy magazyn jest aktywny
        /// </summary>
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Części wycofane z tego magazynu
        /// </summary>
        public virtual ICollection<WarehousePart> WithdrawedParts { get; set; }
    }
}
