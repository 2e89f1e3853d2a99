// Stand-in for the platform's bulk data store: byte blocks (bulk data) with a format and an identity, read whole,
// as a stream or at random offsets, written as a stream, copied and compared as attribute values; clusters that
// hand out blocks from a reserved size; the cluster factories and the format negotiation that picks the block to
// read or write. All in memory.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Stubs
{
    public class BulkStore : IBulkDataFormatNegotiate, IBulkClusterFactory, IContextualBulkClusterFactory
    {
        private readonly string[] readFormats, writeFormats;
        private readonly Dictionary<string, BulkData> stored = new Dictionary<string, BulkData>();

        public BulkStore(byte byteFiller, string[] readFormats, string[] writeFormats)
        {
            ByteFiller = byteFiller;
            this.readFormats = readFormats;
            this.writeFormats = writeFormats;
            CurrentBulkFormat = readFormats[0];
        }

        public byte ByteFiller { get; }
        public string CurrentBulkFormat { get; private set; }

        /// <summary>Stores a fixed block, readable in its format.</summary>
        public BulkData Store(string format, string ident, params byte[] content)
        {
            BulkData bulk = new BulkData(format, ident, null, this);
            bulk.PutBulk(content.Length, content);
            bulk.FixStream();
            return bulk;
        }

        public BulkData Stored(string format)
        {
            BulkData bulk;
            if (!stored.TryGetValue(format, out bulk))
                throw new NotPresentException("No bulk data in format " + format);
            return bulk;
        }

        internal void Fixed(BulkData bulk)
        {
            if (bulk.Format != null)
                stored[bulk.Format] = bulk;
        }

        public int IsBulkDataFormatSupportedForRead(string formatString)
        {
            return Array.IndexOf(readFormats, formatString);
        }

        public int IsBulkDataFormatSupportedForWrite(string formatString)
        {
            return Array.IndexOf(writeFormats, formatString);
        }

        /// <summary>A new reader over the block stored in that format.</summary>
        public IBulkData GiveBulkInFormat(string formatString)
        {
            if (IsBulkDataFormatSupportedForRead(formatString) < 0)
                throw new NotPresentException("Format not readable: " + formatString);
            BulkData source = Stored(formatString);
            CurrentBulkFormat = formatString;
            return Store(formatString, source.Ident, source.Content);
        }

        public IBulkData WriteBulkInFormat(string formatString)
        {
            if (IsBulkDataFormatSupportedForWrite(formatString) < 0)
                throw new NotPresentException("Format not writable: " + formatString);
            CurrentBulkFormat = formatString;
            return new BulkData(formatString, "", null, this);
        }

        public IBulkDataCluster AllocBulkCluster(long size)
        {
            return new BulkDataCluster(size, "");
        }

        public IBulkDataCluster AllocContextualBulkCluster(long size, string commonObjectROID, uint attributeTag)
        {
            return new BulkDataCluster(size, commonObjectROID + ":" + attributeTag.ToString("X8"));
        }
    }

    public class BulkDataCluster : IBulkDataCluster
    {
        private readonly string ident;

        public BulkDataCluster(long size, string ident)
        {
            Capacity = size;
            this.ident = ident;
        }

        public long Capacity { get; private set; }
        public long Used { get; private set; }

        public void Truncate()
        {
            Capacity = Used;
        }

        public void Extend(long size)
        {
            Capacity += size;
        }

        public IBulkData CreateBulkData(long size)
        {
            if (Used + size > Capacity)
                throw new FailException("Cluster full: " + (Capacity - Used) + " bytes left");
            Used += size;
            return new BulkData(null, ident, size, null);
        }
    }

    /// <summary>A block of bytes: fixed ones are read, the others written (up to their capacity where they have one).</summary>
    public class BulkData : IBulkDataAccess, IBulkDataStreamAccess, IBulkDataRandomAccess, IBulkDataStreamPut, IBulkDataIdent,
        IBulkDataSystemSharedAccessUnsafe, IBulkDataSystemSharedPutUnsafe
    {
        private readonly List<byte> content = new List<byte>();
        private readonly long? capacity;
        private readonly BulkStore store;
        private int position;

        public BulkData(string format, string ident, long? capacity, BulkStore store)
        {
            Format = format;
            Ident = ident;
            this.capacity = capacity;
            this.store = store;
        }

        public string Format { get; }
        public string Ident { get; }
        public bool IsFixed { get; private set; }
        public int SharedRefs { get; private set; }
        public byte[] Content { get { return content.ToArray(); } }
        public long Size { get { return capacity ?? content.Count; } }
        public long NrOfBytesRead { get { return position; } }
        public long NrOfBytesPut { get { return content.Count; } }
        public int NrOfElements { get { return (int)Size; } }

        private int Readable(long from, long max, int room)
        {
            if (!IsFixed)
                throw new NotPresentException("Bulk data not fixed yet");
            return (int)Math.Max(0, Math.Min(Math.Min(max, room), content.Count - from));
        }

        public long GetBulk(long max, ref byte[] bulk)
        {
            return GetBulkSegment(0, max, ref bulk, 0);
        }

        public long GetBulkSegment(long offset, long length, ref byte[] bulk, long offsetInBulk)
        {
            int n = Readable(offset, length, bulk.Length - (int)offsetInBulk);
            if (n > 0)
                content.CopyTo((int)offset, bulk, (int)offsetInBulk, n);
            return n;
        }

        public long ReadNext(long numToReadMinimum, long numToReadMaximum, ref byte[] buffer, long offsetInBuffer, out bool atEnd)
        {
            int n = (int)GetBulkSegment(position, numToReadMaximum, ref buffer, offsetInBuffer);
            position += n;
            atEnd = position == content.Count;
            return n;
        }

        public long SkipNext(long numToSkip, out bool atEnd)
        {
            int n = Readable(position, numToSkip, int.MaxValue);
            position += n;
            atEnd = position == content.Count;
            return n;
        }

        public void PutBulk(long size, byte[] buffer)
        {
            if (IsFixed || content.Count + size > (capacity ?? long.MaxValue))
                throw new FailException("Cannot put " + size + " bytes");
            for (int i = 0; i < size; i++)
                content.Add(buffer[i]);
        }

        public void FixStream()
        {
            IsFixed = true;
            if (store != null)
                store.Fixed(this);
        }

        public void AbortStream()
        {
            content.Clear();
        }

        public void AddSystemSharedUnsafeBulkRef()
        {
            SharedRefs++;
        }

        public void ReleaseSystemSharedUnsafeBulkRef()
        {
            SharedRefs--;
        }

        /// <summary>Shared put: the writer filled the shared block in place and tells how much of it counts.</summary>
        public long ActualSizeSystemSharedUnsafe
        {
            set
            {
                while (content.Count < value)
                    content.Add(0);
                content.RemoveRange((int)value, content.Count - (int)value);
            }
        }

        public void FixSystemSharedUnsafe()
        {
            FixStream();
        }

        public void AbortSystemSharedUnsafe()
        {
            AbortStream();
        }

        /// <summary>As an attribute value: the bytes of another bulk data, fixed.</summary>
        public void InitFrom(IDataAttributeValue val)
        {
            byte[] bytes = BytesOf(val);
            content.Clear();
            content.AddRange(bytes);
            IsFixed = true;
        }

        /// <summary>As an attribute value: compared byte by byte, then by size.</summary>
        public CompareResult Compare(IDataAttributeValue compareValue)
        {
            byte[] mine = Content, other = BytesOf(compareValue);
            for (int i = 0; i < Math.Min(mine.Length, other.Length); i++)
                if (mine[i] != other[i])
                    return mine[i] < other[i] ? CompareResult.Less : CompareResult.Greater;
            return (CompareResult)mine.Length.CompareTo(other.Length);
        }

        private static byte[] BytesOf(IDataAttributeValue val)
        {
            byte[] bytes = new byte[((IBulkData)val).Size];
            ((IBulkDataAccess)val).GetBulk(bytes.Length, ref bytes);
            return bytes;
        }
    }
}
