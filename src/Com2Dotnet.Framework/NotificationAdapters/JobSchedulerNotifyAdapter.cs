using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM event of IPMSJobSchedulerNotify (its notify snippet names it in this namespace).</summary>
    public delegate void COMJobSchedulerEventHandler(IntPtr pIJobScheduler, int isDisabled);

    /// <summary>Hangs on a .NET job scheduler's JobSchedulerChanged and raises JobSchedulerChangedDelegate with COM arguments.</summary>
    public class JobSchedulerNotifyAdapter
    {
        public COMJobSchedulerEventHandler JobSchedulerChangedDelegate;

        public void AdoptedEvent(IJobScheduler jobScheduler, bool isDisabled)
        {
            NotifyArguments.WithPointer(jobScheduler, typeof(IPMSJobScheduler).GUID, pIJobScheduler =>
            {
                COMJobSchedulerEventHandler handler = JobSchedulerChangedDelegate;
                if (handler != null)
                    handler(pIJobScheduler, isDisabled ? 1 : 0);
            });
        }
    }
}
