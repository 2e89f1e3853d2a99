/*
 * Forwards a COM job queue's three callbacks: a status change goes to JobQueueStatusEventDelegate
 * as a job wrapper and a JobStatus, and job additions and removals go through one Raise helper as
 * queue and job wrappers.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>The sink of a COM job queue's IPMSJobQueueNotify: job status changes, jobs added and removed.</summary>
    public class JobQueueComToDotnetListener : ComToDotnetListener, IPMSJobQueueNotify
    {
        public JobQueueStatusEventHandler JobQueueStatusEventDelegate;
        public JobQueueEventHandler JobQueueAddedEventDelegate;
        public JobQueueEventHandler JobQueueRemovedEventDelegate;

        /// <summary>
        /// sinkIid is passed by ref, so the base constructor sees the caller's variable itself.
        /// </summary>
        public JobQueueComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only when none of the three delegate fields holds a handler.
            return JobQueueStatusEventDelegate == null && JobQueueAddedEventDelegate == null && JobQueueRemovedEventDelegate == null;
        }

        public void onJobQueueStatusChanged(IntPtr pIJob, int status)
        {
            JobQueueStatusEventHandler handler = JobQueueStatusEventDelegate;
            // Same "CPMSJob" wrapper lookup and unranged JobStatus cast as in
            // JobComToDotnetListener.onJobChanged.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob") as IJob, (JobStatus)status);
        }

        public void onJobQueueJobAdded(IntPtr pIJobQueue, IntPtr pIJob)
        {
            Raise(JobQueueAddedEventDelegate, pIJobQueue, pIJob);
        }

        public void onJobQueueJobRemoved(IntPtr pIJobQueue, IntPtr pIJob)
        {
            Raise(JobQueueRemovedEventDelegate, pIJobQueue, pIJob);
        }

        private static void Raise(JobQueueEventHandler handler, IntPtr pIJobQueue, IntPtr pIJob)
        {
            // Nothing is wrapped when handler is null; otherwise the queue is wrapped before the
            // job, and either one is null if its wrapper lacks the asked interface.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJobQueue, "CPMSJobQueue") as IJobQueue,
                    PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob") as IJob);
        }
    }
}
