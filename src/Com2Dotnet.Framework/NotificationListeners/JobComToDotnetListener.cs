/*
 * Passes each COM job change to JobEventDelegate as the job's .NET wrapper plus a JobStatus.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>The sink of a COM job's IPMSJobNotify: raises JobEventDelegate with the job and its status.</summary>
    public class JobComToDotnetListener : ComToDotnetListener, IPMSJobNotify
    {
        public JobEventHandler JobEventDelegate;

        /// <summary>
        /// sinkIid is passed by ref straight through, so the base constructor works on the caller's
        /// own variable.
        /// </summary>
        public JobComToDotnetListener(object comObject, ref Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            return JobEventDelegate == null;
        }

        public void onJobChanged(IntPtr pIJob, int status)
        {
            // Copying the field once keeps the null check and the call on the same delegate even
            // if the field changes in between.
            JobEventHandler handler = JobEventDelegate;
            // The int is cast to JobStatus with no range check, so a value that names no member
            // still comes through; the wrapper is null if it is not an IJob.
            if (handler != null)
                handler(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob") as IJob, (JobStatus)status);
        }
    }
}
