// Stands in for the WebBackgrounder package (not served here): jobs run on a background
// thread every interval; only the members RefreshApplicationSettingsTask uses.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WebBackgrounder {
    public interface IJob {
        string Name { get; }
        TimeSpan Interval { get; }
        TimeSpan Timeout { get; }
        Task Execute();
    }

    public abstract class Job : IJob {
        protected Job(string name, TimeSpan interval, TimeSpan timeout) {
            Name = name;
            Interval = interval;
            Timeout = timeout;
        }

        public string Name { get; private set; }
        public TimeSpan Interval { get; private set; }
        public TimeSpan Timeout { get; private set; }

        public abstract Task Execute();
    }

    public interface IJobCoordinator {
        Task GetWork(IJob job);
    }

    public class SingleServerJobCoordinator : IJobCoordinator {
        public Task GetWork(IJob job) {
            return job.Execute();
        }
    }

    public class JobManager {
        private readonly IEnumerable<IJob> _jobs;
        private readonly IJobCoordinator _coordinator;
        private Action<Exception> _fail = ex => { };

        public JobManager(IEnumerable<IJob> jobs, IJobCoordinator coordinator) {
            _jobs = jobs;
            _coordinator = coordinator;
        }

        public void Fail(Action<Exception> fail) {
            _fail = fail;
        }

        public void Start() {
            foreach (var job in _jobs) {
                var thread = new Thread(() => Loop(job)) { IsBackground = true, Name = job.Name };
                thread.Start();
            }
        }

        private void Loop(IJob job) {
            while (true) {
                Thread.Sleep(job.Interval);
                try {
                    var task = _coordinator.GetWork(job);
                    if (task.Status == TaskStatus.Created) {
                        task.Start();
                    }
                    if (!task.Wait(job.Timeout)) {
                        throw new TimeoutException("Job " + job.Name + " timed out");
                    }
                }
                catch (Exception ex) {
                    _fail(ex is AggregateException ? ex.InnerException : ex);
                }
            }
        }
    }
}
