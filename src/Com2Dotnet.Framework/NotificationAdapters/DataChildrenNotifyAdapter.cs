using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a data children event (IPMSDataChildrenNotify); the notify snippets find it here.</summary>
    public delegate void COMDataChildrenEventHandler(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);

    /// <summary>
    /// Hangs on an IDataChildrenEvents: the parent and each child go to the COM delegate of the same event as
    /// IPMSDataObject pointers, released after the call.
    /// </summary>
    public class DataChildrenNotifyAdapter
    {
        public COMDataChildrenEventHandler DataChildrenCreatedDelegate;
        public COMDataChildrenEventHandler DataChildrenUpdatedDelegate;
        public COMDataChildrenEventHandler DataChildrenDeletedDelegate;

        public void AdoptedDataChildrenCreatedEvent(IDataObject parent, IDataObject[] children)
        {
            Raise(DataChildrenCreatedDelegate, parent, children);
        }

        public void AdoptedDataChildrenUpdatedEvent(IDataObject parent, IDataObject[] children)
        {
            Raise(DataChildrenUpdatedDelegate, parent, children);
        }

        public void AdoptedDataChildrenDeletedEvent(IDataObject parent, IDataObject[] children)
        {
            Raise(DataChildrenDeletedDelegate, parent, children);
        }

        private static void Raise(COMDataChildrenEventHandler comEvent, IDataObject parent, IDataObject[] children)
        {
            if (comEvent == null)
                return;
            children = children ?? new IDataObject[0];
            IntPtr[] pointers = new IntPtr[children.Length];
            try
            {
                ComUtils.ReturnPureAsRequestedCOMInterfaces(children, ComUtils.IPMSDataObjectGuid, pointers);
                NotifyArguments.WithPointer(parent, ComUtils.IPMSDataObjectGuid, p => comEvent(p, children.Length, pointers));
            }
            finally
            {
                ComUtils.ReleaseArray(pointers);
            }
        }
    }
}
