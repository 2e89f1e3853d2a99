// Stand-in for a job of the platform's job manager: a job of a JobQueue with its status, parameters, times,
// retry count, hanging flag, cancel requests and interactive performer, in memory. Each status change (start,
// suspend, resume, stop, complete, fail, cancel, retry, redo) is checked against the job's life (JobException
// otherwise, the job left as it was) and raised as JobChanged and through its queue.
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Stubs
{
    public class QueuedJob : IJob, IJobUpdate, IInteractiveJobUpdate, ICancel, IJobEvents
    {
        private readonly JobQueue queue;

        internal QueuedJob(JobQueue queue, string id, string name, string type, IDataObject inParameters, int priority, string submitter, string earliest, string latest, int retainTime, bool context)
        {
            this.queue = queue;
            ID = id;
            JobName = name;
            Type = type;
            InParameters = inParameters;
            Priority = priority;
            Submitter = submitter;
            EarliestStartTime = earliest;
            LatestStartTime = latest;
            RetainTime = retainTime;
            IsContextJob = context;
            SubmitTime = Now();
        }

        public event JobEventHandler JobChanged;

        public string ID { get; private set; }
        public string JobName { get; private set; }
        public string Type { get; private set; }
        public bool IsContextJob { get; private set; }
        public IDataObject InParameters { get; private set; }
        public IDataObject OutParameters { get; set; }
        public JobStatus Status { get; private set; }
        public bool IsDisabled { get; private set; }
        public bool IsCancelled { get { return Status == JobStatus.Cancelled; } }
        public bool IsHanging { get; set; }
        /// <summary>Set by the performer that runs the job.</summary>
        public int Progress { get; set; }
        public int Completion { get { return Status == JobStatus.Completed ? 100 : Progress; } }
        public int Priority { get; set; }
        public string Submitter { get; private set; }
        public string EarliestStartTime { get; set; }
        public string LatestStartTime { get; set; }
        public IJobQueue Queue { get { return queue; } }
        public int RetryCount { get; set; }
        public int RetainTime { get; set; }
        public string SubmitTime { get; private set; }
        public string StartTime { get; private set; }
        public string StopTime { get; private set; }
        public bool CancelFlag { get; private set; }
        public bool AbortFlag { get; private set; }
        public IInteractive Interactive { get; private set; }

        /// <summary>Set by its queue: the higher, the later the job finished.</summary>
        internal int FinishOrder { get; set; }

        internal bool IsFinished
        {
            get { return Status == JobStatus.Completed || Status == JobStatus.Failed || Status == JobStatus.Stopped || Status == JobStatus.Cancelled; }
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
        }

        private void Check(JobStatus to, params JobStatus[] from)
        {
            if (Array.IndexOf(from, Status) < 0)
                throw new JobException("Job " + ID + " cannot go from " + Status + " to " + to);
        }

        private void Change(JobStatus to, params JobStatus[] from)
        {
            Check(to, from);
            Status = to;
            if (to == JobStatus.Running && StartTime == null)
                StartTime = Now();
            if (IsFinished)
                StopTime = Now();
            JobEventHandler handler = JobChanged;
            if (handler != null)
                handler(this, to);
            queue.JobStatusChanged(this);
        }

        public void Start() { Change(JobStatus.Running, JobStatus.Submitted); }
        public void Suspend() { Change(JobStatus.Suspended, JobStatus.Running); }
        public void Resume() { Change(JobStatus.Running, JobStatus.Suspended); }
        public void Stop() { Change(JobStatus.Stopped, JobStatus.Running, JobStatus.Suspended); }
        public void Complete() { Change(JobStatus.Completed, JobStatus.Running); }
        public void Fail() { Change(JobStatus.Failed, JobStatus.Running); }

        public void Cancel()
        {
            JobStatus[] from = { JobStatus.Submitted, JobStatus.Running, JobStatus.Suspended };
            Check(JobStatus.Cancelled, from);
            CancelFlag = true;
            Change(JobStatus.Cancelled, from);
        }

        public void Retry()
        {
            Change(JobStatus.Submitted, JobStatus.Failed);
            RetryCount++;
        }

        /// <summary>A finished job again; a completed one only where its queue redoes completed jobs.</summary>
        public void Redo()
        {
            if (Status == JobStatus.Completed && !queue.RedoCompletedJobs)
                throw new JobException("Queue " + queue.JobQueueName + " does not redo completed jobs");
            JobStatus[] from = { JobStatus.Completed, JobStatus.Failed, JobStatus.Stopped, JobStatus.Cancelled };
            Check(JobStatus.Submitted, from);
            StartTime = StopTime = null;
            Change(JobStatus.Submitted, from);
        }

        public void EnabledMode() { IsDisabled = false; }
        public void DisabledMode() { IsDisabled = true; }

        public void StartInteractive(IInteractive interactivePerformer)
        {
            if (Status != JobStatus.Running)
                throw new JobException("Job " + ID + " is not running");
            Interactive = interactivePerformer;
        }

        public void CancelRequest()
        {
            if (IsFinished)
                throw new JobException("Job " + ID + " is finished");
            CancelFlag = true;
        }

        public void AbortRequest()
        {
            CancelRequest();
            AbortFlag = true;
        }
    }
}
