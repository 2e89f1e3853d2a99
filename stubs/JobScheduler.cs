// Stand-in for the platform's job scheduler: holds job queues, starts the most eligible job of its enabled queues
// for a performer while fewer than the maximum concurrency run, remembers which performer runs which job (found by
// its ID), counts jobs by status and raises JobSchedulerChanged when it is enabled or disabled; all in memory.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;

namespace Zentevik.EvvaVex.Stubs
{
    public class JobScheduler : IJobScheduler, IJobSchedulerEvents
    {
        private readonly List<IJobQueue> queues = new List<IJobQueue>();
        private readonly Dictionary<IJob, IPerformer> performers = new Dictionary<IJob, IPerformer>();

        public event JobSchedulerEventHandler JobSchedulerChanged;

        public int MaxConcurrency { get; private set; }
        public int MaxRetryCount { get; private set; }
        public bool IsDisabled { get; private set; }
        public DisablingMode DisablingMode { get; set; }
        public IList Queues { get { return queues.ToList(); } }
        public IList Performers { get { return performers.Values.Distinct().ToList(); } }

        public void Init(int maxConcurrency, int maxRetryCount)
        {
            MaxConcurrency = maxConcurrency;
            MaxRetryCount = maxRetryCount;
        }

        public void AddQueue(IJobQueue jobQueue)
        {
            queues.Add(jobQueue);
        }

        private IEnumerable<IJob> Jobs
        {
            get { return queues.SelectMany(q => q.AllJobs.Cast<IJob>()); }
        }

        public int get_NrJobs(int jobStatus)
        {
            return Jobs.Count(j => (int)j.Status == jobStatus);
        }

        /// <summary>Starts the eligible job of highest priority for the performer; null while disabled or at the maximum concurrency.</summary>
        public IJob GetJob(IPerformer performer)
        {
            if (IsDisabled || get_NrJobs((int)JobStatus.Running) >= MaxConcurrency)
                return null;
            IJob job = queues.OfType<IJobQueueSchedule>().Select(q => q.EligibleJob).Where(j => j != null)
                .OrderByDescending(j => j.Priority).FirstOrDefault();
            if (job == null)
                throw new NotPresentException("No eligible job");
            ((IJobUpdate)job).Start();
            performers[job] = performer;
            return job;
        }

        public IPerformer GetPerformer(IJob job)
        {
            IJob scheduled = performers.Keys.FirstOrDefault(j => job != null && j.ID == job.ID);
            if (scheduled == null)
                throw new NotPresentException("Job not scheduled");
            return performers[scheduled];
        }

        public void EnabledMode() { SetDisabled(false); }
        public void DisabledMode() { SetDisabled(true); }

        private void SetDisabled(bool disabled)
        {
            IsDisabled = disabled;
            JobSchedulerEventHandler changed = JobSchedulerChanged;
            if (changed != null)
                changed(this, disabled);
        }
    }
}
