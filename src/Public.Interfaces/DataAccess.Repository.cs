using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository
{
    public interface IGetVolumeLabel
    {
        string VolumeLabel { get; }
    }

    public interface IVerifyUsability
    {
        bool VerifyUsability(out uint statusCode, out string statusText);
    }

    public interface IManageCache
    {
        void ClearCache();
    }

    public interface ISaveCache
    {
        void SaveCache();
    }

    public interface IDataTransactionUIDToROID
    {
        string ComputeROIDFromTransactionUid(string uid);
        string ComputeTransactionUidFromROID(string aROID);
    }

    public interface IDataDICOMUIDToROID
    {
        string DicomObjectTypeUidToROIDRestrictedDomain(string objectType, string sopInstance, IHierarchicalDataObject parent);
        string DicomUidToROIDRestrictedDomain(string sopClass, string sopInstance, IHierarchicalDataObject parent);
    }

    public interface IDataVersionReadLock
    {
        void VersionReadUnlocks(string[] inROIDs);
        void VersionReadLocks(string[] inROIDs, out string[] lockedROIDs);
        void VersionReadUnlock(string inROID);
        string VersionReadLock(string inROID);
    }

    public interface IDataRepository
    {
        IDataRepositoryConnection ConnectToRepository();
        void Init(IDataObject initializationData);
    }

    public interface IDataRepositoryConnection
    {
        void CloseRepositoryConnection();
        IHierarchicalDataObject Root { get; }
    }

    public interface IDataAccess
    {
        IList AccessObjects(IList roidCltn);
        IPersistentDataObject AccessObject(string roid);
    }

    public interface IDataAnnotateConstruction
    {
        bool IsUnderConstruction(string dataRoid);
        void DeannotateUnderConstruction(string dataRoid);
        void AnnotateUnderConstruction(string dataRoid);
    }
}
