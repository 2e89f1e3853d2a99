/*
 * Forwards a .NET job queue's eligible-job event to a COM delegate, passing the queue as a pointer
 * for ComUtils.IPMSJobQueueGuid that NotifyArguments releases after the call.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>Hangs on a .NET job queue's JobQueueEligibleJob and raises EligibleJobDelegate with the queue's pointer.</summary>
    public class JobQueueEligibleJobNotifyAdapter
    {
        public COMJobQueueEligibleJobEventHandler EligibleJobDelegate;

        public void AdoptedEvent(IJobQueue jobQueue)
        {
            NotifyArguments.WithPointer(jobQueue, ComUtils.IPMSJobQueueGuid, pIJobQueue =>
            {
                // Reading the field once into a local keeps the null check and the call on the
                // same delegate.
                COMJobQueueEligibleJobEventHandler handler = EligibleJobDelegate;
                if (handler != null)
                    handler(pIJobQueue);
            });
        }
    }
}
