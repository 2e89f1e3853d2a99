/*
 * Exercises bulk data through the bridge. BulkStore creates BulkData objects, which are passed to
 * NativeContainer.Wrap with a class name such as CPMSBulkData, and the returned wrapper is cast to
 * the read, stream, random, shared and put interfaces. Each test builds its own store through
 * NewStore, so no test sees another's stored data. Reads are traced against Ten, whose bytes equal
 * their one-based positions. Stream reads keep a position from call to call, while segment reads
 * take an explicit offset, and the tests rely on this when they mix the two.
 */
using System.Linq;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class BulkTests
    {
        /// <summary>
        /// Bytes 1 to 10, so every value equals its one-based position and an expected array shows
        /// which positions were copied.
        /// </summary>
        private static readonly byte[] Ten = Enumerable.Range(1, 10).Select(i => (byte)i).ToArray();

        /// <summary>
        /// A fresh store for each call, with filler 0xEE. The negotiation test shows the second
        /// list governing reads (RAW and JPEG) and the third governing writes (RAW only), so those
        /// assertions depend on these lists.
        /// </summary>
        private static BulkStore NewStore()
        {
            return new BulkStore(0xEE, new[] { "RAW", "JPEG" }, new[] { "RAW" });
        }

        [Fact]
        public void BulkDataIsReadWholeAsAStreamAtRandomAndThroughSharedAccess()
        {
            BulkData standIn = NewStore().Store("RAW", "img-1", Ten);
            // Wrapped as a plain object so one wrapper can be cast to each access interface in
            // turn.
            object bulk = NativeContainer.Wrap<object>(standIn, "CPMSBulkData");
            Assert.Equal(10, ((IBulkData)bulk).Size);
            Assert.True(((IBulkData)bulk).IsFixed);
            Assert.Equal(10, ((IBulkData)bulk).NrOfElements);
            BulkData copy = new BulkData("RAW", "img-2", null, null);
            NativeContainer.Wrap<IBulkData>(copy, "CPMSBulkData").InitFrom((IBulkData)bulk);
            Assert.Equal(Ten, copy.Content);
            Assert.Equal(CompareResult.Less, ((IBulkData)bulk).Compare(NativeContainer.Wrap<IBulkData>(NewStore().Store("RAW", "img-3", new byte[] { 1, 3 }), "CPMSBulkData")));

            byte[] whole = new byte[4];
            // Six bytes are asked for but the buffer holds four, so the call returns 4 and copies
            // positions 1 to 4. The stream position does not move, because the next SkipNext still
            // starts at the first byte.
            Assert.Equal(4, ((IBulkDataAccess)bulk).GetBulk(6, ref whole));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, whole);

            IBulkDataStreamAccess stream = (IBulkDataStreamAccess)bulk;
            bool atEnd;
            Assert.Equal(2, stream.SkipNext(2, out atEnd));
            Assert.False(atEnd);
            byte[] buffer = new byte[6];
            // After skipping 2, the stream copies positions 3 to 7 into the buffer from index 1.
            // Index 0 keeps its initial 0.
            Assert.Equal(5, stream.ReadNext(1, 5, ref buffer, 1, out atEnd));
            Assert.Equal(new byte[] { 0, 3, 4, 5, 6, 7 }, buffer);
            // Position 7 leaves only 3 of the 9 requested bytes, so the call returns 3 and sets
            // atEnd. Indexes above 2 keep old bytes, which is why only the first three are
            // compared.
            Assert.Equal(3, stream.ReadNext(1, 9, ref buffer, 0, out atEnd));
            Assert.True(atEnd);
            Assert.Equal(new byte[] { 8, 9, 10 }, buffer.Take(3));

            IBulkDataRandomAccess random = (IBulkDataRandomAccess)bulk;
            byte[] segment = new byte[5];
            // Random access ignores the finished stream. Offset 7 with 5 requested yields
            // positions 8 to 10, and the last two slots stay zero.
            Assert.Equal(3, random.GetBulkSegment(7, 5, ref segment, 0));
            Assert.Equal(new byte[] { 8, 9, 10, 0, 0 }, segment);
            // Writes positions 1 and 2 at buffer index 3 and leaves indexes 0 to 2 as they were.
            Assert.Equal(2, random.GetBulkSegment(0, 2, ref segment, 3));
            Assert.Equal(new byte[] { 8, 9, 10, 1, 2 }, segment);
            // An offset past the 10 bytes returns 0 instead of failing.
            Assert.Equal(0, random.GetBulkSegment(12, 2, ref segment, 0));

            // Holding yields the native-side interface of the same object. The counts add, add and
            // release leave 1.
            IPMSBulkDataSharedAccess shared = (IPMSBulkDataSharedAccess)NativeContainer.Holding(standIn);
            shared.addBulkRef();
            shared.addBulkRef();
            shared.releaseBulkRef();
            Assert.Equal(1, standIn.SharedRefs);
            int size;
            // Refused even though the buffer is exactly the data's size.
            Assert.Throws<FailException>(() => shared.getBulkRef(new byte[10], out size));

            // Built without content, so the data is not fixed and GetBulk throws instead of
            // returning 0.
            IBulkDataAccess unfixed = NativeContainer.Wrap<IBulkDataAccess>(new BulkData("RAW", "", null, null), "CPMSBulkData");
            Assert.Throws<NotPresentException>(() => unfixed.GetBulk(4, ref whole));
        }

        [Fact]
        public void BulkDataIsWrittenAsAStreamAndThroughSharedPut()
        {
            BulkStore store = NewStore();
            BulkData standIn = (BulkData)store.WriteBulkInFormat("RAW");
            IBulkDataStreamPut put = NativeContainer.Wrap<IBulkDataStreamPut>(standIn, "CPMSBulkData");
            // The count 3 limits the put to the first three bytes, so 99 is never stored.
            put.PutBulk(3, new byte[] { 1, 2, 3, 99 });
            put.PutBulk(2, new byte[] { 4, 5 });
            // NrOfBytesPut sums the counts actually put: 3 + 2 = 5.
            Assert.Equal(5, put.NrOfBytesPut);
            Assert.False(put.IsFixed);
            put.FixStream();
            Assert.True(put.IsFixed);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, store.Stored("RAW").Content);

            // Once the stream is fixed, further puts fail and the byte count stays at 5.
            Assert.Throws<FailException>(() => put.PutBulk(1, new byte[] { 6 }));
            Assert.Equal(5, put.NrOfBytesPut);

            IBulkDataStreamPut aborted = NativeContainer.Wrap<IBulkDataStreamPut>(store.WriteBulkInFormat("RAW"), "CPMSBulkData");
            aborted.PutBulk(2, new byte[] { 7, 8 });
            // Aborting discards the two bytes already put, leaving Size 0.
            aborted.AbortStream();
            Assert.Equal(0, aborted.Size);

            BulkData sharedStandIn = (BulkData)store.WriteBulkInFormat("RAW");
            IPMSBulkDataSharedPut shared = (IPMSBulkDataSharedPut)NativeContainer.Holding(sharedStandIn);
            // setActualSize sets the size with no bytes passing. After fixShared, Stored("RAW")
            // returns this object rather than the one fixed earlier.
            shared.setActualSize(4);
            shared.fixShared();
            Assert.Equal(4, sharedStandIn.Size);
            Assert.True(sharedStandIn.IsFixed);
            Assert.Same(sharedStandIn, store.Stored("RAW"));
            int actual;
            Assert.Throws<FailException>(() => shared.getBulkPutRef(new byte[4], out actual));
            // abortShared still resets Size to 0 after the data was fixed.
            shared.abortShared();
            Assert.Equal(0, sharedStandIn.Size);
        }

        [Fact]
        public void FormatsAreNegotiatedAndBulkDataCarriesItsIdentity()
        {
            BulkStore store = NewStore();
            store.Store("JPEG", "roid-9:00420010", 0xFF, 0xD8, 0xFF);
            IBulkDataFormatNegotiate negotiate = NativeContainer.Wrap<IBulkDataFormatNegotiate>(store, "CPMSBulkDataFormatNegotiate");
            Assert.Equal("RAW", negotiate.CurrentBulkFormat);
            // The expected values put the current format at 0, a listed other format at 1, and an
            // unlisted format, or JPEG for writing, at -1.
            Assert.Equal(1, negotiate.IsBulkDataFormatSupportedForRead("JPEG"));
            Assert.Equal(-1, negotiate.IsBulkDataFormatSupportedForRead("MPEG"));
            Assert.Equal(-1, negotiate.IsBulkDataFormatSupportedForWrite("JPEG"));
            Assert.Equal(0, negotiate.IsBulkDataFormatSupportedForWrite("RAW"));
            Assert.Equal((byte)0xEE, negotiate.ByteFiller);

            // Giving JPEG returns the bytes stored under JPEG and makes JPEG the current format.
            BulkData given = Assert.IsType<BulkData>(negotiate.GiveBulkInFormat("JPEG"));
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, given.Content);
            Assert.Equal("JPEG", negotiate.CurrentBulkFormat);
            Assert.Equal("roid-9:00420010", NativeContainer.Wrap<IBulkDataIdent>(given, "CPMSBulkData").Ident);

            // A write returns data that is not yet fixed and switches the current format back to
            // RAW.
            BulkData written = Assert.IsType<BulkData>(negotiate.WriteBulkInFormat("RAW"));
            Assert.False(written.IsFixed);
            Assert.Equal("RAW", negotiate.CurrentBulkFormat);

            Assert.Throws<NotPresentException>(() => negotiate.GiveBulkInFormat("MPEG"));
            Assert.Throws<NotPresentException>(() => negotiate.WriteBulkInFormat("JPEG"));
        }

        [Fact]
        public void ClustersComeFromBothFactoriesAndHandOutBulkData()
        {
            BulkStore store = NewStore();
            BulkDataCluster plain = Assert.IsType<BulkDataCluster>(NativeContainer.Wrap<IBulkClusterFactory>(store, "CPMSBulkStore").AllocBulkCluster(16));
            BulkDataCluster contextual = Assert.IsType<BulkDataCluster>(
                NativeContainer.Wrap<IContextualBulkClusterFactory>(store, "CPMSBulkStore").AllocContextualBulkCluster(8, "roid-7", 0xFFFEE000));
            Assert.Equal(16, plain.Capacity);
            Assert.Equal(8, contextual.Capacity);

            IBulkDataCluster cluster = NativeContainer.Wrap<IBulkDataCluster>(plain, "CPMSBulkDataCluster");
            // 10 + 6 fills all 16 bytes, so even one more byte is refused.
            Assert.Equal(10, cluster.CreateBulkData(10).Size);
            Assert.Equal(6, cluster.CreateBulkData(6).Size);
            Assert.Throws<FailException>(() => cluster.CreateBulkData(1));
            // Extend raises the capacity from 16 to 21, and the 3-byte data brings use to 19.
            // Truncate then drops the 2 unused bytes.
            cluster.Extend(5);
            Assert.Equal(21, plain.Capacity);
            Assert.Equal(3, cluster.CreateBulkData(3).Size);
            cluster.Truncate();
            Assert.Equal(19, plain.Capacity);

            IBulkData attached = NativeContainer.Wrap<IBulkDataCluster>(contextual, "CPMSBulkDataCluster").CreateBulkData(2);
            // Data from the contextual cluster carries the given roid, a colon and the tag as
            // eight uppercase hex digits.
            Assert.Equal("roid-7:FFFEE000", ((IBulkDataIdent)attached).Ident);
        }

        [Fact]
        public void ReadsRefuseNegativeSizesAndLeaveEmptyBuffersAlone()
        {
            BulkData standIn = NewStore().Store("RAW", "", Ten);
            object bulk = NativeContainer.Wrap<object>(standIn, "CPMSBulkData");
            IBulkDataStreamAccess stream = (IBulkDataStreamAccess)bulk;
            byte[] buffer = new byte[4];
            bool atEnd;
            // A negative size, a negative buffer offset, and a first count larger than the second
            // are all refused.
            Assert.Throws<FailException>(() => stream.ReadNext(0, -1, ref buffer, 0, out atEnd));
            Assert.Throws<FailException>(() => stream.ReadNext(0, 4, ref buffer, -1, out atEnd));
            Assert.Throws<FailException>(() => stream.ReadNext(3, 2, ref buffer, 0, out atEnd));
            Assert.Throws<FailException>(() => ((IBulkDataRandomAccess)bulk).GetBulkSegment(-1, 2, ref buffer, 0));

            byte[] empty = new byte[0], none = null;
            // An empty or null buffer returns 0 without failing, and NrOfBytesRead stays 0.
            Assert.Equal(0, stream.ReadNext(0, 4, ref empty, 0, out atEnd));
            Assert.Equal(0, stream.ReadNext(0, 4, ref none, 0, out atEnd));
            Assert.Equal(0, ((IBulkDataRandomAccess)bulk).GetBulkSegment(0, 4, ref none, 0));
            Assert.Equal(0, standIn.NrOfBytesRead);
        }

        [Fact]
        public void ReadsAtAnOffsetFillOnlyWhatArrivedAndCountOnlyWhatWasRead()
        {
            object bulk = NativeContainer.Wrap<object>(NewStore().Store("RAW", "", Ten), "CPMSBulkData");
            IBulkDataStreamAccess stream = (IBulkDataStreamAccess)bulk;
            bool atEnd;
            byte[] large = Enumerable.Repeat((byte)0xAA, 32).ToArray();
            // Returns 10 although 32 are asked for and 31 slots follow index 1, because only 10
            // bytes exist.
            Assert.Equal(10, ((IBulkDataRandomAccess)bulk).GetBulkSegment(0, 32, ref large, 1));

            Assert.Equal(7, stream.SkipNext(7, out atEnd));
            byte[] buffer = Enumerable.Repeat((byte)0xFF, 10).ToArray();
            // Writes positions 8 to 10 at indexes 2 to 4. Every other slot keeps 0xFF.
            Assert.Equal(3, stream.ReadNext(0, 20, ref buffer, 2, out atEnd));
            Assert.True(atEnd);
            Assert.Equal(new byte[] { 0xFF, 0xFF, 8, 9, 10, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, buffer);
            // Only the 3 bytes read count. The 7 skipped bytes and the 10 bytes from the segment
            // read are not included.
            Assert.Equal(3, stream.NrOfBytesRead);

            byte[] small = new byte[3];
            // From index 1 the buffer has 2 free slots, so offset 4 yields positions 5 and 6 and
            // returns 2 although 8 were asked for.
            Assert.Equal(2, ((IBulkDataRandomAccess)bulk).GetBulkSegment(4, 8, ref small, 1));
            Assert.Equal(new byte[] { 0, 5, 6 }, small);
        }
    }
}
