using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    public interface IDataObject
    {
        IDataAttributeValue GetAttributeValue(uint tag);
        IDataAttribute GetAttribute(uint tag);
        bool HasAttribute(uint tag);
        bool IsKindOfType(string anObjectType);
        void InitFrom(IDataObject dataObject);
        void Init(string dataObjectType);
        int NumberOfAttributes { get; }
        string Type { get; }
        IList Attributes { get; }
        uint[] AttributeTags { get; }
    }

    public interface IHierarchicalDataObject
    {
        IList GetChildrenOfType(string dataObjectType);
        int GetNumberOfChildrenOfType(string dataObjectType);
        IHierarchicalDataObject Parent { get; }
        int NumberOfChildren { get; }
        IList Children { get; }
    }

    public interface IPersistentDataObject
    {
        void Save();
        void ForceLoad();
        void Load();
        string ROID { get; }
        string ParentROID { get; }
    }

    public interface IDataAttribute
    {
        void InitFrom(IDataAttribute dataAttribute);
        void Init(uint tag);
        uint Tag { get; }
        int PMSRepresentation { get; }
        int DICOMRepresentation { get; }
        int NrOfElements { get; }
        int Size { get; }
        IDataAttributeValue Value { get; }
    }

    public enum CompareResult
    {
        Less = -1,
        Equal = 0,
        Greater = 1
    }

    public interface IDataAttributeValue
    {
        void InitFrom(IDataAttributeValue val);
        CompareResult Compare(IDataAttributeValue compareValue);
        int NrOfElements { get; }
    }

    public interface IDataObjectFactory
    {
        IDataObject CreateDataObject(string type);
    }

    public interface IDataAttributeFactory
    {
        IDataAttribute CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType);
    }

    public interface IDataAttributeValueFactory
    {
        IDataAttributeValue CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType);
    }

    public interface IDataAttributeReadAccess
    {
        byte[] Byte { get; }
        short[] Int16 { get; }
        ushort[] UInt16 { get; }
        int[] Int32 { get; }
        uint[] UInt32 { get; }
        long[] Int64 { get; }
        float[] Single { get; }
        double[] Double { get; }
        string[] String { get; }
        string[] DataROID { get; }
        IDataObject[] DataObject { get; }
        IBulkData[] BulkData { get; }
    }

    public interface IDataAttributeWriteAccess
    {
        byte[] Byte { set; }
        short[] Int16 { set; }
        ushort[] UInt16 { set; }
        int[] Int32 { set; }
        uint[] UInt32 { set; }
        long[] Int64 { set; }
        float[] Single { set; }
        double[] Double { set; }
        string[] String { set; }
        string[] DataROID { set; }
        IDataObject[] DataObject { set; }
        IBulkData[] BulkData { set; }
    }

    public interface IDataAttributeModifyValue
    {
        void SetNoValue();
        IDataAttributeValue Value { set; }
    }

    /// <summary>A data object was updated or deleted.</summary>
    public delegate void DataObjectEventHandler(IDataObject dataObject);

    public interface IDataObjectEvents
    {
        event DataObjectEventHandler DataUpdated;
        event DataObjectEventHandler DataDeleted;
    }

    /// <summary>An attribute (or a transient attribute) of a data object was added, changed or removed.</summary>
    public delegate void DataAttributeEventHandler(IDataObject dataObject, IDataAttribute dataAttribute);

    /// <summary>A data object nested in the attribute of tag (or a transient one) was added, changed or removed.</summary>
    public delegate void NestedDataObjectEventHandler(IDataObject dataObject, uint tag, IDataObject nestedDataObject);

    public interface IActiveDataObjectEvents
    {
        event DataAttributeEventHandler DataAttributeAdded;
        event DataAttributeEventHandler DataAttributeRemoved;
        event DataAttributeEventHandler DataAttributeChanged;
        event DataAttributeEventHandler DataAttributeTransientAdded;
        event DataAttributeEventHandler DataAttributeTransientRemoved;
        event DataAttributeEventHandler DataAttributeTransientChanged;
        event NestedDataObjectEventHandler NestedDataObjectAdded;
        event NestedDataObjectEventHandler NestedDataObjectRemoved;
        event NestedDataObjectEventHandler NestedDataObjectChanged;
        event NestedDataObjectEventHandler NestedDataObjectTransientAdded;
        event NestedDataObjectEventHandler NestedDataObjectTransientRemoved;
        event NestedDataObjectEventHandler NestedDataObjectTransientChanged;
    }
}
