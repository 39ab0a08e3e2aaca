/*
 * A training with a name, coach, description, an optional reminder, and start and end dates. Each
 * date getter stores the result of SetDateTimeNowIfNull back in its field, so the default it
 * yields persists. None of the setters raise change notifications.
 */
using System;

namespace IxneliaDbLib.Models
{
    public class EmployeeTraining : GenericModel
    {
        private DateTime _startDate;
        private DateTime _endDate;

        public string TrainingName { get; set; }
        public string Coach { get; set; }
        public string Description { get; set; }
        public virtual Reminder Reminder { get; set; }
        public DateTime StartDate
        {
            get
            {
                _startDate = SetDateTimeNowIfNull(_startDate);
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }
        public DateTime EndDate
        {
            get
            {
                _endDate = SetDateTimeNowIfNull(_endDate);
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }
    }
}
