/*
 * Forwards a COM data object's nested-object added, removed and changed callbacks to three
 * delegate fields. Each goes through the shared internal Raise, which wraps the parent and the
 * nested object and turns the attribute tag unsigned. NestedDataObjectTransientComToDotnetListener
 * calls the same Raise, so both listeners convert their arguments in one place.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSNestedDataObjectNotify: raises the nested object's .NET delegate with both objects' wrappers and the tag.</summary>
    public class NestedDataObjectComToDotnetListener : ComToDotnetListener, IPMSNestedDataObjectNotify
    {
        public NestedDataObjectEventHandler NestedDataObjectCreatedEventDelegate;
        public NestedDataObjectEventHandler NestedDataObjectRemovedEventDelegate;
        public NestedDataObjectEventHandler NestedDataObjectChangedEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy, so the base constructor's ref works on this copy.
        /// </summary>
        public NestedDataObjectComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only when all three delegate fields are null.
            return NestedDataObjectCreatedEventDelegate == null && NestedDataObjectRemovedEventDelegate == null && NestedDataObjectChangedEventDelegate == null;
        }

        public void onNestedDataObjectAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            // The COM Added callback feeds NestedDataObjectCreatedEventDelegate.
            Raise(NestedDataObjectCreatedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }

        public void onNestedDataObjectRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            Raise(NestedDataObjectRemovedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }

        public void onNestedDataObjectChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            Raise(NestedDataObjectChangedEventDelegate, pIDataObject, dataAttributeTag, pINestedDataObject);
        }

        /// <summary>Converts one nested object event's COM arguments (the tag back to uint) and raises handler.</summary>
        internal static void Raise(NestedDataObjectEventHandler handler, IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject)
        {
            // unchecked((uint)tag) keeps all 32 bits: tag 5 stays 5 and tag -1 becomes 4294967295,
            // with no OverflowException even in a checked build. Nothing is wrapped when handler
            // is null; otherwise the parent is wrapped before the nested object, each through
            // DataObjectOf, so either may be null.
            if (handler != null)
                handler(DataObjectComToDotnetListener.DataObjectOf(pIDataObject), unchecked((uint)dataAttributeTag), DataObjectComToDotnetListener.DataObjectOf(pINestedDataObject));
        }
    }
}
