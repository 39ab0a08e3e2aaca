using System;
using System.Collections.Generic;
using System.Linq;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Kontrahenci
    /// </summary>
    public class Contractor : GenericModel
    {
        /// <summary>
        /// Kod kontrahenta, jak do tej pory NIP. Teoretycznie każdy typ kontrhenta powinien mieź osobny kod, stąd dodana relacja z typem kontrahenta, natomiast można wprowadzić kod obowiązkowy, teoretycznie stąd unikalny
        /// </summary>
        public string Code { get; set; }    
        /// <summary>
        /// Nazwa kontrahenta
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Wskazuje, czy kontrahent jest producentem
        /// </summary>
        public bool? Producer { get; set; }
        /// <summary>
        /// Wskazuje, czy kontrahent jest technikiem
        /// </summary>
        public bool? Technician { get; set; }
        /// <summary>
        /// Wskazuje, czy kontrahent jest sprzedawcą
        /// </summary>
        public bool? Seller { get; set; }
        /// <summary>
        /// Wskazuje, czy kontrahent jest klientem
        /// </summary>
        public bool? Inspector { get; set; }
        /// <summary>
        /// Wskazuje czy kontrahent jest dostawcą
        /// </summary>
        public bool? Distributor { get; set; }
        /// <summary>
        /// Wskazuje czy kontrahent jest ubezpieczycielem
        /// </summary>
        public bool? Insurer { get; set; }
        /// <summary>
        /// Wskazuje czy kontrahent jest firmą leasingową
        /// </summary>
        public bool? LeasingCompany { get; set; }
        /// <summary>
        /// Forma płatności, obie zależności od wszelkich innych powinny być w mapingach. Tutaj jest do tego stopnia konkretna, że raczej nie wymaga edycji np. ażeby łączyć z nią dni przypominania (licząc od dnia wystawienia dokumentu).
        /// </summary>
        public virtual PaymentType PaymentType { get; set; }
        /// <summary>
        /// Numer klienta
        /// </summary>
        public string ClientNumber { get; set; }
        /// <summary>
        /// Domyślna ilość dni od wystawienia dokumentu do ustalonej daty płatności
        /// </summary>
        public int? PaymentDate { get; set; }
        /// <summary>
        /// Adres
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Nr telefonu
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// Fax
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// Adres e-mail
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Imię i nazwisko osoby kontaktowej
        /// </summary>
        public string ContactPerson { get; set; }
        /// <summary>
        /// NIP
        /// </summary>
        public string Nip { get; set; }
        /// <summary>
        /// REGON
        /// </summary>
        public string Regon { get; set; }
        /// <summary>
        /// KRS
        /// </summary>
        public string Krs { get; set; }
        /// <summary>
        /// Sąd rejonowy
        /// </summary>
        public string DistrictCourt { get; set; }
        /// <summary>
        /// Wysokość kapitału zakładowego
        /// </summary>
        public string ShareCapital { get; set; }
        /// <summary>
        /// Pole opisu
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Maszyny będące własnością Firmy zewnętrznej (leasing)
        /// </summary>
        public virtual List<Machine> Machines { get; set; }
        /// <summary>
        /// Maszyny produkowane przez daną firmę
        /// </summary>
        public virtual List<Machine> ProducedMachines { get; set; }

        /// <summary>
        /// Code and Name joined by a space. A null Code is treated as empty, which leaves a leading
        /// space.
        /// </summary>
        public override string GetDisplayName()
        {
            return String.Join(" ", Code, Name);
        }

        /// <summary>
        /// Drzewo dokumentów kontrahenta przechowywanych na serwerze plików.
        /// </summary>
        public String DocumentsTree { get; set; }
    }
}
