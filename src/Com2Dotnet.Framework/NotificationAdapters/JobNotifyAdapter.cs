using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>Hangs on a .NET job's JobChanged and raises ValueChangedDelegate with COM arguments.</summary>
    public class JobNotifyAdapter
    {
        public COMJobEventHandler ValueChangedDelegate;

        public void AdoptedEvent(IJob job, JobStatus status)
        {
            NotifyArguments.WithPointer(job, ComUtils.IPMSJobGuid, pIJob =>
            {
                COMJobEventHandler handler = ValueChangedDelegate;
                if (handler != null)
                    handler(pIJob, (int)status);
            });
        }
    }

    /// <summary>What the adapters share: a .NET argument handed to COM as a pointer for the length of one call.</summary>
}
