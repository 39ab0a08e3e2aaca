/*
 * Employee entity with name parts, the linked user account and reminders; GetConcatName joins the
 * name parts for display.
 */
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Pracownik
    /// </summary>
    public class Employee : GenericModel
    {
        public virtual string Name { get; set; }
        public virtual string Surname { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<Reminder> Reminders { get; set; }

        /// <summary>
        /// Imię i nazwisko
        /// </summary>
        public string GetConcatName
        {
            get
            {
                // string.Join treats a null part as empty, so Name "A" with no Surname gives "A "
                // with a trailing space.
                return string.Join(" ", Name, Surname);
            }
        }
    }
}
