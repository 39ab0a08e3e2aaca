using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Przypomnienie. Every mapped property is virtual, so a loaded reminder is tracked by a
    /// change-tracking proxy and its update is saved.
    /// </summary>
    public class Reminder : GenericModel
    {
        public virtual DateTime? EventDate { get; set; }
        public virtual DateTime? DateOfAdded { get; set; }
        public virtual DateTime? LastChange { get; set; }
        public virtual string EventDesc { get; set; }
        public virtual int RemindDaysEarlier { get; set; }
        /// <summary>
        /// Id obiektu, którego dotyczy przypomnienie, np. dokumentu rozchodowego
        /// </summary>
        public virtual long? IdRelatedObject { get; set; }
        public virtual ReminderType ReminderType { get; set; }
        public virtual Employee RecivingEmployee { get; set; }
        public virtual ICollection<Machine> Machines { get; set; }
        public virtual ICollection<Employee> Employees { get; set; }
    }
}
