/*
 * Forwards a data object's transient nested-object callbacks to three delegate fields through
 * NestedDataObjectComToDotnetListener.Raise, so transient and ordinary nested events get the same
 * wrapping and tag conversion.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSNestedDataObjectTransientNotify: as NestedDataObjectComToDotnetListener, for transient nested objects.</summary>
    public class NestedDataObjectTransientComToDotnetListener : ComToDotnetListener, IPMSNestedDataObjectTransientNotify
    {
        public NestedDataObjectEventHandler NestedDataObjectTransientCreatedEventDelegate;
        public NestedDataObjectEventHandler NestedDataObjectTransientRemovedEventDelegate;
        public NestedDataObjectEventHandler NestedDataObjectTransientChangedEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public NestedDataObjectTransientComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only when all three transient delegate fields are null; the fields of the
            // non-transient listener play no part.
            return NestedDataObjectTransientCreatedEventDelegate == null && NestedDataObjectTransientRemovedEventDelegate == null && NestedDataObjectTransientChangedEventDelegate == null;
        }

        public void onNestedDataObjectTransientAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            // Because the other listener's internal Raise is reused, a change to it alters these
            // events too; here too the Added callback feeds the Created delegate.
            NestedDataObjectComToDotnetListener.Raise(NestedDataObjectTransientCreatedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }

        public void onNestedDataObjectTransientRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            NestedDataObjectComToDotnetListener.Raise(NestedDataObjectTransientRemovedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }

        public void onNestedDataObjectTransientChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            NestedDataObjectComToDotnetListener.Raise(NestedDataObjectTransientChangedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }
    }
}
