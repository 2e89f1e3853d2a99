// Stand-in for the platform's native configuration repository (the COM class that HKLM\SOFTWARE\PMS\MIP\ConfigRepository
// names by its CLSID), with an in-memory data layer: data objects, data attributes and attribute values (typed by their
// representation) made from the caller's input for an object type of its dictionary, repository connections that all
// work on the repository's one store (its root object and data objects), and a data dictionary: its ids, object type
// and attribute definitions, nested object types. The data objects raise their events when their attributes, transient
// attributes, nested objects or children change; the data attributes are read, written and modified as typed arrays,
// and initialized by tag or from another attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    [Guid("0cf9dd93-4bf2-4863-b099-442d5d1c9811")]
    public partial class ConfigurationRepository : IDataObjectFactory, IDataAttributeFactory, IDataAttributeValueFactory, IDataRepository, IGetDataDictionary
    {
        private readonly DataDictionary dictionary;

        /// <summary>Made by CLSID activation: the dictionary of a CT configuration.</summary>
        public ConfigurationRepository() : this(new DataDictionary("4.2", "EvvaVex", "CT", new[] { "Root", "Patient", "Study", "Series", "Image" }))
        {
        }

        public ConfigurationRepository(DataDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public IDataObject InitializationData { get; private set; }
        public int OpenConnections { get; internal set; }

        public IDataObject CreateDataObject(string type)
        {
            CheckObjectType(type);
            return new DataObject(type) { Dictionary = dictionary };
        }

        /// <summary>An attribute whose value is a new value of its representation.</summary>
        public IDataAttribute CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType)
        {
            return new DataAttribute(tag, pmsRepresentation, dicomRepresentation, CreateDataAttributeValue(pmsRepresentation, tag, objectType));
        }

        /// <summary>The typed value of the representation (TypedValue.Of).</summary>
        public IDataAttributeValue CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType)
        {
            CheckObjectType(objectType);
            return TypedValue.Of(pmsRepresentation, tag);
        }

        private void CheckObjectType(string type)
        {
            if (!dictionary.HasObjectTypeDefinition(type))
                throw new NotPresentException("No object type " + type + " in dictionary " + dictionary.DataDictionaryIdVersion);
        }

        public void Init(IDataObject initializationData)
        {
            InitializationData = initializationData;
        }

        public IDataRepositoryConnection ConnectToRepository()
        {
            if (InitializationData == null)
                throw new FailException("The configuration repository is not initialized");
            OpenConnections++;
            return new RepositoryConnection(this);
        }

        public string DataDictionaryIdVersion { get { return dictionary.DataDictionaryIdVersion; } }
        public string DataDictionaryIdIssuer { get { return dictionary.DataDictionaryIdIssuer; } }
        public string DataDictionaryIdModality { get { return dictionary.DataDictionaryIdModality; } }
        public IDataDictionary Dictionary { get { return dictionary; } }
    }

    public partial class RepositoryConnection : IDataRepositoryConnection
    {
        private readonly ConfigurationRepository store;
        private ConfigurationRepository repository;

        /// <summary>A connection to the repository's store, whose root it shares with the other connections.</summary>
        public RepositoryConnection(ConfigurationRepository repository)
        {
            this.repository = store = repository;
        }

        public IHierarchicalDataObject Root
        {
            get
            {
                if (repository == null)
                    throw new FailException("The repository connection is closed");
                return store.RootObject;
            }
        }

        public void CloseRepositoryConnection()
        {
            if (repository != null)
                repository.OpenConnections--;
            repository = null;
        }
    }

    /// <summary>
    /// A data object: its type and its attributes by tag; a hierarchy of its own children. Adding, replacing or removing
    /// an attribute, a transient attribute, a (transient) nested object or children raises the event of that change.
    /// </summary>
    public partial class DataObject : IDataObject, IHierarchicalDataObject, IDataObjectEvents, IActiveDataObjectEvents, IDataChildrenEvents
    {
        private readonly SortedDictionary<uint, IDataAttribute> attributes = new SortedDictionary<uint, IDataAttribute>();
        private readonly Dictionary<uint, IDataAttribute> transientAttributes = new Dictionary<uint, IDataAttribute>();
        private readonly Dictionary<uint, IDataObject> nested = new Dictionary<uint, IDataObject>();
        private readonly Dictionary<uint, IDataObject> transientNested = new Dictionary<uint, IDataObject>();
        private readonly List<DataObject> children = new List<DataObject>();

        public event DataObjectEventHandler DataUpdated, DataDeleted;
        public event DataAttributeEventHandler DataAttributeAdded, DataAttributeRemoved, DataAttributeChanged;
        public event DataAttributeEventHandler DataAttributeTransientAdded, DataAttributeTransientRemoved, DataAttributeTransientChanged;
        public event NestedDataObjectEventHandler NestedDataObjectAdded, NestedDataObjectRemoved, NestedDataObjectChanged;
        public event NestedDataObjectEventHandler NestedDataObjectTransientAdded, NestedDataObjectTransientRemoved, NestedDataObjectTransientChanged;
        public event DataChildrenEventHandler DataChildrenCreated, DataChildrenUpdated, DataChildrenDeleted;

        public DataObject(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }
        public DataObject ParentObject { get; private set; }

        /// <summary>Adds or replaces the attribute of its tag; the object is updated.</summary>
        public void Add(IDataAttribute attribute)
        {
            Put(attributes, attribute.Tag, attribute, a => DataAttributeAdded?.Invoke(this, a), a => DataAttributeChanged?.Invoke(this, a));
            DataUpdated?.Invoke(this);
        }

        public void Remove(uint tag)
        {
            Take(attributes, tag, a => DataAttributeRemoved?.Invoke(this, a));
            DataUpdated?.Invoke(this);
        }

        public void AddTransient(IDataAttribute attribute)
        {
            Put(transientAttributes, attribute.Tag, attribute, a => DataAttributeTransientAdded?.Invoke(this, a), a => DataAttributeTransientChanged?.Invoke(this, a));
        }

        public void RemoveTransient(uint tag)
        {
            Take(transientAttributes, tag, a => DataAttributeTransientRemoved?.Invoke(this, a));
        }

        /// <summary>Nests dataObject under tag (transient: not saved with the object), replacing the one there.</summary>
        public void Nest(uint tag, IDataObject dataObject, bool transient = false)
        {
            if (transient)
                Put(transientNested, tag, dataObject, o => NestedDataObjectTransientAdded?.Invoke(this, tag, o), o => NestedDataObjectTransientChanged?.Invoke(this, tag, o));
            else
                Put(nested, tag, dataObject, o => NestedDataObjectAdded?.Invoke(this, tag, o), o => NestedDataObjectChanged?.Invoke(this, tag, o));
        }

        public void Unnest(uint tag, bool transient = false)
        {
            if (transient)
                Take(transientNested, tag, o => NestedDataObjectTransientRemoved?.Invoke(this, tag, o));
            else
                Take(nested, tag, o => NestedDataObjectRemoved?.Invoke(this, tag, o));
        }

        /// <summary>The object is deleted: its attributes go.</summary>
        public void Delete()
        {
            attributes.Clear();
            DataDeleted?.Invoke(this);
        }

        private static void Put<T>(IDictionary<uint, T> slots, uint tag, T item, Action<T> added, Action<T> changed)
        {
            bool replaced = slots.ContainsKey(tag);
            slots[tag] = item;
            (replaced ? changed : added)(item);
        }

        private void Take<T>(IDictionary<uint, T> slots, uint tag, Action<T> removed)
        {
            T item;
            if (!slots.TryGetValue(tag, out item))
                throw new NotPresentException("Nothing at " + tag.ToString("X8") + " in " + Type);
            slots.Remove(tag);
            removed(item);
        }

        public void AddChild(DataObject child)
        {
            child.ParentObject = this;
            children.Add(child);
        }

        public void AddChildren(params DataObject[] created)
        {
            foreach (DataObject child in created)
                AddChild(child);
            DataChildrenCreated?.Invoke(this, created);
        }

        /// <summary>The children of dataObjectType were updated (or, with delete, removed).</summary>
        public void ChangeChildrenOfType(string dataObjectType, bool delete = false)
        {
            DataObject[] changed = children.Where(c => c.IsKindOfType(dataObjectType)).ToArray();
            if (delete)
                children.RemoveAll(changed.Contains);
            (delete ? DataChildrenDeleted : DataChildrenUpdated)?.Invoke(this, changed);
        }

        public IDataAttribute GetAttribute(uint tag)
        {
            IDataAttribute attribute;
            if (!attributes.TryGetValue(tag, out attribute))
                throw new NotPresentException("No attribute " + tag.ToString("X8") + " in " + Type);
            return attribute;
        }

        public IDataAttributeValue GetAttributeValue(uint tag)
        {
            return GetAttribute(tag).Value;
        }

        public bool HasAttribute(uint tag)
        {
            return attributes.ContainsKey(tag);
        }

        public bool IsKindOfType(string anObjectType)
        {
            return Type == anObjectType;
        }

        public void InitFrom(IDataObject dataObject)
        {
            Init(dataObject.Type);
            foreach (uint tag in dataObject.AttributeTags)
                Add(dataObject.GetAttribute(tag));
        }

        public void Init(string dataObjectType)
        {
            Type = dataObjectType;
            attributes.Clear();
        }

        public int NumberOfAttributes { get { return attributes.Count; } }
        public IList Attributes { get { return new ArrayList(attributes.Values); } }
        public uint[] AttributeTags { get { return attributes.Keys.ToArray(); } }

        public IList GetChildrenOfType(string dataObjectType)
        {
            return new ArrayList(children.Where(c => c.IsKindOfType(dataObjectType)).ToList());
        }

        public int GetNumberOfChildrenOfType(string dataObjectType)
        {
            return children.Count(c => c.IsKindOfType(dataObjectType));
        }

        public IHierarchicalDataObject Parent { get { return ParentObject; } }
        public int NumberOfChildren { get { return children.Count; } }
        public IList Children { get { return new ArrayList(children); } }
    }

    /// <summary>A data attribute: its tag, representations and value; read and written as typed arrays of the value's elements.</summary>
    public class DataAttribute : IDataAttribute, IDataAttributeReadAccess, IDataAttributeWriteAccess, IDataAttributeModifyValue
    {
        public DataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, IDataAttributeValue value)
        {
            Tag = tag;
            PMSRepresentation = pmsRepresentation;
            DICOMRepresentation = dicomRepresentation;
            Value = value;
        }

        public uint Tag { get; private set; }
        public int PMSRepresentation { get; private set; }
        public int DICOMRepresentation { get; private set; }
        public IDataAttributeValue Value { get; set; }
        public int NrOfElements { get { return Value.NrOfElements; } }
        /// <summary>The number of its value's elements.</summary>
        public int Size { get { return Value.NrOfElements; } }

        /// <summary>The attribute of tag, without a value.</summary>
        public void Init(uint tag)
        {
            Tag = tag;
            SetNoValue();
        }

        /// <summary>The tag, representations and value of dataAttribute (the value shared, as a data object's InitFrom shares the attributes).</summary>
        public void InitFrom(IDataAttribute dataAttribute)
        {
            IDataAttributeValue value = dataAttribute.Value;
            int pmsRepresentation = dataAttribute.PMSRepresentation, dicomRepresentation = dataAttribute.DICOMRepresentation;
            Tag = dataAttribute.Tag;
            PMSRepresentation = pmsRepresentation;
            DICOMRepresentation = dicomRepresentation;
            Value = value;
        }

        public void SetNoValue()
        {
            Write<object>(null);
        }

        /// <summary>The value's elements as T; NotPresentException where the attribute has no value.</summary>
        private T[] Read<T>()
        {
            if (Value.NrOfElements == 0)
                throw new NotPresentException("Attribute " + Tag.ToString("X8") + " has no value");
            return DataAttributeValue.ElementsOf(Value).Cast<T>().ToArray();
        }

        /// <summary>A new value of its representation (TypedValue.Of) with these elements (null: no value).</summary>
        private void Write<T>(T[] elements)
        {
            DataAttributeValue value = TypedValue.Of(PMSRepresentation, Tag);
            value.Elements.AddRange((elements ?? new T[0]).Cast<object>());
            Value = value;
        }

        public byte[] Byte { get { return Read<byte>(); } set { Write(value); } }
        public short[] Int16 { get { return Read<short>(); } set { Write(value); } }
        public ushort[] UInt16 { get { return Read<ushort>(); } set { Write(value); } }
        public int[] Int32 { get { return Read<int>(); } set { Write(value); } }
        public uint[] UInt32 { get { return Read<uint>(); } set { Write(value); } }
        public long[] Int64 { get { return Read<long>(); } set { Write(value); } }
        public float[] Single { get { return Read<float>(); } set { Write(value); } }
        public double[] Double { get { return Read<double>(); } set { Write(value); } }
        public string[] String { get { return Read<string>(); } set { Write(value); } }
        public string[] DataROID { get { return Read<string>(); } set { Write(value); } }
        public IDataObject[] DataObject { get { return Read<IDataObject>(); } set { Write(value); } }
        public IBulkData[] BulkData { get { return Read<IBulkData>(); } set { Write(value); } }
    }

    /// <summary>
    /// An attribute value: the elements of one representation, compared element by element (elements that are values,
    /// such as bulk data, by their own Compare); a wrapper's elements are read through a typed interface (ReadingInterface).
    /// </summary>
    public class DataAttributeValue : IDataAttributeValue
    {
        public DataAttributeValue(int pmsRepresentation, uint tag)
        {
            PMSRepresentation = pmsRepresentation;
            Tag = tag;
        }

        public int PMSRepresentation { get; private set; }
        public uint Tag { get; private set; }
        public List<object> Elements { get; } = new List<object>();
        public int NrOfElements { get { return Elements.Count; } }

        /// <summary>The elements of a stand-in value, or of a wrapper as read through typedInterface (null: the one that it carries).</summary>
        public static IEnumerable<object> ElementsOf(IDataAttributeValue val, Type typedInterface = null)
        {
            DataAttributeValue standIn = val as DataAttributeValue;
            return standIn != null ? standIn.Elements : TypedValue.ElementsOfWrapper(val, typedInterface ?? TypedValue.CarriedInterface(val));
        }

        /// <summary>The typed interface through which this value reads a wrapper (null: the one that the wrapper carries).</summary>
        protected virtual Type ReadingInterface { get { return null; } }

        public void InitFrom(IDataAttributeValue val)
        {
            List<object> elements = ElementsOf(val, ReadingInterface).ToList();
            DataAttributeValue other = val as DataAttributeValue;
            if (other != null)
                PMSRepresentation = other.PMSRepresentation;
            Elements.Clear();
            Elements.AddRange(elements);
        }

        /// <summary>Element by element; a wrapper that carries no typed interface can't be read, so it compares with this value instead.</summary>
        public CompareResult Compare(IDataAttributeValue compareValue)
        {
            if (!(compareValue is DataAttributeValue) && TypedValue.CarriedInterface(compareValue) == null)
                return (CompareResult)(-(int)compareValue.Compare(this));
            List<object> other = ElementsOf(compareValue, ReadingInterface).ToList();
            for (int i = 0; i < Math.Min(Elements.Count, other.Count); i++)
            {
                IDataAttributeValue element = Elements[i] as IDataAttributeValue;
                int order = element != null ? (int)element.Compare((IDataAttributeValue)other[i]) : Comparer.Default.Compare(Elements[i], other[i]);
                if (order != 0)
                    return order < 0 ? CompareResult.Less : CompareResult.Greater;
            }
            return (CompareResult)Math.Sign(Elements.Count.CompareTo(other.Count));
        }
    }

    /// <summary>
    /// The data dictionary: its ids, its object type definitions, the object types nested in attributes (apart from
    /// the others) and its attribute definitions by tag.
    /// </summary>
    public class DataDictionary : IDataDictionary, IGetNestedObjectTypeDefinition
    {
        private readonly Dictionary<string, IDataObjectTypeDefinition> objectTypes = new Dictionary<string, IDataObjectTypeDefinition>();
        private readonly Dictionary<string, IDataObjectTypeDefinition> nestedTypes = new Dictionary<string, IDataObjectTypeDefinition>();
        private readonly SortedDictionary<uint, IDataAttributeDefinition> attributes = new SortedDictionary<uint, IDataAttributeDefinition>();

        public DataDictionary(string version, string issuer, string modality, IEnumerable<string> objectTypes)
        {
            DataDictionaryIdVersion = version;
            DataDictionaryIdIssuer = issuer;
            DataDictionaryIdModality = modality;
            foreach (string objectType in objectTypes)
                DefineObjectType(objectType);
        }

        /// <summary>
        /// A new dictionary with the ids of file: the definitions of baseDictionary (if any), then those of file, each
        /// read through IDataDictionary (the nested object types through IGetNestedObjectTypeDefinition, where it has them).
        /// </summary>
        public static DataDictionary Extend(IDataDictionary baseDictionary, DataDictionary file)
        {
            DataDictionary extended = new DataDictionary(file.DataDictionaryIdVersion, file.DataDictionaryIdIssuer, file.DataDictionaryIdModality, new string[0]);
            foreach (IDataDictionary source in new[] { baseDictionary, file }.Where(d => d != null))
            {
                foreach (IDataObjectTypeDefinition type in source.AllObjectTypeDefinitions)
                    extended.objectTypes[type.Name] = type;
                foreach (IDataObjectTypeDefinition type in (source as IGetNestedObjectTypeDefinition)?.AllNestedObjectTypeDefinitions ?? new ArrayList())
                    extended.nestedTypes[type.Name] = type;
                foreach (IDataAttributeDefinition attribute in source.AllAttributeDefinitions)
                    extended.attributes[attribute.Tag] = attribute;
            }
            return extended;
        }

        public string DataDictionaryIdVersion { get; private set; }
        public string DataDictionaryIdIssuer { get; private set; }
        public string DataDictionaryIdModality { get; private set; }

        public ObjectTypeDefinition DefineObjectType(string name, ObjectTypeDefinition parent = null, ObjectTypeDefinition super = null, bool nested = false)
        {
            ObjectTypeDefinition definition = new ObjectTypeDefinition(name, parent, super);
            (nested ? nestedTypes : objectTypes)[name] = definition;
            return definition;
        }

        public AttributeDefinition DefineAttribute(uint tag, string name = null, int representation = 0, int dicomRepresentation = 0, int minMultiplicity = 1, int maxMultiplicity = 1, params ObjectTypeDefinition[] nestedObjectTypes)
        {
            AttributeDefinition definition = new AttributeDefinition(tag, name ?? tag.ToString("X8"), representation, dicomRepresentation, minMultiplicity, maxMultiplicity, nestedObjectTypes);
            attributes[tag] = definition;
            return definition;
        }

        public bool HasObjectTypeDefinition(string objectType)
        {
            return objectTypes.ContainsKey(objectType);
        }

        public IDataObjectTypeDefinition GetObjectTypeDefinition(string objectType)
        {
            return Find(objectTypes, objectType);
        }

        public bool HasAttributeDefinition(uint tag)
        {
            return attributes.ContainsKey(tag);
        }

        public IDataAttributeDefinition get_AttributeDefinition(uint tag)
        {
            IDataAttributeDefinition definition;
            return attributes.TryGetValue(tag, out definition) ? definition : null;
        }

        public IList AllAttributeDefinitions { get { return new ArrayList(attributes.Values); } }
        public IList AllObjectTypeDefinitions { get { return new ArrayList(objectTypes.Values); } }

        public bool HasNestedObjectTypeDefinition(string objectType)
        {
            return nestedTypes.ContainsKey(objectType);
        }

        public IDataObjectTypeDefinition GetNestedObjectTypeDefinition(string objectType)
        {
            return Find(nestedTypes, objectType);
        }

        public IList AllNestedObjectTypeDefinitions { get { return new ArrayList(nestedTypes.Values); } }

        private static IDataObjectTypeDefinition Find(Dictionary<string, IDataObjectTypeDefinition> types, string objectType)
        {
            IDataObjectTypeDefinition definition;
            return types.TryGetValue(objectType, out definition) ? definition : null;
        }
    }

    /// <summary>
    /// An object type definition: its place in the hierarchy (parent and children), the type it specializes (super,
    /// whose attributes it has too), and for each of its attributes whether it is mandatory (a DICOM type: 1, 2 or 3)
    /// and queryable.
    /// </summary>
    public class ObjectTypeDefinition : IDataObjectTypeDefinition
    {
        private readonly List<ObjectTypeDefinition> children = new List<ObjectTypeDefinition>();
        private readonly SortedDictionary<uint, Tuple<AttributeDefinition, int, bool>> attributes = new SortedDictionary<uint, Tuple<AttributeDefinition, int, bool>>();
        private readonly ObjectTypeDefinition parent, super;

        public ObjectTypeDefinition(string name, ObjectTypeDefinition parent, ObjectTypeDefinition super)
        {
            Name = name;
            this.parent = parent;
            this.super = super;
            if (parent != null)
                parent.children.Add(this);
        }

        public string Name { get; private set; }
        public IDataObjectTypeDefinition Parent { get { return parent; } }
        public IDataObjectTypeDefinition Super { get { return super; } }
        public IList Children { get { return new ArrayList(children); } }

        public ObjectTypeDefinition Add(AttributeDefinition attribute, int mandatoriness, bool queryable)
        {
            attributes[attribute.Tag] = Tuple.Create(attribute, mandatoriness, queryable);
            return this;
        }

        public IList AttributeDefinitions
        {
            get
            {
                ArrayList all = super == null ? new ArrayList() : (ArrayList)super.AttributeDefinitions;
                all.AddRange(attributes.Values.Select(a => a.Item1).ToList());
                return all;
            }
        }

        public bool HasAttributeDefinition(uint tag)
        {
            return attributes.ContainsKey(tag) || (super != null && super.HasAttributeDefinition(tag));
        }

        public int GetMandatoriness(uint tag)
        {
            return UsageOf(tag).Item2;
        }

        public bool GetQueryable(uint tag)
        {
            return UsageOf(tag).Item3;
        }

        private Tuple<AttributeDefinition, int, bool> UsageOf(uint tag)
        {
            Tuple<AttributeDefinition, int, bool> usage;
            if (attributes.TryGetValue(tag, out usage))
                return usage;
            if (super == null)
                throw new NotPresentException("No attribute " + tag.ToString("X8") + " in object type " + Name);
            return super.UsageOf(tag);
        }
    }

    public class AttributeDefinition : IDataAttributeDefinition
    {
        private readonly ObjectTypeDefinition[] nestedObjectTypes;

        public AttributeDefinition(uint tag, string name, int representation, int dicomRepresentation, int minMultiplicity, int maxMultiplicity, ObjectTypeDefinition[] nestedObjectTypes)
        {
            Tag = tag;
            Name = name;
            Representation = representation;
            DICOMRepresentation = dicomRepresentation;
            MinMultiplicity = minMultiplicity;
            MaxMultiplicity = maxMultiplicity;
            this.nestedObjectTypes = nestedObjectTypes;
        }

        public uint Tag { get; private set; }
        public string Name { get; private set; }
        public int Representation { get; private set; }
        public int DICOMRepresentation { get; private set; }
        public int MinMultiplicity { get; private set; }
        public int MaxMultiplicity { get; private set; }
        public IList NestedObjectTypeDefinitions { get { return new ArrayList(nestedObjectTypes); } }
    }
}
