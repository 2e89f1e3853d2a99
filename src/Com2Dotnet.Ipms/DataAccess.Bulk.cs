/*
 * Declares bulk-data interfaces with Guid attributes. Byte transfers use caller-owned byte[]
 * buffers, with int sizes and counts returned through out. Cluster, format and factory calls hand
 * back new bulk objects as raw IntPtr pointers, each requested by a ref Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk
{
    [Guid("f04bc6d5-5d90-44c3-a473-058f6ff3cfae")]
    public interface IPMSBulkData
    {
        void isFixed(out int isFixed);
        void getSize(out int size);
    }

    [Guid("f848271c-c35d-481d-98c5-b6f39c3d8dd5")]
    public interface IPMSBulkDataAccess
    {
        /// <summary>
        /// The byte[] is not ref, so the callee can write into the caller's buffer but cannot hand
        /// back a different array; lAct returns through out.
        /// </summary>
        void getBulk(int lMax, byte[] b, out int lAct);
    }

    [Guid("be826859-e834-43bf-b369-e112d2129093")]
    public interface IPMSBulkDataStreamAccess
    {
        void skipNext(int lMax, out int lAct, out int atEnd);
        /// <summary>
        /// Stream reads and skips report atEnd as an out int besides lAct.
        /// </summary>
        void readNext(int lMax, byte[] b, out int lAct, out int atEnd);
    }

    [Guid("36ea44e8-acfa-4c9e-9c4f-6177723977d1")]
    public interface IPMSBulkDataRandomAccess
    {
        /// <summary>
        /// Random access adds an offset ahead of the same lMax, buffer and lAct.
        /// </summary>
        void getBulkSegment(int offset, int lMax, byte[] b, out int lAct);
    }

    [Guid("348dd90d-528e-4baf-8bea-5c06274447c0")]
    public interface IPMSBulkDataStreamPut
    {
        void abortStream();
        void fixStream();
        void putBulk(int lSize, byte[] b);
    }

    [Guid("b5ddb961-00a7-43d1-a089-b6ed6ea82f4f")]
    public interface IPMSBulkDataIdent
    {
        void getIdent(out string ident);
    }

    [Guid("32bad0ff-8f94-4013-a17e-b2b2edee359f")]
    public interface IPMSBulkDataFormatNegotiate
    {
        /// <summary>
        /// Format support is asked for per format string and answered as an out int.
        /// giveBulkInFormat and writeBulkInFormat return a bulk object pointer through out.
        /// </summary>
        void isBulkDataFormatSupportedForRead(string formatString, out int bFormatSupportedForRead);
        void isBulkDataFormatSupportedForWrite(string formatString, out int bFormatSupportedForWrite);
        void giveBulkInFormat(string formatString, ref Guid riid, out IntPtr ppIBulkData);
        void writeBulkInFormat(string formatString, ref Guid riid, out IntPtr ppIBulkData);
        void getCurrentBulkFormat(out string formatString);
        void getByteFiller(out byte fillerByte);
    }

    [Guid("6cc7f9f0-f4c0-45b1-b24a-17739fa0c3f3")]
    public interface IPMSBulkDataCluster
    {
        void truncate();
        void extend(int lSize);
        void createBulkData(int size, ref Guid riid, out IntPtr ppIBulkData);
    }

    [Guid("77bb03be-7c6d-484f-a4f7-a1c39a660109")]
    public interface IPMSBulkClusterFactory
    {
        /// <summary>
        /// Cluster factories return the new cluster as a raw pointer through out, for the interface
        /// named by riid. The contextual factory also takes a ROID string and an attribute tag.
        /// </summary>
        void allocBulkCluster(int size, ref Guid riid, out IntPtr ppIBulkDataCluster);
    }

    [Guid("84b71815-cb04-47f3-b110-111bc9d1df9d")]
    public interface IPMSContextualBulkClusterFactory
    {
        void allocContextualBulkCluster(int size, string commonObjectROID, int attributeTag, ref Guid riid, out IntPtr ppIBulkDataCluster);
    }

    [Guid("405f6075-3224-4b6e-a3cf-f5c74ba0a9d0")]
    public interface IPMSBulkDataSharedAccess
    {
        void releaseBulkRef();
        void addBulkRef();
        void getBulkRef(byte[] b, out int lSize);
    }

    [Guid("789e1161-82c4-4662-a883-a5cd54380f40")]
    public interface IPMSBulkDataSharedPut
    {
        void abortShared();
        void fixShared();
        void setActualSize(int lAct);
        void getBulkPutRef(byte[] b, out int lAct);
    }
}
