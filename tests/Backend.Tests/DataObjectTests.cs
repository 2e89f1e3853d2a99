/*
 * Checks that DataObject attributes, children, persistence, dictionary data, factory, transient
 * state and DataObjectArray elements can be reached through wrappers from NativeContainer.Wrap
 * with the CPMSDataObject and CPMSDataObjectArray class names. Most tests write through one side
 * and read through the other. Elements and the object's own members inspect what was stored, and
 * the interface calls show what comes back. Object and bulk elements are expected to return as the
 * same instances, and Assert.Same checks this. Refusals arrive as FailException or
 * NotPresentException, and one test passes a raw COM pointer with an interface id to see a
 * mismatch refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class DataObjectTests
    {
        /// <summary>
        /// Attribute tags used across the tests. Their ascending numeric order sets the order that
        /// AttributeTags is expected to list.
        /// </summary>
        private const uint Name = 0x00100010, Id = 0x00100020, Sex = 0x00100040, Age = 0x00101010, Weight = 0x00101030, Comment = 0x00104000;

        private static object Wrap(object standIn)
        {
            return NativeContainer.Wrap<object>(standIn, "CPMSDataObject");
        }

        /// <summary>
        /// Reads the stored elements directly from the object, so assertions see what the bridge
        /// wrote, not what it reads back.
        /// </summary>
        private static object[] Elements(DataObject standIn, uint tag)
        {
            return ((DataAttributeValue)standIn.GetAttributeValue(tag)).Elements.ToArray();
        }

        /// <summary>
        /// Builds a value for the given tag that holds the given elements, for use with
        /// AddAttribute and SetAttributeValue.
        /// </summary>
        private static DataAttributeValue Value(uint tag, params object[] elements)
        {
            DataAttributeValue value = new DataAttributeValue(7, tag);
            value.Elements.AddRange(elements);
            return value;
        }

        [Fact]
        public void AttributesAreReadWrittenAndModifiedByTypeAcrossTheBridge()
        {
            DataObject standIn = new DataObject("Patient");
            object patient = Wrap(standIn);
            IDataObjectWriteAccess write = (IDataObjectWriteAccess)patient;
            IDataObjectReadAccess read = (IDataObjectReadAccess)patient;

            // Arguments are tag, PMS representation, DICOM representation and elements, as the
            // checks on Age below confirm.
            write.SetString(Name, 7, 0x504E, new[] { "DOE^JOHN" });
            write.SetInt32(Age, 3, 0x534C, new[] { 41, -2, 3 });
            write.SetDouble(Weight, 5, 0x4644, new[] { 72.5 });
            Assert.Equal(new object[] { "DOE^JOHN" }, Elements(standIn, Name));
            Assert.Equal(0x534C, standIn.GetAttribute(Age).DICOMRepresentation);
            Assert.Equal(3, standIn.GetAttribute(Age).PMSRepresentation);
            Assert.Equal(new[] { "DOE^JOHN" }, read.GetString(Name));
            Assert.Equal(new[] { 41, -2, 3 }, read.GetInt32(Age));
            Assert.Equal(new[] { 72.5 }, read.GetDouble(Weight));
            // An absent tag reads as null rather than failing.
            Assert.Null(read.GetString(Sex));

            IDataObjectModify modify = (IDataObjectModify)patient;
            DataAttribute id = new DataAttribute(Id, 7, 0x4C4F, Value(Id, "P-1"));
            // The attribute object passed in is stored as itself, not copied.
            modify.AddAttribute(id);
            Assert.Same(id, standIn.GetAttribute(Id));
            List<string> seen = new List<string>();
            // The handlers are attached after AddAttribute, so only the removal below is recorded.
            standIn.DataAttributeRemoved += (o, a) => seen.Add("removed " + a.Tag.ToString("X8"));
            standIn.DataUpdated += o => seen.Add("updated");
            // Removal raises DataAttributeRemoved for the tag first and DataUpdated second.
            modify.RemoveAttribute(id);
            Assert.False(standIn.HasAttribute(Id));
            // Removing the same attribute again throws NotPresentException and raises no further
            // events, so seen keeps two entries.
            Assert.Throws<NotPresentException>(() => modify.RemoveAttribute(id));
            Assert.Equal(new[] { "removed 00100020", "updated" }, seen);

            IDataObjectAttributeModify attributes = (IDataObjectAttributeModify)patient;
            DataAttributeValue sex = Value(Sex, "F");
            // The value object passed in becomes the stored value itself.
            attributes.SetAttributeValue(Sex, 7, 0x4353, sex);
            Assert.Same(sex, standIn.GetAttributeValue(Sex));
            Assert.Equal(new[] { "F" }, read.GetString(Sex));
            // Creates the attribute with zero elements.
            attributes.SetAttributeNoValue(Comment, 7, 0x4C54);
            Assert.Equal(0, standIn.GetAttribute(Comment).NrOfElements);

            write.RemoveTag(Name);
            // RemoveTag on a tag that is already gone does not throw, unlike RemoveAttribute.
            write.RemoveTag(Name);
            Assert.False(standIn.HasAttribute(Name));
            // Sex was added after Weight, yet it comes first: tags are listed in ascending numeric
            // order, not insertion order.
            Assert.Equal(new[] { Sex, Age, Weight, Comment }, standIn.AttributeTags);
            // Attributes enumerates the same attribute objects in the same order as AttributeTags.
            Assert.Equal(standIn.AttributeTags.Select(standIn.GetAttribute), ((IDataObject)patient).Attributes.Cast<IDataAttribute>());
        }

        [Fact]
        public void AComWrapperRefusesAnObjectPassedAsAnotherInterface()
        {
            DataObject standIn = new DataObject("Patient");
            // Holding yields the COM-side interface, whose addAttribute takes an interface id and
            // a raw pointer.
            IPMSDataObjectModify modify = (IPMSDataObjectModify)NativeContainer.Holding(standIn);
            DataAttribute id = new DataAttribute(Id, 7, 0x4C4F, Value(Id, "P-1"));
            IntPtr p = IntPtr.Zero;
            // Obtains a pointer to id as IPMSDataAttribute.
            ComUtils.returnPureAsRequestedCOMInterface(id, ComUtils.IPMSDataAttributeGuid, ref p);
            try
            {
                // Naming a different interface for that pointer is refused with the expected error
                // code, and nothing is added.
                FailException refused = Assert.Throws<FailException>(() => modify.addAttribute(ref ComUtils.IPMSDataAttributeValueGuid, p));
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
                Assert.False(standIn.HasAttribute(Id));
                modify.addAttribute(ref ComUtils.IPMSDataAttributeGuid, p);
                Assert.Same(id, standIn.GetAttribute(Id));
            }
            finally
            {
                // The pointer is released even when an assertion throws.
                ComUtils.Release(p);
            }
        }

        [Fact]
        public void EachTypeIsReadWholeWhetherItHasOneElementOrMore()
        {
            DataObject standIn = new DataObject("Image");
            IDataObjectReadAccess read = (IDataObjectReadAccess)Wrap(standIn);
            // Each type is stored both with several elements and with one element, so
            // single-element reads must still return an array.
            standIn.SetString(1, 7, 0, new[] { "A", "B", "C" });
            standIn.SetString(2, 7, 0, new[] { "D" });
            standIn.SetDataROID(3, 9, 0, new[] { "roid-7", "roid-8" });
            standIn.SetDataROID(4, 9, 0, new[] { "roid-9" });
            standIn.SetDouble(5, 5, 0, new[] { 0.5, -1.25 });
            standIn.SetSingle(6, 4, 0, new[] { 1.5f, 2.5f, 3.5f });
            // Extreme values must survive unchanged: long.MaxValue, uint.MaxValue, 4000000000
            // above int.MaxValue, 65535, -32768, 255 and 128.
            standIn.SetInt64(7, 6, 0, new[] { long.MaxValue, -1L });
            standIn.SetUInt32(8, 3, 0, new[] { uint.MaxValue, 1u });
            standIn.SetUInt32(9, 3, 0, new[] { 4000000000u });
            standIn.SetInt32(10, 3, 0, new[] { -5 });
            standIn.SetUInt16(11, 2, 0, new ushort[] { 65535, 2 });
            standIn.SetUInt16(12, 2, 0, new ushort[] { 7 });
            standIn.SetInt16(13, 2, 0, new short[] { -32768, 3 });
            standIn.SetInt16(14, 2, 0, new short[] { -9 });
            standIn.SetByte(15, 1, 0, new byte[] { 1, 2, 255 });
            standIn.SetByte(16, 1, 0, new byte[] { 128 });

            Assert.Equal(new[] { "A", "B", "C" }, read.GetString(1));
            Assert.Equal(new[] { "D" }, read.GetString(2));
            Assert.Equal(new[] { "roid-7", "roid-8" }, read.GetDataROID(3));
            Assert.Equal(new[] { "roid-9" }, read.GetDataROID(4));
            Assert.Equal(new[] { 0.5, -1.25 }, read.GetDouble(5));
            Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, read.GetSingle(6));
            Assert.Equal(new[] { long.MaxValue, -1L }, read.GetInt64(7));
            Assert.Equal(new[] { uint.MaxValue, 1u }, read.GetUInt32(8));
            Assert.Equal(new[] { 4000000000u }, read.GetUInt32(9));
            Assert.Equal(new[] { -5 }, read.GetInt32(10));
            Assert.Equal(new ushort[] { 65535, 2 }, read.GetUInt16(11));
            Assert.Equal(new ushort[] { 7 }, read.GetUInt16(12));
            Assert.Equal(new short[] { -32768, 3 }, read.GetInt16(13));
            Assert.Equal(new short[] { -9 }, read.GetInt16(14));
            Assert.Equal(new byte[] { 1, 2, 255 }, read.GetByte(15));
            Assert.Equal(new byte[] { 128 }, read.GetByte(16));
        }

        [Fact]
        public void AnEmptyAttributeReadsAsNullAndAnAttributeOfAnotherTypeIsRefused()
        {
            DataObject standIn = new DataObject("Series");
            object series = Wrap(standIn);
            IDataObjectWriteAccess write = (IDataObjectWriteAccess)series;
            IDataObjectReadAccess read = (IDataObjectReadAccess)series;
            // An empty array and a null array both create the attribute with zero elements.
            write.SetString(Name, 7, 0, new string[0]);
            write.SetInt16(Age, 2, 0, null);
            Assert.Equal(0, standIn.GetAttribute(Name).NrOfElements);
            Assert.Null(read.GetString(Name));
            Assert.Null(read.GetInt16(Age));
            // An empty attribute reads as null even through GetDataObject, although it was written
            // as Int16.
            Assert.Null(read.GetDataObject(Age));

            write.SetInt32(Weight, 3, 0, new[] { 70 });
            // With an element present, reading an Int32 attribute as any other type fails.
            Assert.Throws<FailException>(() => read.GetString(Weight));
            Assert.Throws<FailException>(() => read.GetDouble(Weight));
            Assert.Throws<FailException>(() => read.GetDataObject(Weight));
        }

        [Fact]
        public void DataObjectAndBulkDataValuesCrossAsTheObjectsThemselves()
        {
            DataObject standIn = new DataObject("Study");
            object study = Wrap(standIn);
            DataObject first = new DataObject("Series"), second = new DataObject("Series");
            BulkStore store = new BulkStore(0xEE, new[] { "RAW" }, new[] { "RAW" });
            BulkData pixels = store.Store("RAW", "img-1", 1, 2, 3), overlay = store.Store("RAW", "img-2", 4);

            ((IDataObjectWriteAccess)study).SetDataObject(1, 10, 0x5351, new IDataObject[] { first, second });
            ((IDataObjectWriteAccess)study).SetBulkData(2, 11, 0x4F42, new IBulkData[] { pixels, overlay });
            // Data objects and bulk data are stored as the same instances that were passed in.
            Assert.Equal(new object[] { first, second }, Elements(standIn, 1));
            Assert.Equal(new object[] { pixels, overlay }, Elements(standIn, 2));

            IDataObjectReadAccess read = (IDataObjectReadAccess)study;
            IDataObject[] objects = read.GetDataObject(1);
            Assert.Equal(2, objects.Length);
            Assert.Same(first, objects[0]);
            Assert.Same(second, objects[1]);
            IBulkData[] bulk = read.GetBulkData(2);
            Assert.Same(pixels, bulk[0]);
            Assert.Same(overlay, bulk[1]);
            // Set directly on the object, yet the read through the wrapper still returns the same
            // instance.
            standIn.SetDataObject(3, 10, 0x5351, new IDataObject[] { first });
            Assert.Same(first, read.GetDataObject(3).Single());
        }

        [Fact]
        public void HierarchicalAndPersistentDataObjectsCrossTheBridge()
        {
            DataObject patient = new DataObject("Patient"), study = new DataObject("Study"), other = new DataObject("Study"), series = new DataObject("Series");
            patient.AddChild(study);
            patient.AddChild(other);
            study.AddChild(series);
            object wrapped = Wrap(patient);

            IHierarchicalDataObject tree = (IHierarchicalDataObject)wrapped;
            Assert.Equal(2, tree.NumberOfChildren);
            // Both children are of type Study, so counting Series among the direct children gives
            // 0, although study has a Series child.
            Assert.Equal(2, tree.GetNumberOfChildrenOfType("Study"));
            Assert.Equal(0, tree.GetNumberOfChildrenOfType("Series"));
            Assert.Null(tree.Parent);
            IHierarchicalDataObject leaf = NativeContainer.Wrap<IHierarchicalDataObject>(series, "CPMSDataObject");
            Assert.Same(study, leaf.Parent);

            IPersistentDataObject persistent = (IPersistentDataObject)wrapped;
            // Before any Save the ROID is empty, and Load throws NotPresentException.
            Assert.Equal("", persistent.ROID);
            Assert.Throws<NotPresentException>(() => persistent.Load());
            patient.SetString(Name, 7, 0, new[] { "DOE^JANE" });
            // Save gives the patient a ROID starting with roid-, and the wrapper reports the same
            // value.
            persistent.Save();
            Assert.StartsWith("roid-", patient.ROID);
            Assert.Equal(patient.ROID, persistent.ROID);
            study.Save();
            // The child reports its parent's saved ROID, and the root has no ParentROID.
            Assert.Equal(study.ROID, ((IPersistentDataObject)leaf).ParentROID);
            Assert.Null(persistent.ParentROID);

            patient.SetString(Name, 7, 0, new[] { "ROE^JANE" });
            study.SetString(Id, 7, 0, new[] { "S-1" });
            // Load restores the patient's saved name but leaves the Id added to study after it was
            // saved. ForceLoad then reverts study too.
            persistent.Load();
            Assert.Equal(new object[] { "DOE^JANE" }, Elements(patient, Name));
            Assert.True(study.HasAttribute(Id));
            persistent.ForceLoad();
            Assert.False(study.HasAttribute(Id));
        }

        [Fact]
        public void ChildrenCrossTheBridgeAsAList()
        {
            DataObject patient = new DataObject("Patient"), study = new DataObject("Study"), report = new DataObject("Report");
            patient.AddChild(study);
            patient.AddChild(report);
            IHierarchicalDataObject tree = NativeContainer.Wrap<IHierarchicalDataObject>(patient, "CPMSDataObject");
            // Children keep the order of AddChild.
            Assert.Equal(new object[] { study, report }, tree.Children.Cast<object>());
            IList reports = tree.GetChildrenOfType("Report");
            Assert.Same(report, reports.Cast<object>().Single());
        }

        [Fact]
        public void DictionaryAccessFactoryControlAndTransientStateCrossTheBridge()
        {
            DataDictionary dictionary = new DataDictionary("4.2", "EvvaVex", "CT", new[] { "Patient" });
            // Arguments are tag, name, PMS representation and DICOM representation, as the
            // assertions below show.
            dictionary.DefineAttribute(Name, "PatientName", 7, 0x504E);
            dictionary.DefineAttribute(Age, "PatientAge", 3, 0x4153);
            DataObject standIn = new DataObject("Patient") { Dictionary = dictionary };
            object patient = Wrap(standIn);

            IDataObjectDictionaryAccess access = (IDataObjectDictionaryAccess)patient;
            Assert.Equal("PatientName", access.GetName(Name));
            Assert.Equal("PatientAge", access.GetName(Age));
            Assert.Equal(7, access.GetPMSRepresentation(Name));
            Assert.Equal(0x4153, access.GetDICOMRepresentation(Age));
            // A tag missing from the dictionary gives a null name and definition, and -1 for both
            // representations.
            Assert.Null(access.GetName(Sex));
            Assert.Equal(-1, access.GetPMSRepresentation(Sex));
            Assert.Equal(-1, access.GetDICOMRepresentation(Sex));
            Assert.Null(access.GetAttributeDefinition(Sex));
            Assert.Same(dictionary.get_AttributeDefinition(Age), access.GetAttributeDefinition(Age));
            Assert.Same(dictionary.GetObjectTypeDefinition("Patient"), access.ObjectTypeDefinition);

            IDataObjectFactoryCtl control = (IDataObjectFactoryCtl)patient;
            Assert.Null(control.DataObjectFactory);
            ConfigurationRepository repository = new ConfigurationRepository(dictionary);
            // The factory set through the wrapper lands on the object and reads back as the same
            // instance.
            control.DataObjectFactory = repository;
            Assert.Same(repository, standIn.DataObjectFactory);
            Assert.Same(repository, control.DataObjectFactory);

            ITransientState transient = (ITransientState)patient;
            // Enter nests: two Enters give depth 2, and two Leaves bring it back to 0.
            transient.Enter();
            transient.Enter();
            Assert.Equal(2, standIn.TransientDepth);
            transient.Leave();
            transient.Leave();
            Assert.Equal(0, standIn.TransientDepth);
            // A Leave at depth 0 is refused, so the depth never goes below zero.
            Assert.Throws<FailException>(() => transient.Leave());
        }

        [Fact]
        public void DataObjectArraysHoldTheObjectsSetByElementAndByRange()
        {
            DataObjectArray standIn = new DataObjectArray(10, 0x00081115);
            IDataObjectArray array = NativeContainer.Wrap<IDataObjectArray>(standIn, "CPMSDataObjectArray");
            DataObject patient = new DataObject("Patient"), study = new DataObject("Study"), series = new DataObject("Series");

            // Init(4) sets the capacity to 4, whatever the 10 given to the constructor.
            array.Init(4);
            Assert.Equal(4, array.Capacity);
            array[0] = patient;
            // Stores study at index 1 and series at index 2. set_Element below fills index 3.
            array.SetElementsRange(1, 2, new IDataObject[] { study, series });
            array.set_Element(3, series);
            Assert.Equal(new object[] { patient, study, series, series }, standIn.Elements);
            Assert.Same(study, array[1]);
            Assert.Same(patient, array.get_Element(0));
            // Returns the three objects at indexes 1 to 3, as the same instances.
            IDataObject[] range = array.GetElementsRange(1, 3);
            Assert.Equal(3, range.Length);
            Assert.Same(study, range[0]);
            Assert.Same(series, range[2]);

            // Null is accepted as an element and reads back as null both singly and within a
            // range.
            array[3] = null;
            Assert.Null(standIn[3]);
            Assert.Null(array.GetElementsRange(2, 3)[1]);
            // Capacity 4 allows indexes 0 to 3, so index 4 is refused.
            Assert.Throws<FailException>(() => array[4]);
        }
    }
}
