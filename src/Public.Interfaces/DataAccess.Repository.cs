/*
 * Declares what a data repository can offer, each capability as its own small interface: access by
 * ROID string, create, store, delete, move, load and save, delete protection, version read locks
 * and under-construction marks. IDataRepositoryFactory makes an IDataRepository, whose
 * ConnectToRepository returns a connection exposing a Root object. Changes are reported through
 * events, either for all data or per object type name with explicit add and remove methods.
 * IDataSource and IDataSink mirror the repository for pulling and pushing objects, each tagged
 * with a parent sequence number and a transfer control value.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository
{
    public interface IGetVolumeLabel
    {
        string VolumeLabel { get; }
    }

    public interface IVerifyUsability
    {
        /// <summary>
        /// Returns a bool and also gives a numeric status code and text through out parameters,
        /// which an implementation must assign on every return path, success or not.
        /// </summary>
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
        /// <summary>
        /// Both methods resolve a SOP instance to a ROID within the domain under the given parent
        /// object; the first takes an object type name where the second takes a SOP class.
        /// </summary>
        string DicomObjectTypeUidToROIDRestrictedDomain(string objectType, string sopInstance, IHierarchicalDataObject parent);
        string DicomUidToROIDRestrictedDomain(string sopClass, string sopInstance, IHierarchicalDataObject parent);
    }

    public interface IDataVersionReadLock
    {
        void VersionReadUnlocks(string[] inROIDs);
        /// <summary>
        /// The array form reports through lockedROIDs, an array separate from inROIDs, while the
        /// single form returns a string; each has an unlock counterpart taking the same shape of
        /// input.
        /// </summary>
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
        /// <summary>
        /// The connection does not extend IDisposable, so a using block will not close it; callers
        /// call CloseRepositoryConnection themselves.
        /// </summary>
        void CloseRepositoryConnection();
        IHierarchicalDataObject Root { get; }
    }

    public interface IDataAccess
    {
        /// <summary>
        /// AccessObjects takes ROIDs in a non-generic list and returns a non-generic list;
        /// AccessObject is the single-ROID form and returns an IPersistentDataObject.
        /// </summary>
        IList AccessObjects(IList roidCltn);
        IPersistentDataObject AccessObject(string roid);
    }

    public interface IDataAnnotateConstruction
    {
        bool IsUnderConstruction(string dataRoid);
        void DeannotateUnderConstruction(string dataRoid);
        void AnnotateUnderConstruction(string dataRoid);
    }

    public interface IDataCreate
    {
        /// <summary>
        /// Each create has a list form and a single form, with and without an IBulkDataCluster;
        /// results come back only through out parameters, since every method here returns void.
        /// </summary>
        void CreateObjectsWithBulk(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IList createdObjectCltn);
        void CreateObjectWithBulk(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IPersistentDataObject createdObject);
        void CreateObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjectCltn);
        void CreateObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject);
    }

    public interface IDataDelete
    {
        /// <summary>
        /// DeleteObjects reports what it deleted through a separate out list, not by changing the
        /// input list.
        /// </summary>
        void DeleteObjects(IList dataObjectCltn, out IList deletedObjectCltn);
        void DeleteObject(IPersistentDataObject dataObject);
    }

    public interface IDataDeleteProtect
    {
        /// <summary>
        /// Protect and unprotect each have plain and Exclusive variants in single and array forms;
        /// IsDeleteProtected is the only query.
        /// </summary>
        void DeleteProtectObject(string inROID);
        void DeleteProtectObjectExclusive(string inROID);
        void DeleteProtectObjects(string[] inROIDs);
        void DeleteProtectObjectsExclusive(string[] inROIDs);
        void DeleteUnprotectObject(string inROID);
        void DeleteUnprotectObjectExclusive(string inROID);
        void DeleteUnprotectObjects(string[] inROIDs);
        void DeleteUnprotectObjectsExclusive(string[] inROIDs);
        bool IsDeleteProtected(string inROID);
    }

    public interface IDataStore
    {
        void StoreObjects(IList dataObjectCltn, IPersistentDataObject parent, out IList storedObjectCltn);
        void StoreObject(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject storedObject);
    }

    public interface IDataLoadSave
    {
        void SaveObjects(IList dataObjectCltn);
        void ForceLoadObjects(IList dataObjectCltn);
        void LoadObjects(IList dataObjectCltn);
    }

    public interface IDataHierarchyMove
    {
        void MoveObjects(IPersistentDataObject parentObject, IList dataObjectCltn, out IList deletedObjectCltn);
    }

    public interface IDataCreateAnnotateConstruction
    {
        void CreateObjectsWithBulkAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IList createdObjectCltn);
        void CreateObjectWithBulkAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, IBulkDataCluster bulkDataCluster, out IPersistentDataObject createdObject);
        /// <summary>
        /// This is the only method across both create interfaces that returns an IList and also
        /// sets one through out.
        /// </summary>
        IList CreateObjectsAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, out IList createdObjects);
        void CreateObjectAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject createdObject);
    }

    public interface IDataStoreAnnotateConstruction
    {
        void StoreObjectsAnnotateUnderConstruction(IList dataObjectCltn, IPersistentDataObject parent, out IList storedObjectCltn);
        void StoreObjectAnnotateUnderConstruction(IDataObject dataObject, IPersistentDataObject parent, out IPersistentDataObject storedObject);
    }

    /// <summary>Children of a data object were created, updated or deleted.</summary>
    public delegate void DataChildrenEventHandler(IDataObject parent, IDataObject[] children);

    public interface IDataChildrenEvents
    {
        event DataChildrenEventHandler DataChildrenCreated;
        event DataChildrenEventHandler DataChildrenUpdated;
        event DataChildrenEventHandler DataChildrenDeleted;
    }

    // repository
    public interface IDataRepositoryFactory
    {
        IDataRepository CreateDataRepository(string repositoryId);
    }

    public interface IDataRepositoryAdmin
    {
        /// <summary>
        /// Capacities are long and the free amounts are float, so a caller comparing them converts
        /// types first.
        /// </summary>
        long AdminCapacity { get; }
        long BulkCapacity { get; }
        float AdminFree { get; }
        float BulkFree { get; }
    }

    /// <summary>A repository's data event: the ROIDs of the data created, updated or deleted.</summary>
    public delegate void DataRepositoryEventHandler(string[] roidCltn);

    public interface IDataRepositoryEvents
    {
        /// <summary>
        /// These events carry only ROID strings, so a handler that needs the objects must resolve
        /// them, for example through IDataAccess.AccessObjects.
        /// </summary>
        event DataRepositoryEventHandler DataCreated;
        event DataRepositoryEventHandler DataUpdated;
        event DataRepositoryEventHandler DataDeleted;
    }

    /// <summary>A data event of one object type: the type and the ROIDs of its data created, updated or deleted.</summary>
    public delegate void DataRepositoryObjectTypeEventHandler(string objectType, string[] roidCltn);

    public interface IDataRepositoryObjectTypeEvents
    {
        /// <summary>
        /// Handlers are registered per object type name through methods instead of C# events, and
        /// each Remove takes both the type name and the delegate.
        /// </summary>
        void RemoveDataObjectTypeDeletedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
        void AddDataObjectTypeDeletedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
        void RemoveDataObjectTypeUpdatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
        void AddDataObjectTypeUpdatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
        void RemoveDataObjectTypeCreatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
        void AddDataObjectTypeCreatedEventHandler(string objectType, DataRepositoryObjectTypeEventHandler eventHandler);
    }

    public interface IDataRepositoryObjectTypeNotify
    {
        /// <summary>
        /// Each method has the same argument list as DataRepositoryObjectTypeEventHandler: a type
        /// name and an array of ROIDs.
        /// </summary>
        void DataDeletedOfObjectTypeEvent(string objectType, string[] roidCltn);
        void DataUpdatedOfObjectTypeEvent(string objectType, string[] roidCltn);
        void DataCreatedOfObjectTypeEvent(string objectType, string[] roidCltn);
    }

    public interface IDataSourceFactory
    {
        IDataSource CreateDataSource(string repositoryId);
    }

    public interface IDataSource
    {
        IDataSourceConnection ConnectToSource();
        void Init(IDataObject initData);
    }

    public interface IDataSourceConnection
    {
        void CloseSourceConnection();
        /// <summary>
        /// Both pull forms give back a parent sequence number and a transfer control value through
        /// out parameters, the same two ints the sink's push methods take as inputs.
        /// </summary>
        IList PullObjects(out int parentSequenceNumber, out int transferControl);
        IDataObject PullObject(out int parentSequenceNumber, out int transferControl);
    }

    public interface IDataSinkFactory
    {
        IDataSink CreateDataSink(string repositoryId);
    }

    public interface IDataSink
    {
        IDataSinkConnection ConnectToSink();
        void Init(IDataObject initData);
    }

    public interface IDataSinkConnection
    {
        void CloseSinkConnection();
        void PushObjectsWithBulk(IList dataObjects, int parentSequenceNumber, int transferControl, IBulkDataCluster dataCluster);
        void PushObjects(IList dataObjects, int parentSequenceNumber, int transferControl);
        void PushObjectWithBulk(IDataObject dataObject, int parentSequenceNumber, int transferControl, IBulkDataCluster dataCluster);
        void PushObject(IDataObject dataObject, int parentSequenceNumber, int transferControl);
    }
}
