using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a nested data object event (IPMSNestedDataObjectNotify); the notify snippets find it here.</summary>
    public delegate void COMNestedDataObjectEventHandler(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);

    /// <summary>
    /// Hangs on the nested object events of an IActiveDataObjectEvents: both objects go to the COM delegate of the same
    /// event as IPMSDataObject pointers, the tag as an int.
    /// </summary>
    public class NestedDataObjectNotifyAdapter
    {
        public COMNestedDataObjectEventHandler NestedDataObjectAddedDelegate;
        public COMNestedDataObjectEventHandler NestedDataObjectChangedDelegate;
        public COMNestedDataObjectEventHandler NestedDataObjectRemovedDelegate;

        public void AdoptedNestedDataObjectAddedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            if (NestedDataObjectAddedDelegate != null)
                Convert(NestedDataObjectAddedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }

        public void AdoptedNestedDataObjectChangedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            if (NestedDataObjectChangedDelegate != null)
                Convert(NestedDataObjectChangedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }

        public void AdoptedNestedDataObjectRemovedEvent(IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            if (NestedDataObjectRemovedDelegate != null)
                Convert(NestedDataObjectRemovedDelegate.Invoke, dataObject, tag, nestedDataObject);
        }

        /// <summary>Converts one nested object event's .NET arguments and invokes comEvent; the pointers are released after.</summary>
        internal static void Convert(Action<IntPtr, int, IntPtr> comEvent, IDataObject dataObject, uint tag, IDataObject nestedDataObject)
        {
            NotifyArguments.WithPointers(dataObject, ComUtils.IPMSDataObjectGuid, nestedDataObject, ComUtils.IPMSDataObjectGuid, (p, nested) => comEvent(p, unchecked((int)tag), nested));
        }
    }
}
