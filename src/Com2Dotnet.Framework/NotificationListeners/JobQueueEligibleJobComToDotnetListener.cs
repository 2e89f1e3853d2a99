/*
 * Passes a COM job queue's eligible-job callback to one delegate field, as the queue's .NET
 * wrapper.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>The sink of a COM job queue's IPMSJobQueueEligibleJobNotify: a job of the queue became eligible.</summary>
    public class JobQueueEligibleJobComToDotnetListener : ComToDotnetListener, IPMSJobQueueEligibleJobNotify
    {
        public JobQueueEligibleJobEventHandler JobQueueEligibleJobEventDelegate;

        /// <summary>
        /// sinkIid is passed by ref, so the base constructor works on the caller's variable.
        /// </summary>
        public JobQueueEligibleJobComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only while JobQueueEligibleJobEventDelegate is null.
            return JobQueueEligibleJobEventDelegate == null;
        }

        public void onJobQueueEligibleJobAvailable(IntPtr pIJobQueue)
        {
            // Copied once so the check and the call use the same delegate; the wrapper is built
            // only when a handler exists.
            JobQueueEligibleJobEventHandler handler = JobQueueEligibleJobEventDelegate;
            // The as cast gives null if the wrapper is not an IJobQueue, and the handler receives
            // that null.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJobQueue, "CPMSJobQueue") as IJobQueue);
        }
    }
}
