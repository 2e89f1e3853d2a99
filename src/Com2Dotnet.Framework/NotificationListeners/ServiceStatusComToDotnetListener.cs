using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Service;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>
    /// The sink of a COM service status's IPMSServiceStatusNotify: raises ServiceStatusEventDelegate with the new status.
    /// Its snippet hands the sink IID by value.
    /// </summary>
    public class ServiceStatusComToDotnetListener : ComToDotnetListener, IPMSServiceStatusNotify
    {
        public ServiceStatusEventHandler ServiceStatusEventDelegate;

        public ServiceStatusComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            return ServiceStatusEventDelegate == null;
        }

        public void onServiceStatusChanged(int status)
        {
            ServiceStatusEventHandler handler = ServiceStatusEventDelegate;
            if (handler != null)
                handler(status);
        }
    }
}
