using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Utilities.DataAccess
{
    /// <summary>
    /// What a .NET subscriber to a repository's object type events hands COM as its IPMSDataRepositoryObjectTypeNotify
    /// sink: one per object type, holding the subscriber's handler of each kind of event (0 created, 1 updated,
    /// 2 deleted) and calling it when the repository reports that event.
    /// </summary>
    public class DataRepositoryObjectTypeNotifier : IDataRepositoryObjectTypeNotify
    {
        private const int Created = 0, Updated = 1, Deleted = 2;
        private readonly DataRepositoryObjectTypeEventHandler[] handlers = new DataRepositoryObjectTypeEventHandler[3];

        public DataRepositoryObjectTypeNotifier(int type, DataRepositoryObjectTypeEventHandler eventHandler)
        {
            SetEventHandler(type, eventHandler);
        }

        public void SetEventHandler(int type, DataRepositoryObjectTypeEventHandler eventHandler)
        {
            handlers[type] = eventHandler;
        }

        public void DataCreatedOfObjectTypeEvent(string objectType, string[] roidCltn)
        {
            Raise(Created, objectType, roidCltn);
        }

        public void DataUpdatedOfObjectTypeEvent(string objectType, string[] roidCltn)
        {
            Raise(Updated, objectType, roidCltn);
        }

        public void DataDeletedOfObjectTypeEvent(string objectType, string[] roidCltn)
        {
            Raise(Deleted, objectType, roidCltn);
        }

        private void Raise(int type, string objectType, string[] roidCltn)
        {
            DataRepositoryObjectTypeEventHandler handler = handlers[type];
            if (handler != null)
                handler(objectType, roidCltn);
        }
    }
}
