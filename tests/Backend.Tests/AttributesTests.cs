using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class AttributesTests
    {
        /// <summary>
        /// Tags used as attribute keys; the expected log strings print them as eight hex digits, so
        /// StudyDate appears as "00080020".
        /// </summary>
        private const uint PatientName = 0x00100010, StudyDate = 0x00080020, Referenced = 0x00081140;

        /// <summary>
        /// The value is a plain DataAttributeValue, not one made by TypedValue.Of, so any element
        /// type can be written into it and read back.
        /// </summary>
        private static DataAttribute NewAttribute(uint tag)
        {
            return new DataAttribute(tag, 1, 2, new DataAttributeValue(1, tag));
        }

        /// <summary>
        /// Gives "null" instead of throwing when a handler receives no object, so a missing object
        /// shows up in the log rather than stopping the test.
        /// </summary>
        private static string Name(IDataObject dataObject)
        {
            return dataObject == null ? "null" : dataObject.Type;
        }

        [Fact]
        public void DataAttributesAreWrittenReadAndModifiedThroughTheBridge()
        {
            DataAttribute standIn = NewAttribute(PatientName);
            object attribute = NativeContainer.Wrap<object>(standIn, "CPMSDataAttribute");
            IDataAttributeWriteAccess write = (IDataAttributeWriteAccess)attribute;
            IDataAttributeReadAccess read = (IDataAttributeReadAccess)attribute;

            write.String = new[] { "Doe^John" };
            Assert.Equal(new object[] { "Doe^John" }, ((DataAttributeValue)standIn.Value).Elements);
            Assert.Equal(new[] { "Doe^John" }, read.String);
            write.Int32 = new[] { 7, -1, 300 };
            Assert.Equal(new[] { 7, -1, 300 }, read.Int32);
            // Size follows the last write, here the three Int32 elements.
            Assert.Equal(3, ((IDataAttribute)attribute).Size);
            write.UInt16 = new ushort[] { 65535, 2 };
            Assert.Equal(new ushort[] { 65535, 2 }, read.UInt16);
            write.Double = new[] { 0.5, 1e10 };
            Assert.Equal(new[] { 0.5, 1e10 }, read.Double);

            DataObject study = new DataObject("Study"), series = new DataObject("Series");
            write.DataObject = new IDataObject[] { study, series };
            Assert.Equal(new IDataObject[] { study, series }, read.DataObject);
            BulkData pixels = new BulkData("RAW", "img-1", null, null);
            write.BulkData = new IBulkData[] { pixels };
            // A bulk data element comes back as the same instance, not as a copy.
            Assert.Same(pixels, Assert.Single(read.BulkData));

            // a value handed in as the wrapper of a native value is read through its typed interface
            IDataAttributeModifyValue modify = (IDataAttributeModifyValue)attribute;
            // Representation 8 is StringValue in TypedValue.Of's order; the wrapper is read
            // through its IString interface, so the attribute ends up holding "Roe^Jane".
            modify.Value = NativeContainer.Wrap<IDataAttributeValue>(new StringValue(8, PatientName) { Value = "Roe^Jane" }, "CPMSString");
            Assert.Equal(new[] { "Roe^Jane" }, read.String);
            modify.SetNoValue();
            Assert.Equal(0, standIn.Value.NrOfElements);
            Assert.Null(read.String);
            Assert.Null(read.DataObject);

            // A second attribute with representation 17 and two date strings serves as the source
            // for InitFrom.
            DataAttribute date = new DataAttribute(StudyDate, 17, 0x4441, new DataAttributeValue(17, StudyDate)) { String = new[] { "20260101", "20261231" } };
            ((IDataAttribute)attribute).InitFrom(NativeContainer.Wrap<IDataAttribute>(date, "CPMSDataAttribute"));
            // InitFrom copied the tag, both representations and the elements, so the second
            // element reads "20261231".
            Assert.Equal(new object[] { StudyDate, 17, 0x4441, "20261231" }, new object[] { standIn.Tag, standIn.PMSRepresentation, standIn.DICOMRepresentation, read.String[1] });
            // a written value keeps the typed interface of its representation, and compares with a native attribute's value
            write.String = new[] { "20260101", "20270101" };
            // Representation 17, taken over from InitFrom, is StringArrayValue, so the value that
            // the write produces carries IStringArray.
            IStringArray written = Assert.IsAssignableFrom<IStringArray>(((IDataAttribute)attribute).Value);
            // Both values start with "20260101"; the second elements decide, and "20261231" sorts
            // before "20270101", so the native value compares Less.
            Assert.Equal(CompareResult.Less, NativeContainer.Wrap<IDataAttributeValue>(date.Value, "CPMSStringArray").Compare((IDataAttributeValue)written));
            ((IDataAttribute)attribute).Init(Referenced);
            // Init sets the new tag and leaves no elements.
            Assert.Equal(new object[] { Referenced, 0 }, new object[] { standIn.Tag, standIn.NrOfElements });
        }

        [Fact]
        public void DataObjectEventsReachDotnetSubscribers()
        {
            DataObject patient = new DataObject("Patient");
            IDataObjectEvents events = NativeContainer.Wrap<IDataObjectEvents>(patient, "CPMSDataObject");
            List<string> seen = new List<string>();
            // NumberOfAttributes is read while the event is being raised; the expected counts 1
            // and 2 show the attribute is already added when DataUpdated fires.
            DataObjectEventHandler updated = o => seen.Add("updated " + Name(o) + " " + o.NumberOfAttributes);
            // The suffix would show if the deleted event carried a different object than the one
            // deleted.
            DataObjectEventHandler deleted = o => seen.Add("deleted " + Name(o) + (o == patient ? "" : " from another object"));

            events.DataUpdated += updated;
            events.DataDeleted += deleted;
            patient.Add(NewAttribute(PatientName));
            patient.Add(NewAttribute(StudyDate));
            patient.Delete();
            Assert.Equal(new[] { "updated Patient 1", "updated Patient 2", "deleted Patient" }, seen);

            events.DataUpdated -= updated;
            events.DataDeleted -= deleted;
            seen.Clear();
            patient.Add(NewAttribute(PatientName));
            patient.Delete();
            Assert.Empty(seen);

            DataObjectEventHandler refusing = o => { throw new NotPresentException("no viewer for " + Name(o)); };
            events.DataDeleted += refusing;
            Assert.Throws<NotPresentException>(() => patient.Delete());
            events.DataDeleted -= refusing;
        }

        [Fact]
        public void ActiveDataObjectEventsReachDotnetSubscribers()
        {
            DataObject series = new DataObject("Series");
            IActiveDataObjectEvents events = NativeContainer.Wrap<IActiveDataObjectEvents>(series, "CPMSDataObject");
            List<string> seen = new List<string>();
            Dictionary<EventInfo, Delegate> handlers = new Dictionary<EventInfo, Delegate>();
            // One handler per event of IActiveDataObjectEvents is built by reflection; each lambda
            // captures its own copy of the event name for the log.
            foreach (EventInfo e in typeof(IActiveDataObjectEvents).GetEvents())
            {
                string name = e.Name;
                handlers[e] = e.EventHandlerType == typeof(DataAttributeEventHandler)
                    ? (Delegate)new DataAttributeEventHandler((o, a) => seen.Add(name + " " + Name(o) + " " + a.Tag.ToString("X8")))
                    : new NestedDataObjectEventHandler((o, tag, n) => seen.Add(name + " " + Name(o) + " " + tag.ToString("X8") + " " + Name(n)));
            }
            Action change = () =>
            {
                series.Add(NewAttribute(StudyDate));
                series.Add(NewAttribute(StudyDate));
                series.Remove(StudyDate);
                series.AddTransient(NewAttribute(PatientName));
                series.AddTransient(NewAttribute(PatientName));
                series.RemoveTransient(PatientName);
                series.Nest(Referenced, new DataObject("Image"));
                series.Nest(Referenced, new DataObject("Study"));
                series.Unnest(Referenced);
                series.Nest(0xFFFE0001, new DataObject("Image"), true);
                series.Nest(0xFFFE0001, new DataObject("Patient"), true);
                series.Unnest(0xFFFE0001, true);
            };

            // AddEventHandler goes through the wrapper's event accessors, the same path as the +=
            // used in the other tests.
            foreach (KeyValuePair<EventInfo, Delegate> handler in handlers)
                handler.Key.AddEventHandler(events, handler.Value);
            change();
            Assert.Equal(new[]
            {
                "DataAttributeAdded Series 00080020", "DataAttributeChanged Series 00080020", "DataAttributeRemoved Series 00080020",
                "DataAttributeTransientAdded Series 00100010", "DataAttributeTransientChanged Series 00100010", "DataAttributeTransientRemoved Series 00100010",
                "NestedDataObjectAdded Series 00081140 Image", "NestedDataObjectChanged Series 00081140 Study", "NestedDataObjectRemoved Series 00081140 Study",
                "NestedDataObjectTransientAdded Series FFFE0001 Image", "NestedDataObjectTransientChanged Series FFFE0001 Patient",
                "NestedDataObjectTransientRemoved Series FFFE0001 Patient",
            }, seen);

            foreach (KeyValuePair<EventInfo, Delegate> handler in handlers)
                handler.Key.RemoveEventHandler(events, handler.Value);
            seen.Clear();
            // Running the same changes again after every handler is removed must leave the log
            // empty.
            change();
            Assert.Empty(seen);

            NestedDataObjectEventHandler refusing = (o, tag, n) => { throw new NotPresentException("no slot " + tag.ToString("X8")); };
            events.NestedDataObjectTransientAdded += refusing;
            // Referenced has no transient nested object at this point, so this Nest raises
            // NestedDataObjectTransientAdded and the handler's exception reaches the caller.
            Assert.Throws<NotPresentException>(() => series.Nest(Referenced, new DataObject("Image"), true));
            events.NestedDataObjectTransientAdded -= refusing;
        }

        [Fact]
        public void DataChildrenEventsReachDotnetSubscribers()
        {
            DataObject study = new DataObject("Study");
            IDataChildrenEvents events = NativeContainer.Wrap<IDataChildrenEvents>(study, "CPMSDataObject");
            List<string> seen = new List<string>();
            Func<string, DataChildrenEventHandler> log = e => (parent, children) =>
                seen.Add(e + " " + Name(parent) + ": " + string.Join(",", Array.ConvertAll(children, c => Name(c) + (((DataObject)c).ParentObject == parent ? "" : " elsewhere"))));
            DataChildrenEventHandler created = log("created"), updated = log("updated"), deleted = log("deleted");

            events.DataChildrenCreated += created;
            events.DataChildrenUpdated += updated;
            events.DataChildrenDeleted += deleted;
            study.AddChildren(new DataObject("Series"), new DataObject("Series"), new DataObject("Report"));
            study.ChangeChildrenOfType("Series");
            study.ChangeChildrenOfType("Report", true);
            // The Report child was deleted by the previous step, so updating that type reports an
            // empty list, shown as "updated Study: ".
            study.ChangeChildrenOfType("Report");
            Assert.Equal(new[] { "created Study: Series,Series,Report", "updated Study: Series,Series", "deleted Study: Report", "updated Study: " }, seen);

            events.DataChildrenCreated -= created;
            events.DataChildrenUpdated -= updated;
            events.DataChildrenDeleted -= deleted;
            seen.Clear();
            study.AddChildren(new DataObject("Series"));
            study.ChangeChildrenOfType("Series", true);
            Assert.Empty(seen);

            DataChildrenEventHandler refusing = (parent, children) => { throw new FailException(children.Length + " children refused"); };
            events.DataChildrenCreated += refusing;
            // The handler's message carries the child count, proving both new children were passed
            // in one event and that its exception reaches AddChildren.
            Assert.Equal("2 children refused", Assert.Throws<FailException>(() => study.AddChildren(new DataObject("Image"), new DataObject("Image"))).Message);
            events.DataChildrenCreated -= refusing;
        }

        [Fact]
        public void ReadsTakeOneElementOrAskAgainForMoreAndOnlyAnAbsentValueReadsAsNull()
        {
            DataAttribute standIn = NewAttribute(StudyDate);
            object attribute = NativeContainer.Wrap<object>(standIn, "CPMSDataAttribute");
            IDataAttributeWriteAccess write = (IDataAttributeWriteAccess)attribute;
            IDataAttributeReadAccess read = (IDataAttributeReadAccess)attribute;

            // Each type is written with one element and with three elements, so single-element and
            // multi-element results must both round-trip.
            foreach (int count in new[] { 1, 3 })
            {
                byte[] bytes = new byte[count];
                for (int i = 0; i < count; i++)
                    bytes[i] = (byte)(200 + i);
                write.Byte = bytes;
                Assert.Equal(bytes, read.Byte);
                write.Int16 = Array.ConvertAll(bytes, b => (short)-b);
                Assert.Equal(Array.ConvertAll(bytes, b => (short)-b), read.Int16);
                write.UInt32 = Array.ConvertAll(bytes, b => 0xF0000000u + b);
                Assert.Equal(Array.ConvertAll(bytes, b => 0xF0000000u + b), read.UInt32);
                write.Int64 = Array.ConvertAll(bytes, b => -(long)b << 40);
                Assert.Equal(Array.ConvertAll(bytes, b => -(long)b << 40), read.Int64);
                write.Single = Array.ConvertAll(bytes, b => b / 4f);
                Assert.Equal(Array.ConvertAll(bytes, b => b / 4f), read.Single);
                write.DataROID = Array.ConvertAll(bytes, b => "roid-" + b);
                Assert.Equal(Array.ConvertAll(bytes, b => "roid-" + b), read.DataROID);
                write.DataObject = Array.ConvertAll(bytes, b => (IDataObject)new DataObject("Image" + b));
                Assert.Equal(Array.ConvertAll(bytes, b => "Image" + b), Array.ConvertAll(read.DataObject, Name));
            }

            // An empty array and null are both written as an absent value, and both read back as
            // null.
            write.Int32 = new int[0];
            Assert.Null(read.Int32);
            write.Int64 = null;
            Assert.Null(read.Int64);
            write.Double = new double[0];
            Assert.Null(read.Double);
            write.DataObject = null;
            Assert.Equal(0, standIn.Value.NrOfElements);
            Assert.Null(read.DataObject);
            // Once strings are stored, reading them as another type fails with FailException
            // instead of converting.
            write.String = new[] { "20260101" };
            Assert.Throws<FailException>(() => read.Int32);
            Assert.Throws<FailException>(() => read.BulkData);
        }

        [Fact]
        public void TheComSideRefusesValuesAndObjectsPassedAsAnotherInterface()
        {
            DataAttribute standIn = NewAttribute(PatientName);
            standIn.String = new[] { "Doe^John" };
            object ccw = ComWrapperFactory.GetWrapperForObject(standIn);
            Guid other = ComUtils.IPMSDataObjectGuid;
            IntPtr value = IntPtr.Zero;
            // value points at a DataAttributeValue under its own interface GUID; each call below
            // passes it under a GUID that names a different interface.
            ComUtils.returnPureAsRequestedCOMInterface(new DataAttributeValue(1, PatientName), ComUtils.IPMSDataAttributeValueGuid, ref value);
            try
            {
                FailException refused = Assert.Throws<FailException>(() => ((IPMSDataAttributeModifyValue)ccw).setValue(ref other, value));
                // Each refusal carries the COM error code 0x80004002 (E_NOINTERFACE).
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
                other = ComUtils.IPMSBulkDataGuid;
                refused = Assert.Throws<FailException>(() => ((IPMSDataAttributeWriteAccess)ccw).setDataObject(1, ref other, new[] { value }));
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
                other = ComUtils.IPMSDataObjectGuid;
                refused = Assert.Throws<FailException>(() => ((IPMSDataAttributeWriteAccess)ccw).setBulkData(1, ref other, new[] { value }));
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
            }
            finally
            {
                // The pointer is released in finally, so a failing assertion does not skip the
                // release.
                ComUtils.Release(value);
            }
            // The refused calls left the earlier value in place.
            Assert.Equal(new[] { "Doe^John" }, standIn.String);
        }

        [Fact]
        public void ANotifySnippetLetsGoOfTheDotnetEventsOnlyWhenNoSubscriberOfItsSinkIsLeft()
        {
            DataObject image = new DataObject("Image");
            IActiveDataObjectEvents events = NativeContainer.Wrap<IActiveDataObjectEvents>(image, "CPMSDataObject");
            Func<string, bool> hooked = name => typeof(DataObject).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(image) != null;
            List<string> seen = new List<string>();
            DataAttributeEventHandler added = (o, a) => seen.Add("added " + a.Tag.ToString("X8"));
            DataAttributeEventHandler changed = (o, a) => seen.Add("changed " + a.Tag.ToString("X8"));
            DataAttributeEventHandler transient = (o, a) => seen.Add("transient " + a.Tag.ToString("X8"));

            events.DataAttributeAdded += added;
            events.DataAttributeChanged += changed;
            events.DataAttributeTransientAdded += transient;
            events.DataAttributeAdded -= added;
            // DataAttributeAdded stays attached after its only subscriber has left, because
            // Changed still has a subscriber. No nested-object event has a subscriber, so none is
            // attached.
            Assert.True(hooked("DataAttributeAdded") && hooked("DataAttributeChanged") && hooked("DataAttributeTransientAdded"));
            Assert.False(hooked("NestedDataObjectAdded"));
            image.Add(NewAttribute(PatientName));
            // The second Add of the same tag raises Changed, the only one of the two with a
            // subscriber left.
            image.Add(NewAttribute(PatientName));
            image.AddTransient(NewAttribute(StudyDate));
            Assert.Equal(new[] { "changed 00100010", "transient 00080020" }, seen);

            events.DataAttributeChanged -= changed;
            // Once the last subscriber among Added, Changed and Removed is gone, all three are
            // detached together, while the transient event stays attached until its own subscriber
            // leaves.
            Assert.False(hooked("DataAttributeAdded") || hooked("DataAttributeChanged") || hooked("DataAttributeRemoved"));
            Assert.True(hooked("DataAttributeTransientAdded"));
            events.DataAttributeTransientAdded -= transient;
            Assert.False(hooked("DataAttributeTransientAdded"));

            events.DataAttributeAdded += added;
            seen.Clear();
            image.Add(NewAttribute(StudyDate));
            Assert.Equal(new[] { "added 00080020" }, seen);
            events.DataAttributeAdded -= added;
            // Removing a handler that is already gone must not throw.
            events.DataAttributeAdded -= added;
        }
    }
}
