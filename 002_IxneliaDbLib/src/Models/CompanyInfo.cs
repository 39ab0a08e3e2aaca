using System;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Informacje o firmie
    /// </summary>
    public class CompanyInfo : GenericModel
    {
        /// <summary>
        /// Nazwa firmy (kontrahenta)
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Ulica
        /// </summary>
        public String Street { get; set; }
        /// <summary>
        /// Numer domu
        /// </summary>
        public String HouseNumbrer { get; set; }
        /// <summary>
        /// Numer lokalu
        /// </summary>
        public String FlatNumber { get; set; }
        /// <summary>
        ///Kode pocztowy 
        /// </summary>
        public String PostalCode { get; set; }
        /// <summary>
        /// Miasto
        /// </summary>
        public String City { get; set; }
        /// <summary>
        /// Nr telefonu
        /// </summary>
        public String PhoneNumber { get; set; }
        /// <summary>
        /// Strona www
        /// </summary>
        public String WebPage { get; set; }
        /// <summary>
        /// e-mail
        /// </summary>
        public String Email { get; set; }
        /// <summary>
        /// NIP
        ///  </summary>
        public String Nip { get; set; }
        /// <summary>
        /// KRS
        /// </summary>
        public String Krs { get; set; }
        /// <summary>
        /// REGON
        /// </summary>
        public String Regon { get; set; }
        /// <summary>
        /// Wysokość kapitału zakładowego
        /// </summary>
        public decimal ShareCapital { get; set; }
        /// <summary>
        /// Sąd rejonowy
        /// </summary>
        public String DistrictCourt { get; set; }
    }
}
