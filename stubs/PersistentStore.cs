// Stand-in for the platform's persistent store behind a repository connection: it works on its repository's store
// (RepositoryStore.cs), which every connection shares and which reports each change in its events: it creates, stores,
// deletes and moves data objects by ROID under their parents (the store's root where none is given), saves, loads and
// force-loads them (through the saved state of DataObjectAccess.cs), and keeps the store's delete protection flags and
// the ROIDs annotated as under construction.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    public partial class RepositoryConnection : IDataCreate, IDataDelete, IDataDeleteProtect, IDataStore, IDataLoadSave, IDataHierarchyMove,
        IDataAnnotateConstruction, IDataCreateAnnotateConstruction, IDataStoreAnnotateConstruction
    {
        /// <summary>Bytes of bulk data a created object takes from its cluster per attribute.</summary>
        public const long BulkBytesPerAttribute = 64;

        /// <summary>How many calls locked the whole store (the exclusive delete protection calls).</summary>
        public int ExclusiveLocks { get; private set; }

        /// <summary>The persistent object of a ROID.</summary>
        public DataObject Find(string roid)
        {
            DataObject found;
            if (roid == null || !store.Objects.TryGetValue(roid, out found))
                throw new NotPresentException("No object " + roid + " in the store");
            return found;
        }

        private void Register(DataObject dataObject, string roid)
        {
            dataObject.Register(roid);
            store.Objects[roid] = dataObject;
        }

        private bool Holds(DataObject dataObject)
        {
            return dataObject.ROID != null && store.Objects.ContainsKey(dataObject.ROID) && store.Objects[dataObject.ROID] == dataObject;
        }

        private DataObject ParentOf(IPersistentDataObject parent)
        {
            return Find(parent == null ? "1" : parent.ROID);
        }

        /// <summary>A new persistent copy of dataObject under parent, or (present true) the child that equals it.</summary>
        private DataObject Create(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster cluster, out bool present)
        {
            DataObject under = ParentOf(parent);
            DataObject existing = under.Children.Cast<DataObject>().FirstOrDefault(c => c.SameAs(dataObject));
            present = existing != null;
            if (present)
                return existing;
            DataObject made = new DataObject(dataObject.Type);
            made.InitFrom(dataObject);
            if (cluster != null)
                made.Bulk = cluster.CreateBulkData(BulkBytesPerAttribute * made.NumberOfAttributes);
            under.AddChild(made);
            Register(made, under.ROID + "." + store.NextNumber());
            made.Save();
            store.Report(ConfigurationRepository.Created, made);
            return made;
        }

        private IList CreateAll(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster cluster, bool annotate, out bool anyPresent)
        {
            ArrayList made = new ArrayList();
            anyPresent = false;
            foreach (IDataObject dataObject in dataObjectCltn)
            {
                bool present;
                made.Add(Create(dataObject, parent, cluster, out present));
                if (annotate && !present)
                    AnnotateUnderConstruction(((DataObject)made[made.Count - 1]).ROID);
                anyPresent |= present;
            }
            return made;
        }

        private static void ThrowIfPresent(bool present)
        {
            if (present)
                throw new OutAlreadyPresentException("Already present in the store");
        }

        public void CreateObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject)
        {
            CreateObjectWithBulk(dataObject, parent, null, out createdObject);
        }

        public void CreateObjectWithBulk(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IPersistentDataObject createdObject)
        {
            bool present;
            createdObject = Create(dataObject, parent, bulkDataCluster, out present);
            ThrowIfPresent(present);
        }

        public void CreateObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjectCltn)
        {
            CreateObjectsWithBulk(dataObjectCltn, parent, null, out createdObjectCltn);
        }

        public void CreateObjectsWithBulk(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IList createdObjectCltn)
        {
            bool present;
            createdObjectCltn = CreateAll(dataObjectCltn, parent, bulkDataCluster, false, out present);
            ThrowIfPresent(present);
        }

        public void DeleteObject(IPersistentDataObject dataObject)
        {
            DataObject doomed = Find(dataObject.ROID);
            if (doomed.Subtree().Any(d => store.DeleteProtected.Contains(d.ROID)))
                throw new InProtectedException(doomed.ROID + " is delete protected");
            DataObject[] gone = doomed.Subtree().Where(d => d.ROID != null).ToArray();
            foreach (DataObject d in gone)
                store.Objects.Remove(d.ROID);
            doomed.ParentObject?.RemoveChild(doomed);
            store.Report(ConfigurationRepository.Deleted, gone);
        }

        /// <summary>Deletes the objects that nothing protects; the protected ones stay.</summary>
        public void DeleteObjects(IList dataObjectCltn, out IList deletedObjectCltn)
        {
            deletedObjectCltn = new ArrayList();
            foreach (IPersistentDataObject dataObject in dataObjectCltn)
            {
                if (Find(dataObject.ROID).Subtree().Any(d => store.DeleteProtected.Contains(d.ROID)))
                    continue;
                DeleteObject(dataObject);
                deletedObjectCltn.Add(dataObject);
            }
        }

        private void Protect(IEnumerable<string> roids, bool protect, bool exclusive)
        {
            lock (store.Objects)
            {
                foreach (string roid in roids)
                    Find(roid);
                if (exclusive)
                    ExclusiveLocks++;
                foreach (string roid in roids)
                {
                    if (protect)
                        store.DeleteProtected.Add(roid);
                    else
                        store.DeleteProtected.Remove(roid);
                }
            }
        }

        public void DeleteProtectObject(string inROID) { Protect(new[] { inROID }, true, false); }
        public void DeleteProtectObjectExclusive(string inROID) { Protect(new[] { inROID }, true, true); }
        public void DeleteProtectObjects(string[] inROIDs) { Protect(inROIDs, true, false); }
        public void DeleteProtectObjectsExclusive(string[] inROIDs) { Protect(inROIDs, true, true); }
        public void DeleteUnprotectObject(string inROID) { Protect(new[] { inROID }, false, false); }
        public void DeleteUnprotectObjectExclusive(string inROID) { Protect(new[] { inROID }, false, true); }
        public void DeleteUnprotectObjects(string[] inROIDs) { Protect(inROIDs, false, false); }
        public void DeleteUnprotectObjectsExclusive(string[] inROIDs) { Protect(inROIDs, false, true); }

        public bool IsDeleteProtected(string inROID)
        {
            return store.DeleteProtected.Contains(Find(inROID).ROID);
        }

        /// <summary>A persistent object of this store is saved again; another object is created, or saves the child that equals it.</summary>
        private DataObject Store(IDataObject dataObject, IPersistentDataObject parent)
        {
            DataObject stored = dataObject as DataObject;
            bool present = stored != null && Holds(stored);
            if (!present)
                stored = Create(dataObject, parent, null, out present);
            stored.Save();
            if (present)
                store.Report(ConfigurationRepository.Updated, stored);
            return stored;
        }

        public void StoreObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject storedObject)
        {
            storedObject = Store(dataObject, parent);
        }

        public void StoreObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList storedObjectCltn)
        {
            storedObjectCltn = new ArrayList(dataObjectCltn.Cast<IDataObject>().Select(d => Store(d, parent)).ToList());
        }

        public void SaveObjects(IList dataObjectCltn)
        {
            foreach (IPersistentDataObject dataObject in dataObjectCltn)
                Find(dataObject.ROID).Save();
        }

        public void LoadObjects(IList dataObjectCltn)
        {
            foreach (IPersistentDataObject dataObject in dataObjectCltn)
                Find(dataObject.ROID).Load();
        }

        public void ForceLoadObjects(IList dataObjectCltn)
        {
            foreach (IPersistentDataObject dataObject in dataObjectCltn)
                Find(dataObject.ROID).ForceLoad();
        }

        /// <summary>Moves the objects under parentObject; hands back the objects taken from their former parents.</summary>
        public void MoveObjects(IPersistentDataObject parentObject, IList dataObjectCltn, out IList deletedObjectCltn)
        {
            DataObject under = ParentOf(parentObject);
            deletedObjectCltn = new ArrayList();
            foreach (IPersistentDataObject dataObject in dataObjectCltn)
            {
                DataObject moved = Find(dataObject.ROID);
                if (moved.Subtree().Contains(under))
                    throw new FailException("Cannot move " + moved.ROID + " under " + under.ROID);
                moved.ParentObject?.RemoveChild(moved);
                under.AddChild(moved);
                deletedObjectCltn.Add(moved);
                store.Report(ConfigurationRepository.Updated, moved);
            }
        }

        public bool IsUnderConstruction(string dataRoid)
        {
            return store.UnderConstruction.Contains(dataRoid);
        }

        public void AnnotateUnderConstruction(string dataRoid)
        {
            store.UnderConstruction.Add(Find(dataRoid).ROID);
        }

        public void DeannotateUnderConstruction(string dataRoid)
        {
            if (!store.UnderConstruction.Remove(dataRoid))
                throw new NotPresentException(dataRoid + " is not under construction");
        }

        public void CreateObjectAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject)
        {
            CreateObjectWithBulkAnnotateUnderConstruction(dataObject, parent, null, out createdObject);
        }

        public void CreateObjectWithBulkAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IPersistentDataObject createdObject)
        {
            CreateObjectWithBulk(dataObject, parent, bulkDataCluster, out createdObject);
            AnnotateUnderConstruction(createdObject.ROID);
        }

        public IList CreateObjectsAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjects)
        {
            CreateObjectsWithBulkAnnotateUnderConstruction(dataObjectCltn, parent, null, out createdObjects);
            return createdObjects;
        }

        public void CreateObjectsWithBulkAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IList createdObjectCltn)
        {
            bool present;
            createdObjectCltn = CreateAll(dataObjectCltn, parent, bulkDataCluster, true, out present);
            ThrowIfPresent(present);
        }

        public void StoreObjectAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject storedObject)
        {
            StoreObject(dataObject, parent, out storedObject);
            AnnotateUnderConstruction(storedObject.ROID);
        }

        public void StoreObjectsAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, out IList storedObjectCltn)
        {
            StoreObjects(dataObjectCltn, parent, out storedObjectCltn);
            foreach (IPersistentDataObject stored in storedObjectCltn)
                AnnotateUnderConstruction(stored.ROID);
        }
    }

    /// <summary>A data object of a store: the bulk data it was created with, its place in the hierarchy.</summary>
    public partial class DataObject
    {
        public IBulkData Bulk { get; internal set; }

        internal void Register(string roid)
        {
            ROID = roid;
        }

        /// <summary>Same type and equal values under the same tags.</summary>
        public bool SameAs(IDataObject other)
        {
            return other.Type == Type && other.AttributeTags.SequenceEqual(AttributeTags)
                && AttributeTags.All(tag => GetAttributeValue(tag).Compare(other.GetAttributeValue(tag)) == CompareResult.Equal);
        }

        internal IEnumerable<DataObject> Subtree()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Subtree()));
        }

        internal void RemoveChild(DataObject child)
        {
            children.Remove(child);
            child.ParentObject = null;
        }
    }
}
