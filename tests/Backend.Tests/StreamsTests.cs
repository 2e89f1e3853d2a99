/*
 * Exercises the streaming layer across the native bridge. A DataObjectStreamer, wrapped under the
 * stream class names, writes each data object as one text line and reads them back in the same
 * order. A data object streams itself as XML or binary, and native callers drive the streamer
 * through COM interface pointers over a sequential byte stream. Further tests cover the byte
 * stream that carries the data, the read-only ordered collection and enumerator wrappers, and the
 * ROID-to-file-name lookup. Shared helpers build a dictionary and two sample objects whose
 * attributes show which settings reach the output.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class StreamsTests
    {
        /// <summary>
        /// Attribute tags used by the sample objects. Instance is left out of the dictionary, so it
        /// shows which attributes a dictionary on the stream drops.
        /// </summary>
        private const uint Name = 0x00100010, Rows = 0x00280010, Instance = 0x00200013, Pixels = 0x7FE00010, Modality = 0x00080060;

        private static DataDictionary Dictionary()
        {
            // Only Series and Image are object types here, so writing a Patient object is refused.
            DataDictionary dictionary = new DataDictionary("4.2", "EvvaVex", "CT", new[] { "Series", "Image" });
            // Every tag but Instance is defined. Streams given this dictionary leave Instance out
            // when writing and when reading, while streams without one keep it.
            foreach (uint tag in new[] { Name, Rows, Pixels, Modality })
                dictionary.DefineAttribute(tag);
            return dictionary;
        }

        /// <summary>
        /// Puts the elements in a value and an attribute with the given PMS and DICOM
        /// representations, adds it, and returns the same object. Calls therefore chain, and a
        /// StreamableDataObject passed in comes back typed as one.
        /// </summary>
        private static T WithAttribute<T>(T dataObject, uint tag, int representation, int dicomRepresentation, params object[] elements) where T : DataObject
        {
            DataAttributeValue value = new DataAttributeValue(representation, tag);
            value.Elements.AddRange(elements);
            dataObject.Add(new DataAttribute(tag, representation, dicomRepresentation, value));
            return dataObject;
        }

        private static T Image<T>(T image) where T : DataObject
        {
            // Adds four attributes in the order Name, Rows, Instance, Pixels. The streams still
            // list them by ascending tag, so Instance (0x00200013) comes before Rows (0x00280010).
            return WithAttribute(WithAttribute(WithAttribute(WithAttribute(image, Name, 5, 14, "DOE^JOHN"), Rows, 3, 7, 512), Instance, 3, 7, 9), Pixels, 9, 20, new byte[] { 0x0A, 0xFF });
        }

        private static DataObject Series()
        {
            // A series whose Modality attribute holds two string elements, so multi-element values
            // are streamed too.
            return WithAttribute(new DataObject("Series"), Modality, 5, 16, "CT", "MR");
        }

        private static object[] Elements(IDataObject dataObject, uint tag)
        {
            // Works only for values that are DataAttributeValue; any other value type makes the
            // cast throw InvalidCastException.
            return ((DataAttributeValue)dataObject.GetAttributeValue(tag)).Elements.ToArray();
        }

        [Fact]
        public void DataObjectsAreWrittenWithTheSettingsAndControlsOfTheStream()
        {
            DataDictionary dictionary = Dictionary();
            // One wrapper exposes the settings, control, stream-settings and output interfaces.
            // Every cast below reaches the same streamer, so values set through one interface read
            // back through the others.
            object wrapper = NativeContainer.Wrap<object>(new DataObjectStreamer(false), "CPMSDataObjectOutputStream");
            IDataObjectOutputStreamSettings settings = (IDataObjectOutputStreamSettings)wrapper;
            IDataObjectOutputStreamCtl ctl = (IDataObjectOutputStreamCtl)wrapper;
            IStreamSettings streamSettings = (IStreamSettings)wrapper;
            settings.IsWritingTagNumber = true;
            settings.IsWritingRepresentation = false;
            ctl.IsWritingDICOMRepresentation = true;
            ctl.IsUsingHexForBulk = true;
            ctl.IsWritingAttributeNames = true;
            ctl.Dictionary = dictionary;
            streamSettings.IsStreamingIBulkData = true;
            streamSettings.LowestObjectType = "Series";
            Assert.Equal(new[] { true, false, true, true, true, true },
                new[] { settings.IsWritingTagNumber, settings.IsWritingRepresentation, ctl.IsWritingDICOMRepresentation, ctl.IsUsingHexForBulk, ctl.IsWritingAttributeNames, streamSettings.IsStreamingIBulkData });
            Assert.Equal("Series", streamSettings.LowestObjectType);
            Assert.Same(dictionary, ctl.Dictionary);

            MemoryStream stream = new MemoryStream();
            IDataObjectOutputStream output = (IDataObjectOutputStream)wrapper;
            // Save gives saved a ROID, which WritePersistentDataObject needs; the unsaved Image at
            // the end is refused.
            DataObject series = Series(), saved = new DataObject("Image");
            series.AddChild(new DataObject("Image"));
            saved.Save();
            output.WriteDataObject(stream, Image(new DataObject("Image")));
            output.WriteHierarchicalDataObject(stream, series);
            output.WritePersistentDataObject(stream, saved);
            // Each object ends with a newline. Tags are written as eight hex digits and the PMS
            // representation is left out. DICOM representations appear as decimals, and the two
            // bulk bytes as hex 0AFF. Instance is missing because the dictionary lacks it, and the
            // persistent object is written as its type and ROID only.
            Assert.Equal("<DataObject type=\"Image\"><Attribute tag=\"00100010\" dicomRepresentation=\"14\"><String>DOE^JOHN</String></Attribute>"
                + "<Attribute tag=\"00280010\" dicomRepresentation=\"7\"><Int32>512</Int32></Attribute>"
                + "<Attribute tag=\"7FE00010\" dicomRepresentation=\"20\"><Bulk encoding=\"hex\">0AFF</Bulk></Attribute></DataObject>\n"
                + "<DataObject type=\"Series\"><Attribute tag=\"00080060\" dicomRepresentation=\"16\"><String>CT</String><String>MR</String></Attribute>"
                + "<DataObject type=\"Image\" /></DataObject>\n<DataObject type=\"Image\" roid=\"" + saved.ROID + "\" />\n",
                Encoding.UTF8.GetString(stream.ToArray()));

            // Patient is not an object type of the dictionary, so the write throws
            // NotPresentException.
            Assert.Throws<NotPresentException>(() => output.WriteDataObject(stream, new DataObject("Patient")));
            Assert.Throws<NotPresentException>(() => output.WritePersistentDataObject(stream, new DataObject("Image")));
        }

        [Fact]
        public void DataObjectsAreReadBackThroughTheInputStreamAndItsControl()
        {
            DataDictionary dictionary = Dictionary();
            // The repository gets its own dictionary instance, distinct from the one on the
            // control. The Assert.Same checks therefore show that the control returns exactly the
            // objects it was given.
            ConfigurationRepository repository = new ConfigurationRepository(new DataDictionary("4.2", "EvvaVex", "CT", new[] { "Series", "Image" }));
            // This writer has no dictionary, so Instance is written. It also writes both
            // representations, which is why the reader below recovers PMS representation 3 and
            // DICOM representation 20.
            DataObjectStreamer writer = new DataObjectStreamer(true) { IsWritingTagNumber = true, IsWritingRepresentation = true, IsWritingDICOMRepresentation = true, IsStreamingIBulkData = true };
            MemoryStream stream = new MemoryStream();
            DataObject family = Series(), saved = Series();
            family.AddChild(Image(new DataObject("Image")));
            saved.Save();
            writer.WriteDataObject(stream, Image(new DataObject("Image")));
            writer.WriteHierarchicalDataObject(stream, family);
            writer.WritePersistentDataObject(stream, saved);
            // Report is in neither type list. It is written last, so the final read fails only
            // after the other three objects have come back.
            writer.WriteDataObject(stream, new DataObject("Report"));
            // Rewinds the memory stream; without this, reading would start at its end.
            stream.Position = 0;

            object wrapper = NativeContainer.Wrap<object>(new DataObjectStreamer(true), "CPMSDataObjectInputStream");
            IDataObjectInputStreamCtl ctl = (IDataObjectInputStreamCtl)wrapper;
            ctl.DataObjectFactory = repository;
            ctl.Dictionary = dictionary;
            Assert.Same(repository, ctl.DataObjectFactory);
            Assert.Same(dictionary, ctl.Dictionary);

            IDataObjectInputStream input = (IDataObjectInputStream)wrapper;
            IDataObject image = input.ReadDataObject(stream);
            Assert.Equal("Image", image.Type);
            // Instance is in the stream, but the reader's dictionary drops it, leaving three tags.
            Assert.Equal(new[] { Name, Rows, Pixels }, image.AttributeTags);
            Assert.Equal(new object[] { "DOE^JOHN" }, Elements(image, Name));
            Assert.Equal(new object[] { 512 }, Elements(image, Rows));
            Assert.Equal(new object[] { new byte[] { 0x0A, 0xFF } }, Elements(image, Pixels));
            Assert.Equal(3, image.GetAttribute(Rows).PMSRepresentation);
            Assert.Equal(20, image.GetAttribute(Pixels).DICOMRepresentation);
            IHierarchicalDataObject series = input.ReadHierarchicalDataObject(stream);
            Assert.Equal(new object[] { "CT", "MR" }, Elements((IDataObject)series, Modality));
            Assert.Equal(new object[] { 512 }, Elements((IDataObject)series.Children.Cast<IHierarchicalDataObject>().Single(), Rows));
            // The persistent object comes back with the ROID it was saved under.
            Assert.Equal(saved.ROID, input.ReadPersistentDataObject(stream).ROID);

            Assert.Throws<NotPresentException>(() => input.ReadDataObject(stream));
        }

        [Fact]
        public void ADataObjectStreamsItselfAsXmlAndInBinary()
        {
            // The object carries separate Xml and Binary settings, and only the XML side streams
            // bulk data.
            StreamableDataObject image = Image(new StreamableDataObject("Image"));
            image.Xml.IsWritingTagNumber = true;
            image.Xml.IsStreamingIBulkData = true;
            image.Binary.IsWritingTagNumber = true;
            object wrapper = NativeContainer.Wrap<object>(image, "CPMSDataObject");

            // Without a dictionary the XML keeps Instance. With hex not chosen, it writes the
            // pixel bytes in base64. No representation attributes appear, since neither was
            // enabled.
            using (StreamReader xml = new StreamReader(((IXmlStreamable)wrapper).ToXmlStream()))
                Assert.Equal("<DataObject type=\"Image\"><Attribute tag=\"00100010\"><String>DOE^JOHN</String></Attribute>"
                    + "<Attribute tag=\"00200013\"><Int32>9</Int32></Attribute><Attribute tag=\"00280010\"><Int32>512</Int32></Attribute>"
                    + "<Attribute tag=\"7FE00010\"><Bulk encoding=\"base64\">Cv8=</Bulk></Attribute></DataObject>", xml.ReadLine());

            MemoryStream binary = new MemoryStream();
            ((IBinaryStreamable)wrapper).ToBinaryStream(binary);
            binary.Position = 0;
            // Reads the binary form back with a streamer whose factory knows the Image type.
            IDataObject read = new DataObjectStreamer(true) { DataObjectFactory = new ConfigurationRepository(Dictionary()) }.ReadDataObject(binary);
            // The binary settings enable only tag numbers. Pixels reads back with no elements, and
            // Rows with PMS representation 0, because IsWritingRepresentation was left unset.
            Assert.Equal(new[] { Name, Instance, Rows, Pixels }, read.AttributeTags);
            Assert.Empty(Elements(read, Pixels));
            Assert.Equal(0, read.GetAttribute(Rows).PMSRepresentation);
        }

        [Fact]
        public void NativeSequentialStreamsAndDotnetByteStreamsAreAdaptedToStreamsForTheStreamers()
        {
            // One streamer serves native callers as both output and input stream. Its factory lets
            // the read create the Series object.
            DataObjectStreamer streamer = new DataObjectStreamer(false) { IsWritingTagNumber = true, DataObjectFactory = new ConfigurationRepository(Dictionary()) };
            // The COM-callable wrapper exposes the streamer through IPMSDataObjectOutputStream and
            // IPMSDataObjectInputStream.
            object ccw = ComWrapperFactory.GetWrapperForObject(streamer);
            // The byte stream is handed over as an IUnknown pointer. The IIDs passed with each
            // call tell the streamer which interface the stream and object pointers carry.
            IntPtr sequential = ComUtils.GetIUnknownForObject(NativeContainer.Holding(new SequentialByteStream(256)));
            IntPtr series = IntPtr.Zero, read = IntPtr.Zero;
            // Fills series with an IPMSDataObject pointer to the sample series; it is released at
            // the end.
            ComUtils.returnPureAsRequestedCOMInterface(Series(), ComUtils.IPMSDataObjectGuid, ref series);
            // The same sequential stream is written and then read with no rewind, because reads
            // consume the bytes in the order they were written.
            Guid streamIid = ComUtils.IPMSSequentialStreamGuid, objectIid = ComUtils.IPMSDataObjectGuid;

            ((IPMSDataObjectOutputStream)ccw).writeDataObject(ref streamIid, sequential, ref objectIid, series);
            ((IPMSDataObjectInputStream)ccw).readDataObject(ref streamIid, sequential, ref objectIid, out read);
            // Turns the returned pointer back into a .NET view under the CPMSDataObject class
            // name.
            IDataObject readBack = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(read, "CPMSDataObject");
            Assert.Equal(new object[] { "CT", "MR" }, Elements(readBack, Modality));

            // a .NET byte stream reaches the streamers as itself
            IntPtr bytes = IntPtr.Zero, family = IntPtr.Zero, readFamily;
            DataObject parent = new DataObject("Image");
            parent.AddChild(Series());
            // Here the stream pointer is built straight from a .NET SequentialByteStream. The
            // hierarchical IID makes the streamer write and read the series as a child of the
            // Image.
            ComUtils.returnPureAsRequestedCOMInterface(new SequentialByteStream(256), streamIid, ref bytes);
            ComUtils.returnPureAsRequestedCOMInterface(parent, ComUtils.IPMSHierarchicalDataObjectGuid, ref family);
            Guid familyIid = ComUtils.IPMSHierarchicalDataObjectGuid;
            ((IPMSDataObjectOutputStream)ccw).writeHierarchicalDataObject(ref streamIid, bytes, ref familyIid, family);
            ((IPMSDataObjectInputStream)ccw).readHierarchicalDataObject(ref streamIid, bytes, ref familyIid, out readFamily);
            IHierarchicalDataObject readParent = (IHierarchicalDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(readFamily, "CPMSHierarchicalDataObject");
            Assert.Equal(new object[] { "CT", "MR" }, Elements((IDataObject)readParent.Children[0], Modality));
            // The pointers obtained from the bridge hold COM references and are released once they
            // are no longer used.
            ComUtils.Release(bytes);
            ComUtils.Release(family);
            ComUtils.Release(readFamily);

            // Passing the object IID where the stream IID belongs makes the call fail with a
            // FailException carrying error code 0x80004002.
            FailException wrongIid = Assert.Throws<FailException>(() => ((IPMSDataObjectInputStream)ccw).readDataObject(ref objectIid, sequential, ref objectIid, out read));
            Assert.Equal(unchecked((int)0x80004002), wrongIid.ErrorCode);
            ComUtils.Release(sequential);
            ComUtils.Release(series);
            ComUtils.Release(read);
        }

        /// <summary>A streamer that implements no kind of data object.</summary>
        private sealed class NoStreamer : IDataObjectInputStream
        {
            public IDataObject ReadDataObject(Stream inStream) { throw new NotImplementedException(); }
            public IPersistentDataObject ReadPersistentDataObject(Stream inStream) { throw new NotImplementedException(); }
            public IHierarchicalDataObject ReadHierarchicalDataObject(Stream inStream) { throw new NotImplementedException(); }
        }

        [Fact]
        public void KindsOfDataObjectAStreamerDoesNotImplementAreNotStreamed()
        {
            // The wrapper returns null for the persistent and hierarchical reads instead of
            // passing on the NotImplementedException that the wrapped streamer throws.
            IDataObjectInputStream input = NativeContainer.Wrap<IDataObjectInputStream>(new NoStreamer(), "CPMSDataObjectInputStream");
            Assert.Null(input.ReadPersistentDataObject(new MemoryStream()));
            Assert.Null(input.ReadHierarchicalDataObject(new MemoryStream()));
        }

        [Fact]
        public void AStreamHandedToComIsASequentialStream()
        {
            // The MemoryStream is created non-writable over three bytes.
            IPMSSequentialStream sequential = (IPMSSequentialStream)ComWrapperFactory.GetWrapperForObject(new MemoryStream(new byte[] { 1, 2, 3 }, false));
            byte[] buffer = new byte[5];
            int count;
            // Asking for five bytes yields count 3, and the buffer past the data keeps its zeros.
            sequential.read(5, buffer, out count);
            Assert.Equal(3, count);
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0 }, buffer);
            // The write fails because the MemoryStream is read-only; its NotSupportedException
            // arrives as the InnerException of a FailException.
            Assert.IsType<NotSupportedException>(Assert.Throws<FailException>(() => sequential.write(1, buffer, out count)).InnerException);
        }
        [Fact]
        public void ByteStreamsGoThroughASequentialStream()
        {
            // Eight bytes of capacity, so the seven bytes written below nearly fill it.
            SequentialByteStream sequential = new SequentialByteStream(8);
            object wrapper = NativeContainer.Wrap<object>(sequential, "CPMSSequentialStream");
            IByteOutputStream output = (IByteOutputStream)wrapper;
            IByteInputStream input = (IByteInputStream)wrapper;

            // Arguments are count, offset, buffer. This writes 1, 2, 3 from offset 2, then 4, then
            // 5 and 6 from offset 1, then 7, so the stream holds 1 to 7 in order.
            output.WriteBytes(3, 2, new byte[] { 9, 9, 1, 2, 3, 9 });
            output.WriteByte(4);
            output.WriteFinalBytes(2, 1, new byte[] { 9, 5, 6 });
            output.WriteFinalByte(7);

            byte[] read = new byte[8];
            // Reads land at the given offset: 1 and 2 go to indices 0 and 1, and 3, 4, 5 to
            // indices 4 to 6, leaving zeros between.
            Assert.Equal(2, input.ReadBytesAvailable(2, 0, read));
            Assert.Equal(3, input.ReadBytesExact(3, 4, read));
            Assert.Equal(new byte[] { 1, 2, 0, 0, 3, 4, 5, 0 }, read);
            Assert.Equal(6, input.ReadByte());
            // Only the byte 7 remains, so asking for five returns 1 with 7 in read[0]. The next
            // ReadByte returns -1 at the end.
            Assert.Equal(1, input.ReadBytesExact(5, 0, read));
            Assert.Equal(7, read[0]);
            Assert.Equal(-1, input.ReadByte());

            // Reading frees no space: seven of eight bytes still count as used, so two more bytes
            // overflow.
            FailException full = Assert.Throws<FailException>(() => output.WriteBytes(2, 0, new byte[2]));
            Assert.Contains("buffer full: 7 of 8 bytes", full.Message);
        }

        [Fact]
        public void AnOrderedCollectionIsAReadOnlyIListAcrossTheBridge()
        {
            object second = new object();
            ArrayList items = new ArrayList { "first", second, 3 };
            // The wrapper presents the ArrayList as a read-only, fixed-size IList whose reads go
            // through to the items.
            IList list = NativeContainer.Wrap<IList>(items, "CPMSOrderedCollection");

            Assert.Equal(3, list.Count);
            Assert.Equal("first", list[0]);
            Assert.Same(second, list[1]);
            Assert.True(list.Contains(second));
            Assert.False(list.Contains(new object()));
            object[] copy = new object[4];
            // CopyTo(copy, 1) fills indices 1 to 3 and leaves index 0 null.
            list.CopyTo(copy, 1);
            Assert.Equal(new object[] { null, "first", second, 3 }, copy);
            Assert.Equal(items.Cast<object>(), list.Cast<object>());
            Assert.True(list.IsReadOnly);
            Assert.True(list.IsFixedSize);

            // Add, Insert, Remove, RemoveAt, Clear, the indexer setter and also IndexOf throw
            // InProtectedException, and the ArrayList stays unchanged.
            Assert.Throws<InProtectedException>(() => list.Add("x"));
            Assert.Throws<InProtectedException>(() => list.Insert(0, "x"));
            Assert.Throws<InProtectedException>(() => list.Remove(second));
            Assert.Throws<InProtectedException>(() => list.RemoveAt(0));
            Assert.Throws<InProtectedException>(() => list.Clear());
            Assert.Throws<InProtectedException>(() => list.IndexOf(second));
            Assert.Throws<InProtectedException>(() => list[0] = "x");
            Assert.Equal(new object[] { "first", second, 3 }, items.ToArray());

            // Index 3 is past the end, so the list's ArgumentOutOfRangeException comes back
            // wrapped in a FailException.
            FailException outOfRange = Assert.Throws<FailException>(() => list[3]);
            Assert.IsType<ArgumentOutOfRangeException>(outOfRange.InnerException);
        }

        [Fact]
        public void AnEnumeratorWalksTheCollectionAcrossTheBridge()
        {
            object second = new object();
            ArrayList items = new ArrayList { "first", second, "third" };
            IEnumerator enumerator = NativeContainer.Wrap<IEnumerator>(items.GetEnumerator(), "CPMSEnumerator");

            Assert.True(enumerator.MoveNext());
            Assert.Equal("first", enumerator.Current);
            Assert.True(enumerator.MoveNext());
            Assert.Same(second, enumerator.Current);
            Assert.True(enumerator.MoveNext());
            Assert.Equal("third", enumerator.Current);
            // Past the end, MoveNext returns false and Current gives null, where ArrayList's own
            // enumerator would throw.
            Assert.False(enumerator.MoveNext());
            Assert.Null(enumerator.Current);
            // Reset starts over from the first element.
            enumerator.Reset();
            Assert.True(enumerator.MoveNext());
            Assert.Equal("first", enumerator.Current);

            // Changing the ArrayList invalidates its enumerator, so the next MoveNext surfaces
            // ArrayList's InvalidOperationException inside a FailException.
            items.Add("fourth");
            Assert.IsType<InvalidOperationException>(Assert.Throws<FailException>(() => enumerator.MoveNext()).InnerException);
        }

        [Fact]
        public void NativeCallersEnumerateInBatchesAndAnEmptyCollectionEnumeratesNothing()
        {
            // Native callers reach the enumerator through IPMSEnumerator and take elements in
            // batches as IUnknown pointers.
            IPMSEnumerator enumerator = (IPMSEnumerator)ComWrapperFactory.GetWrapperForObject(new ArrayList { "a", "b", "c", "d" }.GetEnumerator());
            Guid unknown = ComUtils.IID_IUNKNOWN;
            IntPtr[] pointers = new IntPtr[5];
            int count;
            // After skipping one element, asking for five returns the three left, b, c and d, with
            // count 3. The two unused slots stay zero and map to null.
            enumerator.skip(1);
            enumerator.next(5, ref unknown, pointers, out count);
            Assert.Equal(3, count);
            Assert.Equal(new object[] { "b", "c", "d", null, null }, pointers.Select(p => PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown")));
            // Each filled slot holds a COM reference, released before the array is used again.
            ComUtils.ReleaseArray(pointers);
            enumerator.reset();
            // After reset, a batch of two returns a and b. Take(count) skips the slots left over
            // from the earlier batch.
            enumerator.next(2, ref unknown, pointers, out count);
            Assert.Equal(new object[] { "a", "b" }, pointers.Take(count).Select(p => PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown")));
            ComUtils.ReleaseArray(pointers);

            // An empty collection's enumerator returns false on its first MoveNext.
            Assert.False(NativeContainer.Wrap<IEnumerator>(new ArrayList().GetEnumerator(), "CPMSEnumerator").MoveNext());
        }

        [Fact]
        public void CopyToChecksItsArguments()
        {
            IList list = NativeContainer.Wrap<IList>(new ArrayList { "a", "b" }, "CPMSOrderedCollection");
            // Each bad argument fails with the matching argument exception wrapped in a
            // FailException: a null array, too little room from index 1 for two items, or a
            // negative index.
            Assert.IsType<ArgumentNullException>(Assert.Throws<FailException>(() => list.CopyTo(null, 0)).InnerException);
            Assert.IsType<ArgumentException>(Assert.Throws<FailException>(() => list.CopyTo(new object[2], 1)).InnerException);
            Assert.IsType<ArgumentOutOfRangeException>(Assert.Throws<FailException>(() => list.CopyTo(new object[2], -1)).InnerException);
        }

        [Fact]
        public void RoidsBecomeFileNamesBothWaysAcrossTheBridge()
        {
            // Stores two ROIDs, each with its file name as the last argument.
            RepositoryServices services = new RepositoryServices("VOL-3");
            services.Store("roid-1", "1.1", "1.2.840.10008.5.1.4.1.1.2", "Image", "1.2.3.1", "/vol3/a.dcm");
            services.Store("roid-2", "1.2", "1.2.840.10008.5.1.4.1.1.2", "Image", "1.2.3.2", "/vol3/b.dcm");
            IDICOMROIDToFileName names = NativeContainer.Wrap<IDICOMROIDToFileName>(services, "CPMSDataRepository");
            // Unknown ROIDs are skipped and the rest keep their input order. When none is known,
            // the result is null rather than an empty list.
            Assert.Equal(new object[] { "/vol3/a.dcm", "/vol3/b.dcm" }, names.ConvertROIDToFileName(new[] { "roid-1", "roid-9", "roid-2" }).Cast<object>());
            Assert.Equal(new object[] { "/vol3/b.dcm" }, names.ConvertROIDToFileName(new[] { "roid-2" }).Cast<object>());
            Assert.Null(names.ConvertROIDToFileName(new[] { "roid-9" }));
        }
    }
}
