/*
 * Receives data children created, updated and deleted notifications from COM and raises the
 * matching .NET delegate. The parent goes over as a data object and the children as an IDataObject
 * array. It is the reverse of DataChildrenNotifyAdapter, which sends the same three events from
 * .NET to COM.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>Sink of IPMSDataChildrenNotify: raises the children's .NET delegate with the parent's and the children's wrappers.</summary>
    public class DataChildrenComToDotnetListener : ComToDotnetListener, IPMSDataChildrenNotify
    {
        public DataChildrenEventHandler DataChildrenCreatedEventDelegate;
        public DataChildrenEventHandler DataChildrenUpdatedEventDelegate;
        public DataChildrenEventHandler DataChildrenDeletedEventDelegate;

        public DataChildrenComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // Returns true only when none of the three delegates is set.
            return DataChildrenCreatedEventDelegate == null && DataChildrenUpdatedEventDelegate == null && DataChildrenDeletedEventDelegate == null;
        }

        public void onDataChildrenCreated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren)
        {
            Raise(DataChildrenCreatedEventDelegate, pIParent, nrOfChildren, ppIChildren);
        }

        public void onDataChildrenUpdated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren)
        {
            Raise(DataChildrenUpdatedEventDelegate, pIParent, nrOfChildren, ppIChildren);
        }

        public void onDataChildrenDeleted(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren)
        {
            Raise(DataChildrenDeletedEventDelegate, pIParent, nrOfChildren, ppIChildren);
        }

        private static void Raise(DataChildrenEventHandler handler, IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren)
        {
            if (handler == null)
                return;
            // nrOfChildren sizes both arrays. A count of 0 yields empty arrays and the handler
            // still runs, while a negative count makes the array creation throw OverflowException
            // before the handler is reached.
            object[] wrappers = new object[nrOfChildren];
            // The children are first wrapped as plain objects, then converted into the typed array
            // the handler expects.
            PureDotnetWrapperFactory.GetPureDotnetWrappersFor(ppIChildren, nrOfChildren, "CPMSDataObject", wrappers);
            IDataObject[] children = new IDataObject[nrOfChildren];
            UtilityConversion.GetDataObjectArray(wrappers, nrOfChildren, children);
            // The parent is converted only here, after the children.
            handler(DataObjectComToDotnetListener.DataObjectOf(pIParent), children);
        }
    }
}
