/*
 * Forwards the three transient attribute events to the COM delegates of the same names, each only
 * when its field is set. The conversion is DataAttributeNotifyAdapter.Convert, so the object and
 * the attribute reach COM as IPMSDataObject and IPMSDataAttribute pointers that are released after
 * the call.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a transient attribute event (IPMSDataAttributeTransientNotify).</summary>
    public delegate void COMDataAttributeTransientEventHandler(IntPtr pIDataObject, IntPtr pIDataAttribute);

    /// <summary>As DataAttributeNotifyAdapter, for the transient attribute events.</summary>
    public class DataAttributeTransientNotifyAdapter
    {
        /// <summary>
        /// A null field means that event is dropped without any conversion.
        /// </summary>
        public COMDataAttributeTransientEventHandler DataAttributeTransientAddedDelegate;
        public COMDataAttributeTransientEventHandler DataAttributeTransientChangedDelegate;
        public COMDataAttributeTransientEventHandler DataAttributeTransientRemovedDelegate;

        public void AdoptedDataAttributeTransientAddedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeTransientAddedDelegate != null)
                DataAttributeNotifyAdapter.Convert(DataAttributeTransientAddedDelegate.Invoke, dataObject, dataAttribute);
        }

        public void AdoptedDataAttributeTransientChangedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeTransientChangedDelegate != null)
                DataAttributeNotifyAdapter.Convert(DataAttributeTransientChangedDelegate.Invoke, dataObject, dataAttribute);
        }

        /// <summary>
        /// Removal is forwarded like addition, and the removed attribute is still converted to a
        /// pointer for the call.
        /// </summary>
        public void AdoptedDataAttributeTransientRemovedEvent(IDataObject dataObject, IDataAttribute dataAttribute)
        {
            if (DataAttributeTransientRemovedDelegate != null)
                DataAttributeNotifyAdapter.Convert(DataAttributeTransientRemovedDelegate.Invoke, dataObject, dataAttribute);
        }
    }
}
