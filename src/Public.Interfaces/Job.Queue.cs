/*
 * Declares job queues and jobs. IJobQueue.SubmitJob and SubmitContextJob take a name, type, input
 * data, priority, submitter, earliest and latest start strings and a retain time, and return an
 * IJob. IJob is a read view, while IJobUpdate holds the calls and setters that change a job.
 * IJobQueueSchedule exposes the eligible job. Events report status changes, jobs added and
 * removed, and a queue having an eligible job.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Queue
{
    /// <summary>
    /// Explicit ints keep each status number fixed; Completed, Failed and Cancelled line up with
    /// the three limits IJobQueue.Init takes.
    /// </summary>
    public enum JobStatus
    {
        Submitted = 0,
        Running = 1,
        Suspended = 2,
        Completed = 3,
        Failed = 4,
        Cancelled = 5,
        Stopped = 6
    }

    /// <summary>
    /// Both IJobQueue and IJobScheduler expose a DisablingMode property of this type.
    /// </summary>
    public enum DisablingMode
    {
        Immediate = 0,
        AfterRunningJobs = 1,
        AfterAllJobs = 2
    }

    public interface IJob
    {
        void Redo();
        void Cancel();
        void EnabledMode();
        void DisabledMode();
        string ID { get; }
        string JobName { get; }
        string Type { get; }
        IDataObject InParameters { get; }
        IDataObject OutParameters { get; }
        JobStatus Status { get; }
        bool IsDisabled { get; }
        bool IsCancelled { get; }
        bool IsHanging { get; }
        int Progress { get; }
        int Completion { get; }
        int Priority { get; set; }
        string Submitter { get; }
        /// <summary>
        /// Start times are strings, not DateTime, so the compiler checks no format and comparing
        /// them needs parsing.
        /// </summary>
        string EarliestStartTime { get; set; }
        string LatestStartTime { get; set; }
        IJobQueue Queue { get; }
        int RetryCount { get; }
        int RetainTime { get; set; }
        string SubmitTime { get; }
        string StartTime { get; }
        string StopTime { get; }
    }

    public interface IJobUpdate
    {
        void Stop();
        void Fail();
        void Complete();
        void Retry();
        void Resume();
        void Suspend();
        void Start();
        /// <summary>
        /// These members are setters only, and the matching getters are on IJob, so reading and
        /// writing of OutParameters, IsHanging and RetryCount go through different interfaces.
        /// </summary>
        IDataObject OutParameters { set; }
        bool IsHanging { set; }
        int RetryCount { set; }
    }

    public interface IInteractiveJobUpdate
    {
        void StartInteractive(IInteractive interactivePerformer);
    }

    public interface IJobQueue
    {
        void DeleteJob(IJob job);
        IJob SubmitContextJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime);
        IJob SubmitJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime);
        void EnabledMode();
        void DisabledMode();
        IList GetJobs(string[] jobType, JobStatus[] jobStatus);
        void Init(string jobQueueName, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, bool redoCompletedJobs);
        string ID { get; }
        string JobQueueName { get; }
        bool IsDisabled { get; }
        DisablingMode DisablingMode { get; set; }
        IList AllJobs { get; }
        int MaxNrCompletedJobs { get; }
        int MaxNrFailedJobs { get; }
        int MaxNrCancelledJobs { get; }
    }

    public interface IJobQueueSchedule
    {
        IJob EligibleJob { get; }
    }

    public interface IJobQueueAutoDisable
    {
        bool AutoDisabled { get; set; }
    }

    /// <summary>
    /// JobEventHandler and JobQueueStatusEventHandler take the same arguments, so one method fits
    /// both, but an instance of one delegate type cannot be assigned to the other.
    /// </summary>
    public delegate void JobEventHandler(IJob job, JobStatus status);

    public delegate void JobQueueEventHandler(IJobQueue jobQueue, IJob job);

    public delegate void JobQueueStatusEventHandler(IJob job, JobStatus status);

    public delegate void JobQueueEligibleJobEventHandler(IJobQueue jobQueue);

    public interface IJobEvents
    {
        event JobEventHandler JobChanged;
    }

    public interface IJobQueueEvents
    {
        event JobQueueStatusEventHandler JobQueueStatusChanged;
        event JobQueueEventHandler JobQueueJobAdded;
        event JobQueueEventHandler JobQueueJobRemoved;
    }

    public interface IJobQueueEligibleJobEvents
    {
        event JobQueueEligibleJobEventHandler JobQueueEligibleJob;
    }
}
