/*
 * Decides whether a repair kept its machine stopped longer than the limit configured for that
 * machine's priority. The limit, in minutes, comes from the application settings. The overload
 * with out parameters also reports the limit and the measured stop time.
 */
using System;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Helpers
{
    public class RepairDowntimeDetector
    {
        private ApplicationSettings _applicationSettings;

        public RepairDowntimeDetector(ApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
        }

        public bool IsDowntimeTooLong(Repair repair)
        {
            int maxDowntime;
            TimeSpan? diff;
            return IsDowntimeTooLong(repair, out maxDowntime, out diff);
        }

        public bool IsDowntimeTooLong(Repair repair, out int maxDowntime, out TimeSpan? diff)
        {
            bool tooLong = false;
            maxDowntime = 0;
            diff = null;

            // Any missing machine, priority or date leaves the result false, with diff null.
            if (repair.Machine != null)
            {
                if (repair.Machine.Priority != null)
                {
                    maxDowntime = GetMaxDowntimeForPriority(repair.Machine.Priority.Value);
                    // A limit of zero or less turns the check off, so the result stays false.
                    if (maxDowntime > 0)
                    {
                        if (repair.DateOfDone != null)
                        {
                            if (repair.DateOfMachineStop != null)
                            {
                                TimeSpan diffVal = repair.DateOfDone.Value.Subtract(repair.DateOfMachineStop.Value);
                                diff = diffVal;
                                // The comparison is strictly greater: a stop at 10:00 and done at
                                // 12:30 give 150 minutes, which exceeds a 120 limit, while exactly
                                // 120 would not.
                                tooLong = diffVal.TotalMinutes > maxDowntime;
                            }
                        }
                    }
                }
            }

            return tooLong;
        }

        public int GetMaxDowntimeForPriority(MachinePriority machinePriority)
        {
            switch (machinePriority)
            {
                case MachinePriority.High:
                    return _applicationSettings.MaxDowntimeHigh;
                case MachinePriority.Medium:
                    return _applicationSettings.MaxDowntimeMedium;
                case MachinePriority.Low:
                    return _applicationSettings.MaxDowntimeLow;
                default:
                    // Priority values other than High, Medium and Low throw instead of yielding a
                    // limit.
                    throw new NotImplementedException("Nieznany priorytet maszyny: " + machinePriority);
            }
        }
    }
}
