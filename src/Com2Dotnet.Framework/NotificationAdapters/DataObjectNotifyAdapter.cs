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
                EventPointers.Pass(dataObject, ComUtils.IPMSDataObjectGuid, null, ComUtils.IPMSDataObjectGuid, (p, none) => comEvent(p));
        }
    }

    /// <summary>Hands two objects of an event to a COM call as pointers of the interfaces asked, released after the call.</summary>
    internal static class EventPointers
    {
        internal static void Pass(object first, Guid firstIid, object second, Guid secondIid, Action<IntPtr, IntPtr> call)
        {
            IntPtr p1 = IntPtr.Zero, p2 = IntPtr.Zero;
            try
            {
                ComUtils.returnPureAsRequestedCOMInterface(first, firstIid, ref p1);
                ComUtils.returnPureAsRequestedCOMInterface(second, secondIid, ref p2);
                call(p1, p2);
            }
            finally
            {
                ComUtils.Release(p1);
                ComUtils.Release(p2);
            }
        }
    }
}
