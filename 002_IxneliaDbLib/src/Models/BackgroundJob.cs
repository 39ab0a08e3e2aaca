using System;
using System.ComponentModel.DataAnnotations;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Tabela przchowująca identyfikatory uruchomienia jakiegoś zadania
    /// </summary>
    public class BackgroundJob
    {
        /// <summary>
        /// The name is the primary key, so each job keeps a single row holding its last run time.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public String Name { get; set; }
        public DateTime LastRunAt { get; set; }
    }
}
