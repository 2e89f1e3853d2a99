/*
 * Forwards a .NET job queue's job added, job removed and job status events to COM delegates. Each
 * job and queue goes over as a COM interface pointer that lives only for the delegate call.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>Hangs on a .NET job queue's events and raises the COM delegates with COM arguments.</summary>
    public class JobQueueNotifyAdapter
    {
        public COMJobQueueJobEventHandler JobQueueJobAddedDelegate;
        public COMJobQueueJobEventHandler JobQueueJobRemovedDelegate;
        public COMJobQueueStatusEventHandler JobQueueStatusDelegate;

        public void AdoptedJobAddedEvent(IJobQueue jobQueue, IJob job)
        {
            Raise(JobQueueJobAddedDelegate, jobQueue, job);
        }

        public void AdoptedJobRemovedEvent(IJobQueue jobQueue, IJob job)
        {
            Raise(JobQueueJobRemovedDelegate, jobQueue, job);
        }

        public void AdoptedJobStatusEvent(IJob job, JobStatus status)
        {
            NotifyArguments.WithPointer(job, ComUtils.IPMSJobGuid, pIJob =>
            {
                // Reading the field once into a local means the null check and the call use the
                // same delegate.
                COMJobQueueStatusEventHandler handler = JobQueueStatusDelegate;
                if (handler != null)
                    handler(pIJob, (int)status);
            });
        }

        /// <summary>
        /// The queue pointer is made first and released last, because the job scope runs and
        /// releases inside it. Both pointers are made and released even when handler is null.
        /// </summary>
        private static void Raise(COMJobQueueJobEventHandler handler, IJobQueue jobQueue, IJob job)
        {
            NotifyArguments.WithPointer(jobQueue, ComUtils.IPMSJobQueueGuid, pIJobQueue =>
                NotifyArguments.WithPointer(job, ComUtils.IPMSJobGuid, pIJob =>
                {
                    if (handler != null)
                        handler(pIJobQueue, pIJob);
                }));
        }
    }
}
