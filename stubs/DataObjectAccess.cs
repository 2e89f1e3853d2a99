// Stand-in for the platform's data object beyond its attributes and hierarchy (ConfigurationRepository.cs): typed
// read and write access to its attributes by tag, attribute modification, its dictionary's definitions, its data
// object factory, persistence (save, load, ROIDs) and transient state, in memory; and for the data object array, an
// attribute value that holds data objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Stubs
{
    public partial class DataObject : IDataObjectReadAccess, IDataObjectWriteAccess, IDataObjectModify, IDataObjectAttributeModify,
        IDataObjectDictionaryAccess, IDataObjectFactoryCtl, IPersistentDataObject, ITransientState
    {
        private static int lastRoid;
        private SortedDictionary<uint, IDataAttribute> saved;

        public DataDictionary Dictionary { get; set; }
        public IDataObjectFactory DataObjectFactory { get; set; }
        public string ROID { get; private set; }
        public string ParentROID { get { return ParentObject == null ? null : ParentObject.ROID; } }
        public int TransientDepth { get; private set; }

        /// <summary>The elements of the attribute's value, refused where one is not a T.</summary>
        private T[] Read<T>(uint tag)
        {
            IDataAttributeValue value = GetAttributeValue(tag);
            object[] elements = value == null ? null : DataAttributeValue.ElementsOf(value).ToArray();
            if (elements == null || elements.Any(e => e != null && !(e is T)))
                throw new ArgumentOutOfRangeException("tag", "Attribute " + tag.ToString("X8") + " holds no " + typeof(T).Name + " values");
            return elements.Cast<T>().ToArray();
        }

        private void Write<T>(uint tag, int pmsRepresentation, int dicomRepresentation, T[] values)
        {
            DataAttributeValue value = TypedValue.Of(pmsRepresentation, tag);
            if (values != null)
                value.Elements.AddRange(values.Cast<object>());
            Add(new DataAttribute(tag, pmsRepresentation, dicomRepresentation, value));
        }

        public IBulkData[] GetBulkData(uint tag) { return Read<IBulkData>(tag); }
        public IDataObject[] GetDataObject(uint tag) { return Read<IDataObject>(tag); }
        public string[] GetDataROID(uint tag) { return Read<string>(tag); }
        public string[] GetString(uint tag) { return Read<string>(tag); }
        public double[] GetDouble(uint tag) { return Read<double>(tag); }
        public float[] GetSingle(uint tag) { return Read<float>(tag); }
        public long[] GetInt64(uint tag) { return Read<long>(tag); }
        public uint[] GetUInt32(uint tag) { return Read<uint>(tag); }
        public int[] GetInt32(uint tag) { return Read<int>(tag); }
        public ushort[] GetUInt16(uint tag) { return Read<ushort>(tag); }
        public short[] GetInt16(uint tag) { return Read<short>(tag); }
        public byte[] GetByte(uint tag) { return Read<byte>(tag); }

        public void SetBulkData(uint tag, int pms, int dicom, IBulkData[] values) { Write(tag, pms, dicom, values); }
        public void SetDataObject(uint tag, int pms, int dicom, IDataObject[] values) { Write(tag, pms, dicom, values); }
        public void SetDataROID(uint tag, int pms, int dicom, string[] values) { Write(tag, pms, dicom, values); }
        public void SetString(uint tag, int pms, int dicom, string[] values) { Write(tag, pms, dicom, values); }
        public void SetDouble(uint tag, int pms, int dicom, double[] values) { Write(tag, pms, dicom, values); }
        public void SetSingle(uint tag, int pms, int dicom, float[] values) { Write(tag, pms, dicom, values); }
        public void SetInt64(uint tag, int pms, int dicom, long[] values) { Write(tag, pms, dicom, values); }
        public void SetUInt32(uint tag, int pms, int dicom, uint[] values) { Write(tag, pms, dicom, values); }
        public void SetInt32(uint tag, int pms, int dicom, int[] values) { Write(tag, pms, dicom, values); }
        public void SetUInt16(uint tag, int pms, int dicom, ushort[] values) { Write(tag, pms, dicom, values); }
        public void SetInt16(uint tag, int pms, int dicom, short[] values) { Write(tag, pms, dicom, values); }
        public void SetByte(uint tag, int pms, int dicom, byte[] values) { Write(tag, pms, dicom, values); }

        /// <summary>Removes the attribute of tag, if it has one.</summary>
        public void RemoveTag(uint tag)
        {
            if (HasAttribute(tag))
                Remove(tag);
        }

        public void AddAttribute(IDataAttribute attribute)
        {
            Add(attribute);
        }

        public void RemoveAttribute(IDataAttribute attribute)
        {
            Remove(attribute.Tag);
        }

        public void SetAttributeNoValue(uint tag, int pmsRepresentation, int dicomRepresentation)
        {
            Write<object>(tag, pmsRepresentation, dicomRepresentation, null);
        }

        public void SetAttributeValue(uint tag, int pmsRepresentation, int dicomRepresentation, IDataAttributeValue val)
        {
            Add(new DataAttribute(tag, pmsRepresentation, dicomRepresentation, val));
        }

        private IDataAttributeDefinition Definition(uint tag)
        {
            IDataAttributeDefinition definition = GetAttributeDefinition(tag);
            if (definition == null)
                throw new NotPresentException("No definition of attribute " + tag.ToString("X8"));
            return definition;
        }

        public IDataAttributeDefinition GetAttributeDefinition(uint tag) { return Dictionary == null ? null : Dictionary.get_AttributeDefinition(tag); }
        public string GetName(uint tag) { return GetAttributeDefinition(tag)?.Name; }
        public int GetPMSRepresentation(uint tag) { return Definition(tag).Representation; }
        public int GetDICOMRepresentation(uint tag) { return Definition(tag).DICOMRepresentation; }
        public IDataObjectTypeDefinition ObjectTypeDefinition { get { return Dictionary == null ? null : Dictionary.GetObjectTypeDefinition(Type); } }

        /// <summary>Keeps the attributes as they are now; the first save gives the object its ROID.</summary>
        public void Save()
        {
            saved = new SortedDictionary<uint, IDataAttribute>(attributes);
            if (ROID == null)
                ROID = "roid-" + Interlocked.Increment(ref lastRoid);
        }

        /// <summary>Puts back the attributes as last saved.</summary>
        public void Load()
        {
            if (saved == null)
                throw new NotPresentException(Type + " was never saved");
            attributes.Clear();
            foreach (KeyValuePair<uint, IDataAttribute> attribute in saved)
                attributes.Add(attribute.Key, attribute.Value);
        }

        /// <summary>Loads the object and every saved object below it.</summary>
        public void ForceLoad()
        {
            Load();
            foreach (DataObject child in children.Where(c => c.ROID != null))
                child.ForceLoad();
        }

        public void Enter()
        {
            TransientDepth++;
        }

        public void Leave()
        {
            if (TransientDepth == 0)
                throw new FailException(Type + " is not in transient state");
            TransientDepth--;
        }
    }

    /// <summary>A data object array: an attribute value whose elements are data objects (null where none is set).</summary>
    public class DataObjectArray : DataAttributeValue, IDataObjectArray
    {
        public DataObjectArray(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag)
        {
        }

        public int Capacity { get { return Elements.Count; } }

        public IDataObject this[int index]
        {
            get { return (IDataObject)Elements[index]; }
            set { Elements[index] = value; }
        }

        public void Init(int n)
        {
            Elements.Clear();
            Elements.AddRange(new object[n]);
        }

        public IDataObject[] GetElementsRange(int beginIndex, int endIndex)
        {
            return Elements.GetRange(beginIndex, endIndex - beginIndex + 1).Cast<IDataObject>().ToArray();
        }

        public void SetElementsRange(int beginIndex, int endIndex, IDataObject[] rangeValues)
        {
            for (int i = beginIndex; i <= endIndex; i++)
                this[i] = rangeValues[i - beginIndex];
        }

        public IDataObject get_Element(int index) { return this[index]; }
        public void set_Element(int index, IDataObject value) { this[index] = value; }
    }
}
