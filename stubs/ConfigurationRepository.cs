// Stand-in for the platform's native configuration repository (the COM class that HKLM\SOFTWARE\PMS\MIP\ConfigRepository
// names by its CLSID), with an in-memory data layer: data objects, data attributes and attribute values made from the
// caller's input, a repository connection with a root object, and a data dictionary that holds its ids.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    [Guid("0cf9dd93-4bf2-4863-b099-442d5d1c9811")]
    public class ConfigurationRepository : IDataObjectFactory, IDataAttributeFactory, IDataAttributeValueFactory, IDataRepository, IGetDataDictionary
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
            if (!dictionary.HasObjectTypeDefinition(type))
                throw new NotPresentException("No object type " + type + " in dictionary " + dictionary.DataDictionaryIdVersion);
            return new DataObject(type);
        }

        public IDataAttribute CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType)
        {
            return new DataAttribute(tag, pmsRepresentation, dicomRepresentation, new DataAttributeValue(pmsRepresentation, tag));
        }

        public IDataAttributeValue CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType)
        {
            return new DataAttributeValue(pmsRepresentation, tag);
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
        private ConfigurationRepository repository;
        private readonly DataObject root = new DataObject("Root");

        public RepositoryConnection(ConfigurationRepository repository)
        {
            this.repository = repository;
        }

        public IHierarchicalDataObject Root
        {
            get
            {
                if (repository == null)
                    throw new FailException("The repository connection is closed");
                return root;
            }
        }

        public void CloseRepositoryConnection()
        {
            if (repository != null)
                repository.OpenConnections--;
            repository = null;
        }
    }

    /// <summary>A data object: its type and its attributes by tag; a hierarchy of its own children.</summary>
    public partial class DataObject : IDataObject, IHierarchicalDataObject
    {
        private readonly SortedDictionary<uint, IDataAttribute> attributes = new SortedDictionary<uint, IDataAttribute>();
        private readonly List<DataObject> children = new List<DataObject>();

        public DataObject(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }
        public DataObject ParentObject { get; private set; }

        public void Add(IDataAttribute attribute)
        {
            attributes[attribute.Tag] = attribute;
        }

        public void AddChild(DataObject child)
        {
            child.ParentObject = this;
            children.Add(child);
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

    public class DataAttribute : IDataAttribute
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
        public IDataAttributeValue Value { get; private set; }
        public int NrOfElements { get { return Value.NrOfElements; } }
        public int Size { get { return Value.NrOfElements; } }

        public void Init(uint tag)
        {
            Tag = tag;
        }

        public void InitFrom(IDataAttribute dataAttribute)
        {
            Tag = dataAttribute.Tag;
            PMSRepresentation = dataAttribute.PMSRepresentation;
            DICOMRepresentation = dataAttribute.DICOMRepresentation;
            Value.InitFrom(dataAttribute.Value);
        }
    }

    /// <summary>An attribute value: the elements of one representation, compared element by element.</summary>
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

        public void InitFrom(IDataAttributeValue val)
        {
            DataAttributeValue other = (DataAttributeValue)val;
            PMSRepresentation = other.PMSRepresentation;
            Elements.Clear();
            Elements.AddRange(other.Elements);
        }

        public CompareResult Compare(IDataAttributeValue compareValue)
        {
            List<object> other = ((DataAttributeValue)compareValue).Elements;
            for (int i = 0; i < Math.Min(Elements.Count, other.Count); i++)
            {
                int order = Comparer.Default.Compare(Elements[i], other[i]);
                if (order != 0)
                    return order < 0 ? CompareResult.Less : CompareResult.Greater;
            }
            return (CompareResult)Math.Sign(Elements.Count.CompareTo(other.Count));
        }
    }

    /// <summary>The data dictionary: its ids, the object types and attribute tags it defines.</summary>
    public class DataDictionary : IDataDictionary
    {
        private readonly HashSet<string> objectTypes;
        private readonly HashSet<uint> attributeTags = new HashSet<uint>();

        public DataDictionary(string version, string issuer, string modality, IEnumerable<string> objectTypes)
        {
            DataDictionaryIdVersion = version;
            DataDictionaryIdIssuer = issuer;
            DataDictionaryIdModality = modality;
            this.objectTypes = new HashSet<string>(objectTypes);
        }

        public string DataDictionaryIdVersion { get; private set; }
        public string DataDictionaryIdIssuer { get; private set; }
        public string DataDictionaryIdModality { get; private set; }

        public void DefineAttribute(uint tag)
        {
            attributeTags.Add(tag);
        }

        public bool HasObjectTypeDefinition(string objectType)
        {
            return objectTypes.Contains(objectType);
        }

        public bool HasAttributeDefinition(uint tag)
        {
            return attributeTags.Contains(tag);
        }

        // Type and attribute definitions are not held by this stand-in.
        public IDataObjectTypeDefinition GetObjectTypeDefinition(string objectType) { throw new NotSupportedException(); }
        public IList AllAttributeDefinitions { get { throw new NotSupportedException(); } }
        public IList AllObjectTypeDefinitions { get { throw new NotSupportedException(); } }
        public IDataAttributeDefinition get_AttributeDefinition(uint index) { throw new NotSupportedException(); }
    }
}
