using System;
using System.Collections.Generic;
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
        private const uint PatientName = 0x00100010, StudyDate = 0x00080020, Referenced = 0x00081140;

        private static DataAttribute NewAttribute(uint tag)
        {
            return new DataAttribute(tag, 1, 2, new DataAttributeValue(1, tag));
        }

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
            write.UInt16 = new ushort[] { 65535, 2 };
            Assert.Equal(new ushort[] { 65535, 2 }, read.UInt16);
            write.Double = new[] { 0.5, 1e10 };
            Assert.Equal(new[] { 0.5, 1e10 }, read.Double);

            DataObject study = new DataObject("Study"), series = new DataObject("Series");
            write.DataObject = new IDataObject[] { study, series };
            Assert.Equal(new IDataObject[] { study, series }, read.DataObject);
            BulkData pixels = new BulkData("RAW", "img-1", null, null);
            write.BulkData = new IBulkData[] { pixels };
            Assert.Same(pixels, Assert.Single(read.BulkData));

            IDataAttributeModifyValue modify = (IDataAttributeModifyValue)attribute;
            DataAttributeValue given = new DataAttributeValue(1, PatientName);
            given.Elements.Add("Roe^Jane");
            modify.Value = given;
            Assert.Same(given, standIn.Value);
            Assert.Equal(new[] { "Roe^Jane" }, read.String);
            modify.SetNoValue();
            Assert.Equal(0, standIn.Value.NrOfElements);
            Assert.Null(read.String);
            Assert.Null(read.DataObject);
        }

        [Fact]
        public void DataObjectEventsReachDotnetSubscribers()
        {
            DataObject patient = new DataObject("Patient");
            IDataObjectEvents events = NativeContainer.Wrap<IDataObjectEvents>(patient, "CPMSDataObject");
            List<string> seen = new List<string>();
            DataObjectEventHandler updated = o => seen.Add("updated " + Name(o) + " " + o.NumberOfAttributes);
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
            Func<string, DataAttributeEventHandler> attribute = e => (o, a) => seen.Add(e + " " + Name(o) + " " + a.Tag.ToString("X8"));
            Func<string, NestedDataObjectEventHandler> nested = e => (o, tag, n) => seen.Add(e + " " + Name(o) + " " + tag.ToString("X8") + " " + Name(n));
            DataAttributeEventHandler[] attributeHandlers = { attribute("added"), attribute("changed"), attribute("removed"), attribute("transient added"), attribute("transient changed"), attribute("transient removed") };
            NestedDataObjectEventHandler[] nestedHandlers = { nested("nested"), nested("nested changed"), nested("unnested"), nested("transient nested"), nested("transient changed"), nested("transient unnested") };
            Action<bool> subscribe = on =>
            {
                Action<Action<DataAttributeEventHandler>, Action<DataAttributeEventHandler>, DataAttributeEventHandler> a = (add, remove, h) => (on ? add : remove)(h);
                Action<Action<NestedDataObjectEventHandler>, Action<NestedDataObjectEventHandler>, NestedDataObjectEventHandler> n = (add, remove, h) => (on ? add : remove)(h);
                a(h => events.DataAttributeAdded += h, h => events.DataAttributeAdded -= h, attributeHandlers[0]);
                a(h => events.DataAttributeChanged += h, h => events.DataAttributeChanged -= h, attributeHandlers[1]);
                a(h => events.DataAttributeRemoved += h, h => events.DataAttributeRemoved -= h, attributeHandlers[2]);
                a(h => events.DataAttributeTransientAdded += h, h => events.DataAttributeTransientAdded -= h, attributeHandlers[3]);
                a(h => events.DataAttributeTransientChanged += h, h => events.DataAttributeTransientChanged -= h, attributeHandlers[4]);
                a(h => events.DataAttributeTransientRemoved += h, h => events.DataAttributeTransientRemoved -= h, attributeHandlers[5]);
                n(h => events.NestedDataObjectAdded += h, h => events.NestedDataObjectAdded -= h, nestedHandlers[0]);
                n(h => events.NestedDataObjectChanged += h, h => events.NestedDataObjectChanged -= h, nestedHandlers[1]);
                n(h => events.NestedDataObjectRemoved += h, h => events.NestedDataObjectRemoved -= h, nestedHandlers[2]);
                n(h => events.NestedDataObjectTransientAdded += h, h => events.NestedDataObjectTransientAdded -= h, nestedHandlers[3]);
                n(h => events.NestedDataObjectTransientChanged += h, h => events.NestedDataObjectTransientChanged -= h, nestedHandlers[4]);
                n(h => events.NestedDataObjectTransientRemoved += h, h => events.NestedDataObjectTransientRemoved -= h, nestedHandlers[5]);
            };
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

            subscribe(true);
            change();
            Assert.Equal(new[]
            {
                "added Series 00080020", "changed Series 00080020", "removed Series 00080020",
                "transient added Series 00100010", "transient changed Series 00100010", "transient removed Series 00100010",
                "nested Series 00081140 Image", "nested changed Series 00081140 Study", "unnested Series 00081140 Study",
                "transient nested Series FFFE0001 Image", "transient changed Series FFFE0001 Patient", "transient unnested Series FFFE0001 Patient",
            }, seen);

            subscribe(false);
            seen.Clear();
            change();
            Assert.Empty(seen);
            Assert.Throws<NotPresentException>(() => series.Unnest(Referenced, true));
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
            study.ChangeChildrenOfType("Report");
            Assert.Equal(new[] { "created Study: Series,Series,Report", "updated Study: Series,Series", "deleted Study: Report", "updated Study: " }, seen);

            events.DataChildrenCreated -= created;
            events.DataChildrenUpdated -= updated;
            events.DataChildrenDeleted -= deleted;
            seen.Clear();
            study.AddChildren(new DataObject("Series"));
            study.ChangeChildrenOfType("Series", true);
            Assert.Empty(seen);
        }
    }
}
