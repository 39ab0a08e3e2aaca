/*
 * An event on a machine: who claimed, received and confirmed it, its type and contractor, its
 * costs and used parts. Downtime and activity durations are kept as separate day, hour and minute
 * counts. The NotMapped properties are not stored by Entity Framework; they turn those counts into
 * a text form and into total minutes through the GenericModel helpers. The planned and stop dates
 * default to now on first read, and Parts defaults to an empty list.
 */
using System;
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    public class Event : GenericModel
    {
        private DateTime? _plannedDateOfEvent;
        private DateTime? _machineStopDate;
        private List<EventUsedPart> _parts;

        public DateTime? DateOfDone { get; set; }

        public DateTime? DateOfConfirmation { get; set; }

        public string PartyProduct { get; set; }

        public int DaysOfDown { get; set; }

        public int HoursOfDown { get; set; }

        public int MinutesOfDown { get; set; }

        public int DaysOfActivity { get; set; }

        public int HoursOfActivity { get; set; }

        public int MinutesOfActivity { get; set; }

        public decimal CostOfParts { get; set; }

        public decimal CostOfWork { get; set; }

        /// <summary>
        /// OverallCost is an ordinary stored value; nothing here derives it from CostOfParts or
        /// CostOfWork.
        /// </summary>
        public decimal OverallCost { get; set; }

        public string ReasonOfEvent { get; set; }

        public string ParametersOfEvent { get; set; }

        public string Commments { get; set; }

        public DateTime? PlannedDateOfEvent
        {
            get
            {
                // A null date becomes the current local time on first read and then stays fixed,
                // so a new event shows a planned date without one being set. Null can still be
                // assigned, but it is replaced on the next read.
                if (!_plannedDateOfEvent.HasValue)
                {
                    _plannedDateOfEvent = DateTime.Now;
                }
                return _plannedDateOfEvent;
            }
            set
            {
                _plannedDateOfEvent = value;
                RaisePropertyChanged("PlannedDateOfEvent");
            }
        }

        public DateTime? MachineStopDate
        {
            get
            {
                // Same lazy default as PlannedDateOfEvent, so reading never returns null.
                if (!this._machineStopDate.HasValue)
                {
                    this._machineStopDate = DateTime.Now;
                }
                return _machineStopDate;
            }
            set
            {
                _machineStopDate = value;
                RaisePropertyChanged("MachineStopDate");
            }
        }

        public virtual Machine Machine { get; set; }

        public virtual Employee Claimant { get; set; }

        public virtual Employee RecivingEmployee { get; set; }

        public virtual Employee ConfirmingEmployee { get; set; }

        public virtual EventType EventType { get; set; }

        public virtual Contractor Contractor { get; set; }

        public virtual List<EventUsedPart> Parts
        {
            get
            {
                // The list is created on demand so callers can add parts without a null check.
                // Assigning null is allowed, but the next read then returns a fresh empty list.
                if (this._parts == null)
                {
                    this._parts = new List<EventUsedPart>();
                }
                return _parts;
            }
            set
            {
                _parts = value;
                RaisePropertyChanged("Parts");
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string TimeOfActivity
        {
            get => GetTimeAsString(DaysOfActivity, HoursOfActivity, MinutesOfActivity);
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string TimeOfStop
        {
            get => GetTimeAsString(DaysOfDown, HoursOfDown, MinutesOfDown);
        }

        /// <summary>
        /// Activity time in whole minutes, from GetMinutesFrom: 1 day, 2 hours and 5 minutes give
        /// 1565.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int TimeOfActivityInMin
        {
            get => GetMinutesFrom(DaysOfActivity, HoursOfActivity, MinutesOfActivity);
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int TimeOfStopInMin
        {
            // The downtime counts are turned into minutes the same way as TimeOfActivityInMin.
            get => GetMinutesFrom(DaysOfDown, HoursOfDown, MinutesOfDown);
        }
    }
}
