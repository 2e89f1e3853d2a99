// Stand-in for the platform's native repository services behind the repository look-ups (volume label,
// usability, caches, UID/ROID look-ups, version read locks): in-memory maps, every answer computed from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    public class RepositoryServices : IGetVolumeLabel, IVerifyUsability, IManageCache, ISaveCache, IDataTransactionUIDToROID,
        IDataDICOMUIDToROID, IDataVersionReadLock, IDICOMROIDToFileName
    {
        private sealed class StoredObject
        {
            internal string Roid, TransactionUid, SopClass, ObjectType, SopInstance, FileName;
            internal IHierarchicalDataObject Parent;
            internal int Version = 1, ReadLocks;
        }

        private readonly List<StoredObject> objects = new List<StoredObject>();
        private readonly Dictionary<string, string> cache = new Dictionary<string, string>();

        public RepositoryServices(string volumeLabel)
        {
            VolumeLabel = volumeLabel;
            Online = true;
        }

        public bool Online { get; set; }

        /// <summary>The look-ups answered since the cache was last cleared, and those saved by SaveCache.</summary>
        public int CachedLookups { get { return cache.Count; } }
        public IDictionary<string, string> SavedCache { get; private set; } = new Dictionary<string, string>();

        public void Store(string roid, string transactionUid, string sopClass, string objectType, string sopInstance, string fileName, IHierarchicalDataObject parent = null)
        {
            objects.Add(new StoredObject { Roid = roid, TransactionUid = transactionUid, SopClass = sopClass, ObjectType = objectType, SopInstance = sopInstance, FileName = fileName, Parent = parent });
        }

        public int ReadLocksOf(string roid)
        {
            return Find(o => o.Roid == roid).ReadLocks;
        }

        private StoredObject Find(Func<StoredObject, bool> match)
        {
            StoredObject found = objects.FirstOrDefault(match);
            if (found == null)
                throw new NotPresentException();
            return found;
        }

        private string Cached(string key, Func<string> lookup)
        {
            string value;
            if (!cache.TryGetValue(key, out value))
                cache[key] = value = lookup();
            return value;
        }

        public string VolumeLabel { get; }

        public bool VerifyUsability(out uint statusCode, out string statusText)
        {
            int locks = objects.Sum(o => o.ReadLocks);
            statusCode = (uint)locks;
            statusText = VolumeLabel + (Online ? " online" : " offline") + ", " + objects.Count + " objects, " + locks + " read locks";
            return Online;
        }

        public void ClearCache()
        {
            cache.Clear();
        }

        public void SaveCache()
        {
            SavedCache = new Dictionary<string, string>(cache);
        }

        public string ComputeROIDFromTransactionUid(string uid)
        {
            return Cached("uid:" + uid, () => Find(o => o.TransactionUid == uid).Roid);
        }

        public string ComputeTransactionUidFromROID(string aROID)
        {
            return Cached("roid:" + aROID, () => Find(o => o.Roid == aROID).TransactionUid);
        }

        public string DicomObjectTypeUidToROIDRestrictedDomain(string objectType, string sopInstance, IHierarchicalDataObject parent)
        {
            return Find(o => o.ObjectType == objectType && o.SopInstance == sopInstance && (parent == null || o.Parent == parent)).Roid;
        }

        public string DicomUidToROIDRestrictedDomain(string sopClass, string sopInstance, IHierarchicalDataObject parent)
        {
            return Find(o => o.SopClass == sopClass && o.SopInstance == sopInstance && (parent == null || o.Parent == parent)).Roid;
        }

        public string VersionReadLock(string inROID)
        {
            StoredObject stored = Find(o => o.Roid == inROID);
            stored.ReadLocks++;
            return stored.Roid + ";" + stored.Version;
        }

        public void VersionReadLocks(string[] inROIDs, out string[] lockedROIDs)
        {
            foreach (string roid in inROIDs)
                Find(o => o.Roid == roid);
            lockedROIDs = inROIDs.Select(VersionReadLock).ToArray();
        }

        public void VersionReadUnlock(string inROID)
        {
            StoredObject stored = Find(o => o.Roid == inROID.Split(';')[0]);
            if (stored.ReadLocks > 0)
                stored.ReadLocks--;
        }

        public void VersionReadUnlocks(string[] inROIDs)
        {
            foreach (string roid in inROIDs)
                Find(o => o.Roid == roid.Split(';')[0]);
            foreach (string roid in inROIDs)
                VersionReadUnlock(roid);
        }

        public IList ConvertROIDToFileName(string[] ROIDs)
        {
            return new ArrayList(ROIDs.Select(r => objects.FirstOrDefault(o => o.Roid == r)).Where(o => o != null).Select(o => o.FileName).ToList());
        }
    }
}
