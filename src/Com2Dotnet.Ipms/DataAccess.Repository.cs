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
        void computeROIDFromTransactionUid(string transUID, out string roid);
        void computeTransactionUidFromROID(string roid, out string transUID);
    }

    [Guid("ab52a915-7510-4700-9e8c-0fc7111d720b")]
    public interface IPMSDataDICOMUIDToROID
    {
        void dicomObjectTypeUidToROIDRestrictedDomain(string objectType, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid);
        void dicomUidToROIDRestrictedDomain(string classUid, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid);
    }

    [Guid("d30874d8-73d8-4704-99b2-e0ba1711454e")]
    public interface IPMSDataVersionReadLock
    {
        void versionReadUnLocks(int n, string[] x);
        int versionReadLocks(int n, string[] x, string[] y, out int a);
        void versionReadUnLock(string l);
        void versionReadLock(string k, out string l);
    }

    [Guid("ce69d753-c87c-41f5-99ba-b2273976eb7c")]
    public interface IPMSDataRepository
    {
        void connectToRepository(ref Guid riid, ref IntPtr ppIDataRepositoryConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    [Guid("6e19be48-9224-4f2c-aabe-b9781105e5c3")]
    public interface IPMSDataRepositoryConnection
    {
        void closeRepositoryConnection();
        void getRoot(ref Guid riid, out IntPtr ppIHierarchicalDataObject);
    }

    [Guid("c6df717b-26ea-42c1-a81d-c0f1ac091135")]
    public interface IPMSDataAccess
    {
        void accessObjects(int n, string[] x, ref Guid riid, out IntPtr ppIOrderedCollection);
        void accessObject(string k, ref Guid riid, out IntPtr ppIPersistentDataObject);
    }

    [Guid("0e012950-86ce-4a7a-9bb1-60e51310092e")]
    public interface IPMSDataAnnotateConstruction
    {
        void isUnderConstruction(string k, out int pbResult);
        void deannotateUnderConstruction(string k);
        void annotateUnderConstruction(string k);
    }

    [Guid("ee286ec8-3ea9-4b3a-9057-8fec50d09b97")]
    public interface IPMSDataCreate
    {
        int createObjectsWithBulk(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIOrderedCollection);
        int createObjectWithBulk(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIPersistentDataObject);
        int createObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int createObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("dc61c15f-83bb-4ed3-9756-f9cb9e20d3a6")]
    public interface IPMSDataDelete
    {
        int deleteObjects(ref Guid riid1, IntPtr pIOrderedCollectionIn, ref Guid riid2, out IntPtr ppIOrderedCollectionOut);
        void deleteObject(ref Guid riid, IntPtr pIPersistentDataObject);
    }

    [Guid("6733f621-3f70-40a4-9c60-65e18bcf1082")]
    public interface IPMSDataDeleteProtect
    {
        void deleteProtectObject(string roid);
        void deleteProtectObjectExclusive(string roid);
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
        int storeObjects(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int storeObject(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("9064569e-3727-46c2-b470-98f949404ee5")]
    public interface IPMSDataLoadSave
    {
        void saveObjects(ref Guid iid, IntPtr pIOrderedCollection);
        void forceLoadObjects(ref Guid iid, IntPtr pIOrderedCollection);
        void loadObjects(ref Guid iid, IntPtr pIOrderedCollection);
    }

    [Guid("bf53c798-bc19-4214-a777-3ed7421021dd")]
    public interface IPMSDataHierarchyMove
    {
        int moveObjects(ref Guid riid1, IntPtr pIPersistentParentObject, ref Guid riid2, IntPtr pIOrderedCollectionIn, ref Guid riid3, out IntPtr pIOrderedCollectionOut);
    }

    [Guid("1562f721-b0ed-4bb2-a6a8-88ea0d2f5063")]
    public interface IPMSDataCreateAnnotateConstruction
    {
        int createObjectsWithBulkAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIOrderedCollection);
        int createObjectWithBulkAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, IntPtr pIBulkDataCluster, ref Guid riid4, out IntPtr ppIPersistentDataObject);
        int createObjectsAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int createObjectAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("9ba7dcf0-fb2b-4de9-9d87-df4e86546ceb")]
    public interface IPMSDataStoreAnnotateConstruction
    {
        int storeObjectsAnnotateUnderConstruction(ref Guid riid1, IntPtr pIOrderedCollection, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIOrderedCollection);
        int storeObjectAnnotateUnderConstruction(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPersistentDataObject, ref Guid riid3, out IntPtr ppIPersistentDataObject);
    }

    [Guid("86990f8c-e1a9-46e0-9ebe-539fd01a9d95")]
    public interface IPMSDataChildrenNotify
    {
        void onDataChildrenCreated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
        void onDataChildrenUpdated(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
        void onDataChildrenDeleted(IntPtr pIParent, int nrOfChildren, IntPtr[] ppIChildren);
    }
}
