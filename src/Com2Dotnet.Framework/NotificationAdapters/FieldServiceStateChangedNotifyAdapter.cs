namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>COM event of IPMSFieldServiceStateChangedNotifyImpl, as IPMSFieldServiceStateChangedNotify.OnFieldServiceStateChanged.</summary>
    public delegate void COMFieldServiceStateChangedEventHandler(string sessionId, int fieldServiceActive);

    /// <summary>Hangs on an IFieldServiceStateChangedEvent's FieldServiceStateChanged and raises it as the COM event.</summary>
    public class FieldServiceStateChangedNotifyAdapter
    {
        public COMFieldServiceStateChangedEventHandler ValueChangedDelegate;

        public void AdoptedFieldServiceStateChanged(string sessionId, bool fieldServiceActive)
        {
            ValueChangedDelegate?.Invoke(sessionId, fieldServiceActive ? 1 : 0);
        }
    }
}
