/*
 * Reminder entity: an event date and description, how many days ahead to remind, when it was added
 * and last changed, its type and receiving employee, and the machines and employees it concerns;
 * IdRelatedObject is a bare id with no navigation property.
 */
using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Przypomnienie
    /// </summary>
    public class Reminder : GenericModel
    {
        public DateTime? EventDate { get; set; }
        public DateTime? DateOfAdded { get; set; }
        public DateTime? LastChange { get; set; }
        public string EventDesc { get; set; }
        public int RemindDaysEarlier { get; set; }
        /// <summary>
        /// Id obiektu, którego dotyczy przypomnienie, np. dokumentu rozchodowego
        /// </summary>
        public long? IdRelatedObject { get; set; }
        public virtual ReminderType ReminderType { get; set; }
        public virtual Employee RecivingEmployee { get; set; }
        public virtual ICollection<Machine> Machines { get; set; }
        public virtual ICollection<Employee> Employees { get; set; }
    }
}
