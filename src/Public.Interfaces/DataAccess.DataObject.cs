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

    public interface IDataObjectReadAccess : IDataObject
    {
        IBulkData[] GetBulkData(uint tag);
        IDataObject[] GetDataObject(uint tag);
        string[] GetDataROID(uint tag);
        string[] GetString(uint tag);
        double[] GetDouble(uint tag);
        float[] GetSingle(uint tag);
        long[] GetInt64(uint tag);
        uint[] GetUInt32(uint tag);
        int[] GetInt32(uint tag);
        ushort[] GetUInt16(uint tag);
        short[] GetInt16(uint tag);
        byte[] GetByte(uint tag);
    }
}
