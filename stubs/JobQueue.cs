// Stand-in for a job queue of the platform's job manager: holds its jobs in memory, hands out the eligible job
// (context jobs first, then by priority, then by submission), keeps at most the configured number of completed,
// failed and cancelled jobs (the most recently finished), disables itself on a failed job when auto-disabled, and
// raises its queue events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Stubs
{
    public class JobQueue : IJobQueue, IJobQueueSchedule, IJobQueueAutoDisable, IJobQueueEvents, IJobQueueEligibleJobEvents
    {
        private readonly List<QueuedJob> jobs = new List<QueuedJob>();
        private int submitted, finished;

        public JobQueue(string id)
        {
            ID = id;
        }

        public event JobQueueStatusEventHandler JobQueueStatusChanged;
        public event JobQueueEventHandler JobQueueJobAdded;
        public event JobQueueEventHandler JobQueueJobRemoved;
        public event JobQueueEligibleJobEventHandler JobQueueEligibleJob;

        public string ID { get; private set; }
        public string JobQueueName { get; private set; }
        public int MaxNrCompletedJobs { get; private set; }
        public int MaxNrCancelledJobs { get; private set; }
        public int MaxNrFailedJobs { get; private set; }
        public bool RedoCompletedJobs { get; private set; }
        public bool IsDisabled { get; private set; }
        public DisablingMode DisablingMode { get; set; }
        public bool AutoDisabled { get; set; }
        public IList AllJobs { get { return jobs.ToList<IJob>(); } }

        public void Init(string jobQueueName, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, bool redoCompletedJobs)
        {
            JobQueueName = jobQueueName;
            MaxNrCompletedJobs = maxNrCompletedJobs;
            MaxNrCancelledJobs = maxNrCancelledJobs;
            MaxNrFailedJobs = maxNrFailedJobs;
            RedoCompletedJobs = redoCompletedJobs;
        }

        public IJob SubmitJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime)
        {
            return Submit(jobName, jobType, dataObject, priority, submitterName, earliestTime, latestTime, retainTime, false);
        }

        public IJob SubmitContextJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime)
        {
            return Submit(jobName, jobType, dataObject, priority, submitterName, earliestTime, latestTime, retainTime, true);
        }

        private IJob Submit(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime, bool context)
        {
            QueuedJob job = new QueuedJob(this, ID + "/" + ++submitted, jobName, jobType, dataObject, priority, submitterName, earliestTime, latestTime, retainTime, context);
            jobs.Add(job);
            JobQueueEventHandler added = JobQueueJobAdded;
            if (added != null)
                added(this, job);
            AnnounceEligibleJob();
            return job;
        }

        public void DeleteJob(IJob job)
        {
            QueuedJob held = jobs.FirstOrDefault(j => job != null && j.ID == job.ID);
            if (held == null)
                throw new NotPresentException("Job not in queue " + ID);
            jobs.Remove(held);
            JobQueueEventHandler removed = JobQueueJobRemoved;
            if (removed != null)
                removed(this, held);
        }

        public IList GetJobs(string[] jobType, JobStatus[] jobStatus)
        {
            List<IJob> found = jobs.Where(j => jobType.Contains(j.Type) && jobStatus.Contains(j.Status)).ToList<IJob>();
            if (found.Count == 0)
                throw new NotPresentException("No job of " + string.Join(",", jobType) + " in " + string.Join(",", jobStatus));
            return found;
        }

        /// <summary>Null while the queue is disabled or no enabled job waits.</summary>
        public IJob EligibleJob
        {
            get
            {
                if (IsDisabled)
                    return null;
                return jobs.Where(j => j.Status == JobStatus.Submitted && !j.IsDisabled)
                    .OrderByDescending(j => j.IsContextJob).ThenByDescending(j => j.Priority).FirstOrDefault();
            }
        }

        public void EnabledMode()
        {
            IsDisabled = false;
            AnnounceEligibleJob();
        }

        public void DisabledMode()
        {
            IsDisabled = true;
        }

        private void AnnounceEligibleJob()
        {
            JobQueueEligibleJobEventHandler eligible = JobQueueEligibleJob;
            if (eligible != null && EligibleJob != null)
                eligible(this);
        }

        internal void JobStatusChanged(QueuedJob job)
        {
            JobQueueStatusEventHandler changed = JobQueueStatusChanged;
            if (changed != null)
                changed(job, job.Status);
            if (job.Status == JobStatus.Failed && AutoDisabled)
                DisabledMode();
            if (job.Status == JobStatus.Submitted)
                AnnounceEligibleJob();
            if (job.IsFinished)
                job.FinishOrder = ++finished;
            KeepAtMost(JobStatus.Completed, MaxNrCompletedJobs);
            KeepAtMost(JobStatus.Failed, MaxNrFailedJobs);
            KeepAtMost(JobStatus.Cancelled, MaxNrCancelledJobs);
        }

        private void KeepAtMost(JobStatus status, int max)
        {
            foreach (QueuedJob old in jobs.Where(j => j.Status == status).OrderByDescending(j => j.FinishOrder).Skip(max).ToList())
                DeleteJob(old);
        }
    }
}
