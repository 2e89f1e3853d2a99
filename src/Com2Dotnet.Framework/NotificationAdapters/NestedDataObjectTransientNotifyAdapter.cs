/*
 * Forwards the transient added, changed and removed nested data object events to COM delegates
 * through NestedDataObjectNotifyAdapter.Convert. Convert hands both objects over as IPMSDataObject
 * pointers and releases them after the call. Each method checks its own delegate first, so no
 * pointers are made while that delegate is unset.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a transient nested data object event (IPMSNestedDataObjectTransientNotify).</summary>
    public delegate void COMNestedDataObjectTransientEventHandler(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);

    /// <summary>As NestedDataObjectNotifyAdapter, for the transient nested object events.</summary>
    public class NestedDataObjectTransientNotifyAdapter
    {
        /// <summary>
        /// There is one delegate per transient event, and a null field means that event is dropped.
        /// </summary>
        public COMNestedDataObjectTransientEventHandler NestedDataObjectTransientAddedDelegate;
        public COMNestedDataObjectTransientEventHandler NestedDataObjectTransientChangedDelegate;
        public COMNestedDataObjectTransientEventHandler NestedDataObjectTransientRemovedDelegate;

        public void AdoptedNestedDataObjectTransientAddedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            // Convert narrows the uint tag unchecked, so a tag above int.MaxValue reaches COM as a
            // negative number: 0x80000000 becomes int.MinValue.
            if (NestedDataObjectTransientAddedDelegate != null)
                NestedDataObjectNotifyAdapter.Convert(NestedDataObjectTransientAddedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }

        public void AdoptedNestedDataObjectTransientChangedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            if (NestedDataObjectTransientChangedDelegate != null)
                NestedDataObjectNotifyAdapter.Convert(NestedDataObjectTransientChangedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }

        /// <summary>
        /// Removed uses the same conversion as added and changed; only the target delegate differs.
        /// </summary>
        public void AdoptedNestedDataObjectTransientRemovedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            if (NestedDataObjectTransientRemovedDelegate != null)
                NestedDataObjectNotifyAdapter.Convert(NestedDataObjectTransientRemovedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }
    }
}
