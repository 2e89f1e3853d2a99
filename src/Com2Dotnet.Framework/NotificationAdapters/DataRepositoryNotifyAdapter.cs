using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>The COM form of a repository data event (IPMSDataRepositoryNotify); the notify snippet finds it here.</summary>
    public delegate void COMDataRepositoryEventHandler(int n, string[] pROIDs);

    /// <summary>
    /// Hangs on a repository's IDataRepositoryEvents: each event's ROIDs go to COM with their count, to the COM
    /// delegate of the same event.
    /// </summary>
    public class DataRepositoryNotifyAdapter
    {
        public COMDataRepositoryEventHandler DataCreatedDelegate;
        public COMDataRepositoryEventHandler DataUpdatedDelegate;
        public COMDataRepositoryEventHandler DataDeletedDelegate;

        public void AdoptedDataCreatedEvent(string[] roidCltn)
        {
            Raise(DataCreatedDelegate, roidCltn);
        }

        public void AdoptedDataUpdatedEvent(string[] roidCltn)
        {
            Raise(DataUpdatedDelegate, roidCltn);
        }

        public void AdoptedDataDeletedEvent(string[] roidCltn)
        {
            Raise(DataDeletedDelegate, roidCltn);
        }

        private static void Raise(COMDataRepositoryEventHandler comEvent, string[] roidCltn)
        {
            if (comEvent != null)
                comEvent(roidCltn.Length, roidCltn);
        }
    }
}
