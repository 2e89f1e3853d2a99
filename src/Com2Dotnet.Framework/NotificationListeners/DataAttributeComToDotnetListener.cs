/*
 * Receives data attribute added, removed and changed notifications from COM and raises the
 * matching .NET delegate. The data object is converted through
 * DataObjectComToDotnetListener.DataObjectOf and the attribute through the wrapper factory. Raise
 * is internal and static so the transient attribute listener reuses the same conversion.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSDataAttributeNotify: raises the attribute's .NET delegate with the object's and the attribute's wrappers.</summary>
    public class DataAttributeComToDotnetListener : ComToDotnetListener, IPMSDataAttributeNotify
    {
        public DataAttributeEventHandler DataAttributeCreatedEventDelegate;
        public DataAttributeEventHandler DataAttributeRemovedEventDelegate;
        public DataAttributeEventHandler DataAttributeChangedEventDelegate;

        public DataAttributeComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // Returns true only when none of the three delegates is set.
            return DataAttributeCreatedEventDelegate == null && DataAttributeRemovedEventDelegate == null && DataAttributeChangedEventDelegate == null;
        }

        public void onDataAttributeAdded(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            // The COM added callback raises the Created delegate.
            Raise(DataAttributeCreatedEventDelegate, pIDataObject, pIDataAttribute);
        }

        public void onDataAttributeRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            Raise(DataAttributeRemovedEventDelegate, pIDataObject, pIDataAttribute);
        }

        public void onDataAttributeChanged(IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            Raise(DataAttributeChangedEventDelegate, pIDataObject, pIDataAttribute);
        }

        /// <summary>Converts one attribute event's COM arguments and raises handler (the caller keeps its pointers).</summary>
        internal static void Raise(DataAttributeEventHandler handler, IntPtr pIDataObject, IntPtr pIDataAttribute)
        {
            // Nothing is converted when handler is null. If the factory's wrapper for the
            // attribute is not an IDataAttribute, the handler gets null for it through as, while
            // the data object is still converted.
            if (handler != null)
                handler(DataObjectComToDotnetListener.DataObjectOf(pIDataObject), PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataAttribute, "CPMSDataAttribute") as IDataAttribute);
        }
    }
}
