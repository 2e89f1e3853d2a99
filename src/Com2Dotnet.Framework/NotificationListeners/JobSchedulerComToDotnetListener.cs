/*
 * Passes a COM job scheduler's change callback to one delegate field as the scheduler's wrapper
 * and a bool disabled flag.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>The sink of a COM job scheduler's IPMSJobSchedulerNotify: the scheduler and whether it is disabled.</summary>
    public class JobSchedulerComToDotnetListener : ComToDotnetListener, IPMSJobSchedulerNotify
    {
        public JobSchedulerEventHandler JobSchedulerEventDelegate;

        /// <summary>
        /// sinkIid is passed by ref, so the base constructor works on the caller's variable.
        /// </summary>
        public JobSchedulerComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only while JobSchedulerEventDelegate is null.
            return JobSchedulerEventDelegate == null;
        }

        public void onJobSchedulerChanged(IntPtr pIJobScheduler, int isDisabled)
        {
            // Copied once so the null check and the call use the same delegate.
            JobSchedulerEventHandler handler = JobSchedulerEventDelegate;
            // Any nonzero isDisabled, such as 1 or -1, becomes true; 0 becomes false. The
            // scheduler is null if its wrapper is not an IJobScheduler.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJobScheduler, "CPMSJobScheduler") as IJobScheduler, isDisabled != 0);
        }
    }
}
