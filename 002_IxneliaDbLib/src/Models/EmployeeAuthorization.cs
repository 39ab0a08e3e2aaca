/*
 * An employee's authorization with an expiry date, reminder settings and a Perpetual flag. Its
 * display name joins the employee's concatenated name with the authorization name.
 */
using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    public class EmployeeAuthorization : GenericModel
    {
        private DateTime _dateOfExpiration;

        public string NameOfAuthorization { get; set; }

        public int RemindDaysEarlier { get; set; }

        public bool Reminder { get; set; }

        public bool Perpetual { get; set; }

        public string Description { get; set; }

        public virtual Employee Employee { get; set; }
        public DateTime DateOfExpiration
        {
            get
            {
                // The result of SetDateTimeNowIfNull is written back to the field, so whatever
                // default it yields is kept for later reads.
                _dateOfExpiration = SetDateTimeNowIfNull(_dateOfExpiration);
                return _dateOfExpiration;
            }
            set
            {
                _dateOfExpiration = value;
            }
        }
        public override string GetDisplayName()
        {
            // With no employee, the authorization name stands alone; otherwise the two parts are
            // joined by a single space.
            if (this.Employee != null)
            {
                return string.Join(" ", new List<string> { this.Employee.GetConcatName, this.NameOfAuthorization });
            }
            else
            {
                return this.NameOfAuthorization;
            }
        }
    }
}
