/*
 * Declares the bulk-data contracts. Five of the interfaces extend IBulkData, and so
 * IDataAttributeValue, which lets bulk data stand as an attribute value, as in
 * IDataObjectWriteAccess.SetBulkData. Clusters create IBulkData of a long size, and the factories
 * allocate clusters. Whole-array, streamed, random-access and streamed-put access are separate
 * interfaces, reached by casting.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk
{
    public interface IBulkData : IDataAttributeValue
    {
        long Size { get; }
        bool IsFixed { get; }
    }

    public interface IBulkDataAccess : IBulkData
    {
        /// <summary>
        /// bulk is passed by ref, so the callee may assign a new array. Read the result through the
        /// variable after the call, not through an older copy of the reference.
        /// </summary>
        long GetBulk(long max, ref byte[] bulk);
    }

    public interface IBulkDataStreamAccess : IBulkData
    {
        long SkipNext(long numToSkip, out bool atEnd);
        /// <summary>
        /// atEnd is an out parameter, so it is assigned on every normal return, and buffer is
        /// passed by ref like GetBulk's array. offsetInBuffer is a long, although arrays are
        /// indexed by int.
        /// </summary>
        long ReadNext(long numToReadMinimum, long numToReadMaximum, ref byte[] buffer, long offsetInBuffer, out bool atEnd);
        long NrOfBytesRead { get; }
    }

    public interface IBulkDataRandomAccess : IBulkData
    {
        long GetBulkSegment(long offset, long length, ref byte[] bulk, long offsetInBulk);
    }

    public interface IBulkDataStreamPut : IBulkData
    {
        void AbortStream();
        void FixStream();
        void PutBulk(long size, byte[] buffer);
        long NrOfBytesPut { get; }
    }

    public interface IBulkDataIdent : IBulkData
    {
        string Ident { get; }
    }

    public interface IBulkDataFormatNegotiate
    {
        int IsBulkDataFormatSupportedForRead(string formatString);
        int IsBulkDataFormatSupportedForWrite(string formatString);
        IBulkData GiveBulkInFormat(string formatString);
        IBulkData WriteBulkInFormat(string formatString);
        string CurrentBulkFormat { get; }
        byte ByteFiller { get; }
    }

    public interface IBulkDataCluster
    {
        void Truncate();
        void Extend(long size);
        IBulkData CreateBulkData(long size);
    }

    public interface IBulkClusterFactory
    {
        IBulkDataCluster AllocBulkCluster(long size);
    }

    public interface IContextualBulkClusterFactory
    {
        IBulkDataCluster AllocContextualBulkCluster(long size, string commonObjectROID, uint attributeTag);
    }

    public interface IBulkDataSystemSharedAccessUnsafe
    {
        void AddSystemSharedUnsafeBulkRef();
        void ReleaseSystemSharedUnsafeBulkRef();
    }

    public interface IBulkDataSystemSharedPutUnsafe
    {
        void AbortSystemSharedUnsafe();
        void FixSystemSharedUnsafe();
        long ActualSizeSystemSharedUnsafe { set; }
    }
}
