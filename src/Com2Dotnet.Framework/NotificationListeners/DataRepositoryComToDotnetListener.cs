/*
 * Forwards a COM repository's created, updated and deleted callbacks to three delegate fields,
 * giving each set handler its own array holding the first n ROIDs of the callback.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners
{
    /// <summary>
    /// Sink of IPMSDataRepositoryNotify: takes the n ROIDs of each event and raises the repository's .NET delegate of
    /// the same event with them.
    /// </summary>
    public class DataRepositoryComToDotnetListener : ComToDotnetListener, IPMSDataRepositoryNotify
    {
        public DataRepositoryEventHandler DataRepositoryDataCreatedEventDelegate;
        public DataRepositoryEventHandler DataRepositoryDataUpdatedEventDelegate;
        public DataRepositoryEventHandler DataRepositoryDataDeletedEventDelegate;

        /// <summary>
        /// sinkIid is a by-value copy here, so the base constructor's ref works on that copy and
        /// not on the caller's variable.
        /// </summary>
        public DataRepositoryComToDotnetListener(object comObject, Guid sinkIid) : base(comObject, ref sinkIid)
        {
        }

        public override bool CanUnadvise()
        {
            // True only when all three delegate fields are null.
            return DataRepositoryDataCreatedEventDelegate == null && DataRepositoryDataUpdatedEventDelegate == null
                && DataRepositoryDataDeletedEventDelegate == null;
        }

        public void onDataCreated(int n, string[] pROIDs)
        {
            Raise(DataRepositoryDataCreatedEventDelegate, n, pROIDs);
        }

        public void onDataUpdated(int n, string[] pROIDs)
        {
            Raise(DataRepositoryDataUpdatedEventDelegate, n, pROIDs);
        }

        public void onDataDeleted(int n, string[] pROIDs)
        {
            Raise(DataRepositoryDataDeletedEventDelegate, n, pROIDs);
        }

        private static void Raise(DataRepositoryEventHandler handler, int n, string[] pROIDs)
        {
            // With no handler the marshalled array is not copied at all.
            if (handler == null)
                return;
            // A negative n already fails here: new string[n] throws OverflowException before any
            // copy.
            string[] roids = new string[n];
            // Copies exactly n entries: n = 2 with a pROIDs of length 3 gives the first two, n = 0
            // gives an empty array, and n larger than pROIDs.Length makes Array.Copy throw, as
            // does a null pROIDs.
            Array.Copy(pROIDs, roids, n);
            // The handler gets the new array, so it can keep or change it without touching the
            // array the COM call passed in.
            handler(roids);
        }
    }
}
