namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>COM event of IPMSParameterFunctionProxyNotifyImpl, as IPMSParameterFunctionNotify.OnParameterFunctionProxyChanged.</summary>
    public delegate void COMParameterFunctionProxyEventHandler(string psiName, int finished);

    /// <summary>Hangs on a parameter function proxy's ParameterFunctionProxyStatusChangedEvent and raises it as the COM event.</summary>
    public class ParameterFunctionProxyNotifyAdapter
    {
        public COMParameterFunctionProxyEventHandler ValueChangedProxyDelegate;

        public void AdoptedProxyChangedEvent(string psiName, bool finished)
        {
            ValueChangedProxyDelegate?.Invoke(psiName, finished ? 1 : 0);
        }
    }
}
