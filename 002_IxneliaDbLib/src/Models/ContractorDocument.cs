using System;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Dokumenty kontrahenta
    /// </summary>
    public class ContractorDocument : GenericModel
    {
        /// <summary>
        /// Identyfikator elementu drzewa dokumentów na serwerze plików
        /// </summary>
        public Int64 TreeItemId { get; set; }

        /// <summary>
        /// Kontrahent, do którego należy dokument
        /// </summary>
        public virtual Contractor Contractor { get; set; }

        /// <summary>
        /// plik dokumentu (dokument czy inny typ pliku) 
        /// </summary>
        public virtual File Document { get; set; }
    
    }
}
