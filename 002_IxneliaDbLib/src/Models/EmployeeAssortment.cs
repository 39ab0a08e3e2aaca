/*
 * Records an assortment item released to an employee: amount, unit, release and usability dates,
 * reminder settings, and the releasing and assigned employees. The setters of the two dates,
 * ShouldRemind and Unit raise property-change notifications so bound views refresh. The other
 * properties are plain auto-properties and raise nothing.
 */
using System;

namespace IxneliaDbLib.Models
{
    public class EmployeeAssortment : GenericModel
    {
        private DateTime _releaseDate;
        private DateTime _usabilityDate;
        private bool _shouldRemind;
        private WarehouseUnit _unit;

        public decimal Amount { get; set; }

        public DateTime ReleaseDate
        {
            // An unset date (DateTime.MinValue) is replaced with the current local time on first
            // read and stored. Later reads return that same moment, and this replacement raises no
            // notification.
            get
            {
                if (_releaseDate == DateTime.MinValue)
                {
                    _releaseDate = DateTime.Now;
                }
                return _releaseDate;
            }
            set
            {
                _releaseDate = value;
                RaisePropertyChanged("ReleaseDate");
            }
        }

        public DateTime UsabilityDate
        {
            get
            {
                // Same lazy default as ReleaseDate.
                if (_usabilityDate == DateTime.MinValue)
                {
                    _usabilityDate = DateTime.Now;
                }
                return _usabilityDate;
            }
            set
            {
                _usabilityDate = value;
                RaisePropertyChanged("UsabilityDate");
            }
        }

        public string Comments { get; set; }

        public bool ShouldRemind
        {
            get => _shouldRemind;
            set
            {
                _shouldRemind = value;
                RaisePropertyChanged("ShouldRemind");
            }
        }
        public int Days { get; set; }
        public virtual Assortment Assortment { get; set; }

        public virtual WarehouseUnit Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                RaisePropertyChanged("Unit");
            }
        }
        public virtual Employee ReleasedBy { get; set; }

        public virtual Employee AssignedTo { get; set; }
    }
}
