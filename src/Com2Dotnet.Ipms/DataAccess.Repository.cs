/*
 * Declares the interfaces of a data repository and of the data sources and sinks that move objects
 * in and out. A factory creates a repository, source or sink from an ident string, and each is
 * initialised from a data object and then connected. The connection yields the root object, pulls
 * objects with a sequence number and control value, or pushes them with the same pair. Separate
 * interfaces read, create, store, move, delete, delete-protect and mark objects under
 * construction, mostly keyed by string ROIDs. Changes are reported back through notify interfaces
 * registered per object type.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository
{
    [Guid("acf86d94-71ea-4428-bc52-ebf8d0b72431")]
    public interface IPMSGetVolumeLabel
    {
        void getVolumeLabel(out string bstrVolLabel);
    }

    [Guid("83cc08a7-4e83-45e8-8ef9-4961f91382b4")]
    public interface IPMSVerifyUsability
    {
        /// <summary>
        /// Reports usability, a status code and a status text together in one call.
        /// </summary>
        void verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText);
    }

    [Guid("80af6aa0-bb44-47c9-9c65-32fd2df71654")]
    public interface IPMSManageCache
    {
        void clearCache();
    }

    [Guid("a95a8fd1-6876-41dd-8a40-348ee68ca4bb")]
    public interface IPMSSaveCache
    {
        void saveCache();
    }

    [Guid("b4dc1511-ab93-469f-935b-2c5abfc1d78b")]
    public interface IPMSDataTransactionUIDToROID
    {
        /// <summary>
        /// Converts both ways between a transaction UID and a ROID, each as a string.
        /// </summary>
        void computeROIDFromTransactionUid(string transUID, out string roid);
        void computeTransactionUidFromROID(string roid, out string transUID);
    }

    [Guid("ab52a915-7510-4700-9e8c-0fc7111d720b")]
    public interface IPMSDataDICOMUIDToROID
    {
        /// <summary>
        /// Both take a hierarchical data object pointer with its riid, in addition to the type or
        /// class UID and the instance UID.
        /// </summary>
        void dicomObjectTypeUidToROIDRestrictedDomain(string objectType, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid);
        void dicomUidToROIDRestrictedDomain(string classUid, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid);
    }

    [Guid("d30874d8-73d8-4704-99b2-e0ba1711454e")]
    public interface IPMSDataVersionReadLock
    {
        void versionReadUnLocks(int n, string[] x);
        /// <summary>
        /// Only this member returns an int as well as filling an out value; the others return
        /// nothing.
        /// </summary>
        int versionReadLocks(int n, string[] x, string[] y, out int a);
        void versionReadUnLock(string l);
        void versionReadLock(string k, out string l);
    }

    [Guid("ce69d753-c87c-41f5-99ba-b2273976eb7c")]
    public interface IPMSDataRepository
    {
        /// <summary>
        /// The connection pointer is passed by ref, so the caller's initial value goes in, unlike
        /// the out pointers of the source and sink connections.
        /// </summary>
        void connectToRepository(ref Guid riid, ref IntPtr ppIDataRepositoryConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("6e19be48-9224-4f2c-aabe-b9781105e5c3")]
    public interface IPMSDataRepositoryConnection
    {
        void closeRepositoryConnection();
        /// <summary>
        /// Gives the root hierarchical data object of this connection.
        /// </summary>
        void getRoot(ref Guid riid, out IntPtr ppIHierarchicalDataObject);
    }

    [Guid("c6df717b-26ea-42c1-a81d-c0f1ac091135")]
    public interface IPMSDataAccess
    {
        /// <summary>
        /// Objects are addressed by string key here: the batch form returns an ordered collection
        /// and the single form returns one persistent data object.
        /// </summary>
        void accessObjects(int n, string[] x, ref Guid riid, out IntPtr ppIOrderedCollection);
        void accessObject(string k, ref Guid riid, out IntPtr ppIPersistentDataObject);
    }

    [Guid("0e012950-86ce-4a7a-9bb1-60e51310092e")]
    public interface IPMSDataAnnotateConstruction
    {
        /// <summary>
        /// Marking, unmarking and checking use the same string key, and the check answers through
        /// an int out value.
        /// </summary>
        void isUnderConstruction(string k, out int pbResult);
        void deannotateUnderConstruction(string k);
        void annotateUnderConstruction(string k);
    }

    [Guid("ee286ec8-3ea9-4b3a-9057-8fec50d09b97")]
    public interface IPMSDataCreate
    {
        /// <summary>
        /// Each create call uses riid1 for the new data (a collection or one data object) and riid2
        /// for a persistent data object passed with it. The bulk variants add a bulk data cluster
        /// under riid3, which moves the result riid to riid4. All four return an int besides the
        /// out pointer.
        /// </summary>
        int createObjectsWithBulk(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIOrderedCollection);
        int createObjectWithBulk(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIPersistentDataObject);
        int createObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int createObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("dc61c15f-83bb-4ed3-9756-f9cb9e20d3a6")]
    public interface IPMSDataDelete
    {
        /// <summary>
        /// Batch delete returns an int and a collection out, while single delete returns nothing.
        /// </summary>
        int deleteObjects(ref Guid riid1, IntPtr pIOrderedCollectionIn, ref Guid riid2, out IntPtr ppIOrderedCollectionOut);
        void deleteObject(ref Guid riid, IntPtr pIPersistentDataObject);
    }

    [Guid("6733f621-3f70-40a4-9c60-65e18bcf1082")]
    public interface IPMSDataDeleteProtect
    {
        void deleteProtectObject(string roid);
        void deleteProtectObjectExclusive(string roid);
        /// <summary>
        /// Each operation comes in single or batch form and in plain or exclusive form, giving
        /// eight calls; the batch forms pass the element count beside the ROID array.
        /// </summary>
        void deleteProtectObjects(int nrElements, string[] roidArray);
        void deleteProtectObjectsExclusive(int nrElements, string[] roidArray);
        void deleteUnprotectObject(string roid);
        void deleteUnprotectObjectExclusive(string roid);
        void deleteUnprotectObjects(int nrElements, string[] roidArray);
        void deleteUnprotectObjectsExclusive(int nrElements, string[] roidArray);
        void isDeleteProtected(string roid, out int pResult);
    }

    [Guid("0ef12808-967a-4493-bf37-39f849cdb30c")]
    public interface IPMSDataStore
    {
        /// <summary>
        /// Storing mirrors createObject and createObjects without the bulk variants, with the same
        /// three-riid layout and int return.
        /// </summary>
        int storeObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int storeObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("9064569e-3727-46c2-b470-98f949404ee5")]
    public interface IPMSDataLoadSave
    {
        void saveObjects(ref Guid iid, IntPtr pIOrderedCollection);
        /// <summary>
        /// All three take only an ordered collection and its riid, and return nothing.
        /// </summary>
        void forceLoadObjects(ref Guid iid, IntPtr pIOrderedCollection);
        void loadObjects(ref Guid iid, IntPtr pIOrderedCollection);
    }

    [Guid("bf53c798-bc19-4214-a777-3ed7421021dd")]
    public interface IPMSDataHierarchyMove
    {
        /// <summary>
        /// Takes a persistent parent and an ordered collection, and returns an ordered collection
        /// out and an int.
        /// </summary>
        int moveObjects(ref Guid riid1, IntPtr pIPersistentParentObject, ref Guid riid2, IntPtr pIOrderedCollectionIn, ref Guid riid3, out IntPtr pIOrderedCollectionOut);
    }

    [Guid("1562f721-b0ed-4bb2-a6a8-88ea0d2f5063")]
    public interface IPMSDataCreateAnnotateConstruction
    {
        /// <summary>
        /// Same signatures and int returns as the matching IPMSDataCreate members; only the names
        /// differ.
        /// </summary>
        int createObjectsWithBulkAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIOrderedCollection);
        int createObjectWithBulkAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIPersistentDataObject);
        int createObjectsAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int createObjectAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("9ba7dcf0-fb2b-4de9-9d87-df4e86546ceb")]
    public interface IPMSDataStoreAnnotateConstruction
    {
        /// <summary>
        /// Signatures match the IPMSDataStore members one for one.
        /// </summary>
        int storeObjectsAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int storeObjectAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("86990f8c-e1a9-46e0-9ebe-539fd01a9d95")]
    public interface IPMSDataChildrenNotify
    {
        /// <summary>
        /// Children are passed as an IntPtr array with a separate count, together with the parent
        /// pointer, and no riid names their interface.
        /// </summary>
        void onDataChildrenCreated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
        void onDataChildrenUpdated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
        void onDataChildrenDeleted(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
    }

    // repository
    [Guid("dd52a115-33c0-4500-b20c-75779d6a0ef5")]
    public interface IPMSDataRepositoryFactory
    {
        /// <summary>
        /// Creates the repository from an ident string; the source and sink factories below follow
        /// the same shape.
        /// </summary>
        void createDataRepository(string ident, ref Guid riid, out IntPtr ppIDataRepository);
    }

    [Guid("55e98ea9-eff8-49d6-9f1c-bbb730a33e4e")]
    public interface IPMSDataRepositoryAdmin
    {
        /// <summary>
        /// Free space comes back as float percentages and capacity as long sizes, for bulk and
        /// admin storage separately.
        /// </summary>
        void getBulkFree(out float pPercentage);
        void getAdminFree(out float pPercentage);
        void getBulkCapacity(out long pSize);
        void getAdminCapacity(out long pSize);
    }

    /// <summary>Sink of a repository's data events: the ROIDs of the data created, updated or deleted.</summary>
    [Guid("3a51e226-9d68-4561-83ab-d97d1e03ca23")]
    public interface IPMSDataRepositoryNotify
    {
        /// <summary>
        /// Each event passes a count beside the ROID array.
        /// </summary>
        void onDataCreated(int n, string[] pROIDs);
        void onDataUpdated(int n, string[] pROIDs);
        void onDataDeleted(int n, string[] pROIDs);
    }

    [Guid("5328226d-db07-4c50-a0cb-2feab69f9370")]
    public interface IPMSDataRepositoryObjectTypeEvents
    {
        /// <summary>
        /// Handlers are added and removed per object type string, and each call passes the handler
        /// as an IntPtr named by riid.
        /// </summary>
        void removeDataObjectTypeDeletedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
        void addDataObjectTypeDeletedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
        void removeDataObjectTypeUpdatedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
        void addDataObjectTypeUpdatedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
        void removeDataObjectTypeCreatedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
        void addDataObjectTypeCreatedEventHandler(ref Guid riid, IntPtr pIUnk, string objectType);
    }

    [Guid("43fff8a1-0031-4c10-9f93-27f8dd8aa3eb")]
    public interface IPMSDataRepositoryObjectTypeNotify
    {
        /// <summary>
        /// Same events as IPMSDataRepositoryNotify, with an object type string added in front.
        /// </summary>
        void onDataDeleted(string objectType, int n, string[] pROIDs);
        void onDataUpdated(string objectType, int n, string[] pROIDs);
        void onDataCreated(string objectType, int n, string[] pROIDs);
    }

    [Guid("e5163cf6-97b3-4497-87fc-f1a26264e4f8")]
    public interface IPMSDataSelection
    {
        void setSelection(ref Guid riid, IntPtr pIDataQuery);
    }

    [Guid("a70c3b8d-deaf-4276-9367-41138cc5197a")]
    public interface IPMSDataSourceFactory
    {
        void createDataSource(string ident, ref Guid riid, out IntPtr ppIDataSource);
    }

    [Guid("5cafd7d0-e3a4-4a19-935d-5d52fd2e986d")]
    public interface IPMSDataSource
    {
        void connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("67a16b4e-0bce-4fd8-829f-36b544e16cfd")]
    public interface IPMSDataSourceConnection
    {
        void closeSourceConnection();
        /// <summary>
        /// Each pull returns a sequence number and a control value as int out parameters besides
        /// the data; the sink's push calls take the same pair as inputs.
        /// </summary>
        void pullObjects(ref Guid riid, out IntPtr ppIOrderedCollection, out int pSequenceNumber, out int pControl);
        void pullObject(ref Guid riid, out IntPtr ppIDataObject, out int pSequenceNumber, out int pControl);
    }

    [Guid("bf87360e-a7ce-47e2-89bc-0995c6f65648")]
    public interface IPMSDataSinkFactory
    {
        void createDataSink(string ident, ref Guid riid, out IntPtr ppIDataSink);
    }

    [Guid("18fad6a8-6512-4613-b105-b076cbfaecb7")]
    public interface IPMSDataSink
    {
        void connectToSink(ref Guid riid, out IntPtr ppIDataSinkConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("fd92dfb4-0b05-4d5c-b7d5-d9521cfb2563")]
    public interface IPMSDataSinkConnection
    {
        void closeSinkConnection();
        /// <summary>
        /// The bulk variants add a bulk data cluster pointer and its riid after the sequence number
        /// and control value.
        /// </summary>
        void pushObjectsWithBulk(ref Guid riid1, IntPtr pIOrderedCollection, int sequenceNumber, int control, ref Guid riid2, IntPtr pIBulkDataCluster);
        void pushObjects(ref Guid riid, IntPtr pIOrderedCollection, int sequenceNumber, int control);
        void pushObjectWithBulk(ref Guid riid1, IntPtr pIDataObject, int sequenceNumber, int control, ref Guid riid2, IntPtr pIBulkDataCluster);
        void pushObject(ref Guid riid, IntPtr pIDataObject, int sequenceNumber, int control);
    }
}
