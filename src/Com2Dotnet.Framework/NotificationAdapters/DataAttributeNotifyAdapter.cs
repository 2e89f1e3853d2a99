using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of an attribute event (IPMSDataAttributeNotify); the notify snippets find it here.</summary>
    public delegate void COMDataAttributeEventHandler(IntPtr pIDataObject, IntPtr pIDataAttribute);

    /// <summary>
    /// Hangs on the attribute events of an IActiveDataObjectEvents: the object and the attribute go to the COM delegate
    /// of the same event as IPMSDataObject and IPMSDataAttribute pointers.
    /// </summary>
    public class DataAttributeNotifyAdapter
    {
        public COMDataAttributeEventHandler DataAttributeAddedDelegate;
        public COMDataAttributeEventHandler DataAttributeChangedDelegate;
        public COMDataAttributeEventHandler DataAttributeRemovedDelegate;

        public void AdoptedDataAttributeAddedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeAddedDelegate != null)
                Convert(DataAttributeAddedDelegate.Invoke, dataObject, dataAttribute);
        }

        public void AdoptedDataAttributeChangedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeChangedDelegate != null)
                Convert(DataAttributeChangedDelegate.Invoke, dataObject, dataAttribute);
        }

        public void AdoptedDataAttributeRemovedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeRemovedDelegate != null)
                Convert(DataAttributeRemovedDelegate.Invoke, dataObject, dataAttribute);
        }

        /// <summary>Converts one attribute event's .NET arguments and invokes comEvent; the pointers are released after.</summary>
        internal static void Convert(Action<IntPtr, IntPtr> comEvent, IDataObject dataObject, IDataAttribute dataAttribute)
        {
            NotifyArguments.WithPointers(dataObject, ComUtils.IPMSDataObjectGuid, dataAttribute, ComUtils.IPMSDataAttributeGuid, comEvent);
        }
    }
}
