/*
 * Declares a scheduler that is given job queues through AddQueue, is initialised with a maximum
 * concurrency and retry count, and maps a job to its performer and back. Its enabled state is
 * reported by an event carrying an isDisabled flag.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler
{
    public interface IJobScheduler
    {
        void EnabledMode();
        void DisabledMode();
        IJob GetJob(IPerformer performer);
        IPerformer GetPerformer(IJob job);
        void AddQueue(IJobQueue jobQueue);
        void Init(int maxConcurrency, int maxRetryCount);
        IList Queues { get; }
        IList Performers { get; }
        bool IsDisabled { get; }
        DisablingMode DisablingMode { get; set; }
        int MaxConcurrency { get; }
        /// <summary>
        /// Takes the status as an int rather than JobStatus, so callers cast; for example
        /// (int)JobStatus.Running gives 1.
        /// </summary>
        int get_NrJobs(int jobStatus);
    }

    public delegate void JobSchedulerEventHandler(IJobScheduler jobScheduler, bool isDisabled);

    public interface IJobSchedulerEvents
    {
        event JobSchedulerEventHandler JobSchedulerChanged;
    }
}
