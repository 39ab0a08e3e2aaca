/*
 * Runs a background job that reloads the application settings cache every 10 seconds on a single
 * server. Schedule builds the job, a single-server coordinator and a job manager, then starts the
 * manager. Each run, Execute returns a task wrapping Refresh that is created but not started here.
 * A failed refresh is only logged as a warning.
 */
using log4net;
using System;
using System.Reflection;
using System.Threading.Tasks;
using IxneliaDbLib.Cache;
using WebBackgrounder;

namespace ElleNo.BackgroundTasks {
    public class RefreshApplicationSettingsTask : Job {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private RefreshApplicationSettingsTask(TimeSpan interval, TimeSpan timeout) : base("RefreshApplicationSettingsTask", interval, timeout) { }

        private void Refresh() {
            try {
                ApplicationSettingsCache.RefreshSettings();
            }
            catch (Exception ex) {
                // Catching here means an exception from RefreshSettings never propagates out of
                // the task.
                _log.Warn("Unable to refresh ApplicationSettingsCache", ex);
            }
        }

        public static void Schedule() {
            // The interval is 10 seconds and the timeout is 30 seconds, since the TimeSpan
            // arguments are hours, minutes and seconds.
            var jobs = new IJob[] { new RefreshApplicationSettingsTask(new TimeSpan(0, 0, 10), new TimeSpan(0, 0, 30)) };
            IJobCoordinator coordinator = new SingleServerJobCoordinator();
            JobManager manager = new JobManager(jobs, coordinator);
            // Failures reported by the manager go to the console, not to the log.
            manager.Fail(ex => Console.WriteLine("Job failed " + ex.Message));
            manager.Start();
        }

        public override Task Execute() {
            return new Task(Refresh);
        }
    }
}
