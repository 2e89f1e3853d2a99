// Stand-in for the native repository's store, the part of ConfigurationRepository behind its connections: data objects
// kept in memory by ROID under one root that every connection shares (stored, updated, deleted, accessed, and created,
// stored, deleted and moved through the connections), the data events and object type events that each change raises,
// administration figures computed from what it holds, and a data selection that it refuses to take from COM.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Viewing.DataSelection;

namespace Zentevik.EvvaVex.Stubs
{
    public partial class ConfigurationRepository : IDataRepositoryAdmin, IDataRepositoryEvents, IDataRepositoryObjectTypeEvents, IDataAccess, IDataSelection
    {
        internal const int Created = 0, Updated = 1, Deleted = 2;
        /// <summary>The data objects by ROID, the connections' root ("1") among them.</summary>
        private readonly Dictionary<string, DataObject> store = new Dictionary<string, DataObject> { { "1", NewRoot() } };
        private int created;
        private readonly Dictionary<string, DataRepositoryObjectTypeEventHandler>[] typeHandlers =
            Enumerable.Range(0, 3).Select(i => new Dictionary<string, DataRepositoryObjectTypeEventHandler>()).ToArray();

        public event DataRepositoryEventHandler DataCreated;
        public event DataRepositoryEventHandler DataUpdated;
        public event DataRepositoryEventHandler DataDeleted;

        /// <summary>How many data objects the store takes (its root not counted), and how many bytes of bulk.</summary>
        public long AdminCapacity { get; set; } = 100;
        public long BulkCapacity { get; set; } = 1000;
        public long BulkUsed { get; set; }
        public float AdminFree { get { return 100f * (AdminCapacity - (store.Count - 1)) / AdminCapacity; } }
        public float BulkFree { get { return 100f * (BulkCapacity - BulkUsed) / BulkCapacity; } }

        public bool HasListeners
        {
            get { return DataCreated != null || DataUpdated != null || DataDeleted != null || typeHandlers.Any(h => h.Count > 0); }
        }

        /// <summary>What the connections work on: the objects by ROID, their root, delete protection, construction marks.</summary>
        internal Dictionary<string, DataObject> Objects { get { return store; } }
        internal DataObject RootObject { get { return store["1"]; } }
        internal HashSet<string> DeleteProtected { get; } = new HashSet<string>();
        internal HashSet<string> UnderConstruction { get; } = new HashSet<string>();

        /// <summary>The number of the next object a connection creates (its ROID: its parent's, a dot, this number).</summary>
        internal int NextNumber()
        {
            return ++created;
        }

        private static DataObject NewRoot()
        {
            DataObject root = new DataObject("Root");
            root.Register("1");
            return root;
        }

        /// <summary>Reports objects that a connection changed, as the store's own changes are reported.</summary>
        internal void Report(int kind, params DataObject[] objects)
        {
            Raise(kind, new[] { DataCreated, DataUpdated, DataDeleted }[kind], objects);
        }

        /// <summary>Saves the objects (which gives them their ROIDs), stores them under those and reports them created.</summary>
        public string[] Store(params DataObject[] objects)
        {
            foreach (DataObject dataObject in objects)
            {
                dataObject.Save();
                store.Add(dataObject.ROID, dataObject);
            }
            return Raise(Created, DataCreated, objects);
        }

        public void Update(params string[] roids)
        {
            Raise(Updated, DataUpdated, Find(roids));
        }

        public void Delete(params string[] roids)
        {
            DataObject[] deleted = Find(roids);
            foreach (string roid in roids)
                store.Remove(roid);
            Raise(Deleted, DataDeleted, deleted);
        }

        /// <summary>The stored objects of a type, in the order stored.</summary>
        public IEnumerable<DataObject> Stored(string objectType)
        {
            return store.Values.Where(o => o.IsKindOfType(objectType));
        }

        public IPersistentDataObject AccessObject(string roid)
        {
            return Find(new[] { roid })[0];
        }

        public IList AccessObjects(IList roidCltn)
        {
            return new ArrayList(Find(roidCltn.Cast<string>()));
        }

        private DataObject[] Find(IEnumerable<string> roids)
        {
            string[] missing = roids.Where(roid => !store.ContainsKey(roid)).ToArray();
            if (missing.Length > 0)
                throw new NotPresentException("No data object " + string.Join(", ", missing));
            return roids.Select(roid => store[roid]).ToArray();
        }

        /// <summary>Reports the objects' ROIDs to the data event, and to the object type handlers of their types.</summary>
        private string[] Raise(int kind, DataRepositoryEventHandler dataEvent, DataObject[] objects)
        {
            string[] roids = objects.Select(o => o.ROID).ToArray();
            if (dataEvent != null)
                dataEvent(roids);
            foreach (IGrouping<string, DataObject> ofType in objects.GroupBy(o => o.Type))
            {
                DataRepositoryObjectTypeEventHandler handler;
                if (typeHandlers[kind].TryGetValue(ofType.Key, out handler))
                    handler(ofType.Key, ofType.Select(o => o.ROID).ToArray());
            }
            return roids;
        }

        public void AddDataObjectTypeCreatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Add(Created, objectType, eventHandler); }
        public void AddDataObjectTypeUpdatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Add(Updated, objectType, eventHandler); }
        public void AddDataObjectTypeDeletedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Add(Deleted, objectType, eventHandler); }
        public void RemoveDataObjectTypeCreatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Remove(Created, objectType, eventHandler); }
        public void RemoveDataObjectTypeUpdatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Remove(Updated, objectType, eventHandler); }
        public void RemoveDataObjectTypeDeletedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler) { Remove(Deleted, objectType, eventHandler); }

        /// <summary>A sink's handler is held once per type and kind: the bridge hands the same one again when a handler replaces another.</summary>
        private void Add(int kind, string objectType, DataRepositoryObjectTypeEventHandler eventHandler)
        {
            DataRepositoryObjectTypeEventHandler handlers;
            typeHandlers[kind].TryGetValue(objectType, out handlers);
            if (handlers == null || !handlers.GetInvocationList().Contains(eventHandler))
                typeHandlers[kind][objectType] = handlers + eventHandler;
        }

        private void Remove(int kind, string objectType, DataRepositoryObjectTypeEventHandler eventHandler)
        {
            DataRepositoryObjectTypeEventHandler handlers;
            if (!typeHandlers[kind].TryGetValue(objectType, out handlers))
                throw new NotPresentException("No handler of " + objectType + " events");
            handlers -= eventHandler;
            if (handlers == null)
                typeHandlers[kind].Remove(objectType);
            else
                typeHandlers[kind][objectType] = handlers;
        }
    }
}
