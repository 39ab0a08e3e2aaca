using System;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Base of every entity: the long Id key and the helpers the models share.
    /// </summary>
    public abstract class GenericModel : ObservableObject
    {
        public virtual long Id { get; set; }

        /// <summary>
        /// Text shown for the record in lists; the Id unless a model gives something better.
        /// </summary>
        public virtual string GetDisplayName()
        {
            return Id.ToString();
        }

        /// <summary>
        /// An unset date (DateTime.MinValue) becomes the current time; any other date is kept.
        /// </summary>
        protected static DateTime SetDateTimeNowIfNull(DateTime date)
        {
            return date == DateTime.MinValue ? DateTime.Now : date;
        }

        /// <summary>
        /// Work time as text, for example "1 d 2 h 5 min".
        /// </summary>
        protected static string GetTimeAsString(int days, int hours, int minutes)
        {
            return string.Format("{0} d {1} h {2} min", days, hours, minutes);
        }

        /// <summary>
        /// Work time in minutes, a day counting as 1440 minutes: 1 day, 2 hours and 5 minutes give 1565.
        /// </summary>
        protected static int GetMinutesFrom(int days, int hours, int minutes)
        {
            return (days * 24 + hours) * 60 + minutes;
        }
    }
}
