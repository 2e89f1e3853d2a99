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
}
