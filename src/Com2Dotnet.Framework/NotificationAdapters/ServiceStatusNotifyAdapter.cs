namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM event of IPMSServiceStatusNotify (its notify snippet names it in this namespace).</summary>
    public delegate void COMServiceStatusEventHandler(int status);

    /// <summary>Hangs on a .NET service status's ServiceStatusChanged and raises ServiceStatusChangedDelegate.</summary>
    public class ServiceStatusNotifyAdapter
    {
        public COMServiceStatusEventHandler ServiceStatusChangedDelegate;

        public void AdoptedEvent(int status)
        {
            COMServiceStatusEventHandler handler = ServiceStatusChangedDelegate;
            if (handler != null)
                handler(status);
        }
    }
}
