/*
 * Checks model rules in memory, without a database: the downtime limit that ApplicationSettings
 * sets for each machine priority, the reminder window of periodic and one-off actions, and the
 * cost of an ActivityWorker worked out from time and hourly rate.
 */
using System;
using IxneliaDbLib.Helpers;
using IxneliaDbLib.Models;
using Xunit;
using Action = IxneliaDbLib.Models.Action;

namespace Tests.Library
{
    public class ModelRulesTests
    {
        /// <summary>
        /// The done date is minutesDown after a fixed stop, so the measured downtime equals
        /// minutesDown exactly.
        /// </summary>
        private static Repair RepairOf(MachinePriority? priority, int minutesDown)
        {
            var stop = new DateTime(2026, 3, 1, 8, 0, 0);
            return new Repair
            {
                Machine = new Machine { Priority = priority },
                DateOfMachineStop = stop,
                DateOfDone = stop.AddMinutes(minutesDown)
            };
        }

        [Fact]
        public void DowntimeIsTooLongPastThePriorityLimit()
        {
            // Limits are in minutes: High 60, Medium 120, Low 0.
            var detector = new RepairDowntimeDetector(new ApplicationSettings { MaxDowntimeHigh = 60, MaxDowntimeMedium = 120, MaxDowntimeLow = 0 });

            int max;
            TimeSpan? diff;
            // 61 minutes against the High limit of 60 is too long, and the out overload also
            // reports the limit and the measured span.
            Assert.True(detector.IsDowntimeTooLong(RepairOf(MachinePriority.High, 61), out max, out diff));
            Assert.Equal(60, max);
            Assert.Equal(TimeSpan.FromMinutes(61), diff);
            // Exactly 60 minutes is not past the limit, so only a strictly longer downtime counts.
            Assert.False(detector.IsDowntimeTooLong(RepairOf(MachinePriority.High, 60)));
            Assert.False(detector.IsDowntimeTooLong(RepairOf(MachinePriority.Medium, 90)));
            // A limit of 0 switches the check off, and so does a machine without a priority.
            Assert.False(detector.IsDowntimeTooLong(RepairOf(MachinePriority.Low, 10000)));
            Assert.False(detector.IsDowntimeTooLong(RepairOf(null, 10000)));
            // A repair with no machine and no stop date is not flagged.
            Assert.False(detector.IsDowntimeTooLong(new Repair { DateOfDone = DateTime.Now }));
            // A priority outside the defined values has no limit and throws.
            Assert.Throws<NotImplementedException>(() => detector.GetMaxDowntimeForPriority((MachinePriority)99));
        }

        [Fact]
        public void PeriodicActionWindowWrapsAroundThePeriod()
        {
            // The window repeats every 100, so around 200 it runs from 190 to 210, and 150 lies
            // between two windows.
            var action = new Action { Periodic = true, Frequency = 100, ReminderFrom = 90, ReminderTo = 110 };

            Assert.True(action.isInRange(195));
            Assert.True(action.isInRange(205));
            Assert.False(action.isInRange(150));
            Assert.Equal(190, action.getCurrentFrom(205));
            Assert.Equal(210, action.getCurrentTo(205));
            Assert.Equal(150, action.getCurrentFrom(150.7f));
        }

        [Fact]
        public void OneOffActionWindowIsFixed()
        {
            // When not periodic, the window stays at 90 to 110 for any counter value.
            var action = new Action { Periodic = false, Frequency = 100, ReminderFrom = 90, ReminderTo = 110 };

            Assert.True(action.isInRange(110.9f));
            Assert.False(action.isInRange(205));
            Assert.Equal(90, action.getCurrentFrom(100));
            Assert.Equal(110, action.getCurrentTo(100));
            // In each case the first value lies outside 90 to 110, and the result follows whether
            // the second value lies inside it.
            Assert.True(action.isSameRange(120, 95));
            Assert.False(action.isSameRange(120, 80));
            Assert.True(action.isSameRange(80, 105));
            Assert.False(action.isSameRange(80, 111));
        }

        [Fact]
        public void WorkerCostUsesTheObfuscatedHourlyRate()
        {
            // 1 day, 2 hours and 30 minutes is 26.5 hours, which at a rate of 10 gives the 265
            // expected below.
            var worker = new ActivityWorker { DaysOfWork = 1, HoursOfWork = 2, MinutesOfWork = 30, Hourly = 10m };

            Assert.Equal("CJJJ", worker.HourlyEncrypted);
            // Without an Employee the cost is 0.
            Assert.Equal(0m, worker.Cost);

            worker.Employee = new Employee();
            Assert.Equal(265.00m, worker.Cost);
            // The value that was set is not read back, because Cost is worked out from time and
            // rate.
            worker.Cost = 1m;
            Assert.Equal(265.00m, worker.Cost);

            // The copy gives the same rate and the same cost.
            var copy = new ActivityWorker(worker);
            Assert.Equal(10m, copy.Hourly);
            Assert.Equal(265.00m, copy.Cost);
        }
    }
}
