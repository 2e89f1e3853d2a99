/*
 * Receives transient data attribute notifications from COM and raises the matching .NET delegate
 * through DataAttributeComToDotnetListener.Raise. Object and attribute are therefore converted as
 * for ordinary attribute events. The transient delegates share the DataAttributeEventHandler type
 * with the ordinary ones.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSDataAttributeTransientNotify: as DataAttributeComToDotnetListener, for transient attributes.</summary>
    public class DataAttributeTransientComToDotnetListener : ComToDotnetListener, IPMSDataAttributeTransientNotify
    {
        /// <summary>
        /// Fed by onDataAttributeTransientAdded; the COM added callback maps to this Created
        /// delegate.
        /// </summary>
        public DataAttributeEventHandler DataAttributeTransientCreatedEventDelegate;
        public DataAttributeEventHandler DataAttributeTransientRemovedEventDelegate;
        public DataAttributeEventHandler DataAttributeTransientChangedEventDelegate;

        public DataAttributeTransientComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // Returns true only when all three transient delegates are null.
            return DataAttributeTransientCreatedEventDelegate == null && DataAttributeTransientRemovedEventDelegate == null && DataAttributeTransientChangedEventDelegate == null;
        }

        public void onDataAttributeTransientAdded(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            // Raise returns at once when the delegate is null, so unset events cost no wrapper
            // lookups.
            DataAttributeComToDotnetListener.Raise(DataAttributeTransientCreatedEventDelegate, pIDataObject, pIDataAttribute);
        }

        public void onDataAttributeTransientRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            DataAttributeComToDotnetListener.Raise(DataAttributeTransientRemovedEventDelegate, pIDataObject, pIDataAttribute);
        }

        public void onDataAttributeTransientChanged(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            DataAttributeComToDotnetListener.Raise(DataAttributeTransientChangedEventDelegate, pIDataObject, pIDataAttribute);
        }
    }
}
