/*
 * Employee inspection entry holding optional inspection and next-inspection dates, a
 * fitness-to-work flag and reminder settings; the dates get no defaults.
 */
using System;

namespace IxneliaDbLib.Models
{
    public class EmployeeInspection : Dictionary
    {
        public DateTime? Date { get; set; }

        public DateTime? DateOfNextInspect { get; set; }

        public bool ShouldRemind { get; set; }

        public int RemindDaysEarlier { get; set; }

        public bool IsAbleToWork { get; set; }

        public virtual Employee Employee { get; set; }
    }
}
