using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a data object event (IPMSDataObjectNotify); the notify snippets find it here.</summary>
    public delegate void COMDataObjectEventHandler(IntPtr pIDataObject);

    /// <summary>Hangs on a data object's IDataObjectEvents: the object goes to the COM delegate of the same event as an IPMSDataObject pointer.</summary>
    public class DataObjectNotifyAdapter
    {
        public COMDataObjectEventHandler DataObjectUpdatedDelegate;
        public COMDataObjectEventHandler DataObjectDeletedDelegate;

        public void AdoptedDataObjectUpdatedEvent(IDataObject dataObject)
        {
            Raise(DataObjectUpdatedDelegate, dataObject);
        }

        public void AdoptedDataObjectDeletedEvent(IDataObject dataObject)
        {
            Raise(DataObjectDeletedDelegate, dataObject);
        }

        private static void Raise(COMDataObjectEventHandler comEvent, IDataObject dataObject)
        {
            if (comEvent != null)
                NotifyArguments.WithPointer(dataObject, ComUtils.IPMSDataObjectGuid, p => comEvent(p));
        }
    }

    /// <summary>Hands two objects of an event to a COM call as pointers of the interfaces asked, released after the call.</summary>
}
