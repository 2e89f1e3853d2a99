/*
 * Declares the data-object model: objects hold attributes keyed by uint tag, and each attribute
 * holds a value. Factories, typed scalar and array value interfaces, per-type read and write
 * access by tag, dictionary lookups and change events are declared alongside. Values are reached
 * either through IDataAttributeValue or through arrays of a fixed element type. Several lists come
 * back as non-generic IList, whose elements need a cast.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    /// <summary>
    /// Lookups here key on the uint tag. AttributeTags returns uint[], and
    /// NativeUtilities.Copy.UInt32sToInt32s copies such tags into an int[] bit for bit, so
    /// 0x80000000 becomes -2147483648.
    /// </summary>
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
        /// <summary>
        /// Attributes is a non-generic IList, so each element comes back as object and must be cast
        /// before use.
        /// </summary>
        IList Attributes { get; }
        uint[] AttributeTags { get; }
    }

    public interface IHierarchicalDataObject
    {
        /// <summary>
        /// GetChildrenOfType and Children return non-generic IList, while the two count members
        /// return int. Parent is of this same interface type, so a caller can step upward from
        /// child to parent.
        /// </summary>
        IList GetChildrenOfType(string dataObjectType);
        int GetNumberOfChildrenOfType(string dataObjectType);
        IHierarchicalDataObject Parent { get; }
        int NumberOfChildren { get; }
        IList Children { get; }
    }

    /// <summary>
    /// This interface does not derive from IDataObject, so persistence is reached by casting to it,
    /// which succeeds only if the object implements it. ROID and ParentROID are plain strings, the
    /// type IDICOMROIDToFileName takes.
    /// </summary>
    public interface IPersistentDataObject
    {
        void Save();
        void ForceLoad();
        void Load();
        string ROID { get; }
        string ParentROID { get; }
    }

    /// <summary>
    /// Size here is an int, while IBulkData.Size is a long. PMSRepresentation and
    /// DICOMRepresentation are ints, matching the representation parameters of the factories and of
    /// the Set methods.
    /// </summary>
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

    /// <summary>
    /// The members follow the usual sign convention. An int comparison result can be passed through
    /// Math.Sign and then cast, so a CompareTo result of 7 becomes 1, which is Greater.
    /// </summary>
    public enum CompareResult
    {
        Less = -1,
        Equal = 0,
        Greater = 1
    }

    /// <summary>
    /// IBulkData and IDataObjectArray extend this interface and so inherit InitFrom, Compare and
    /// NrOfElements. The scalar and other array value interfaces below do not extend it, so
    /// reaching their Value from here needs a cast.
    /// </summary>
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
        /// <summary>
        /// The parameter order here is tag, pms, dicom, objectType. The value factory below uses a
        /// different order, so match the arguments by position carefully.
        /// </summary>
        IDataAttribute CreateDataAttribute(uint tag, int pmsRepresentation, int dicomRepresentation, string objectType);
    }

    public interface IDataAttributeValueFactory
    {
        /// <summary>
        /// Here the tag comes second. Because int literals convert implicitly to uint,
        /// CreateDataAttributeValue(5, 10, type) compiles with the two numbers in either order, so
        /// a swap goes unnoticed by the compiler.
        /// </summary>
        IDataAttributeValue CreateDataAttributeValue(int pmsRepresentation, uint tag, string objectType);
    }

    // values: typed attribute values and their arrays

    public interface IInt16
    {
        short Value { get; set; }
    }

    /// <summary>
    /// This interface offers both an indexer and get_Element/set_Element. The indexer compiles to
    /// get_Item/set_Item, so an implementer must provide both pairs as separate members.
    /// </summary>
    public interface IInt16Array
    {
        void SetElementsRange(int beginIndex, int endIndex, short[] rangeValues);
        short[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        short this[int index] { get; set; }
        short get_Element(int index);
        void set_Element(int index, short value);
    }

    public interface IInt32
    {
        int Value { get; set; }
    }

    public interface IInt32Array
    {
        void SetElementsRange(int beginIndex, int endIndex, int[] rangeValues);
        int[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        int this[int index] { get; set; }
        int get_Element(int index);
        void set_Element(int index, int value);
    }

    public interface IInt64
    {
        long Value { get; set; }
    }

    public interface IInt64Array
    {
        void SetElementsRange(int beginIndex, int endIndex, long[] rangeValues);
        long[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        long this[int index] { get; set; }
        long get_Element(int index);
        void set_Element(int index, long value);
    }

    public interface IUInt16
    {
        ushort Value { get; set; }
    }

    /// <summary>
    /// Unlike IInt16Array and IUInt32Array, this interface has no get_Element or set_Element, so
    /// element access goes through the indexer only.
    /// </summary>
    public interface IUInt16Array
    {
        void SetElementsRange(int beginIndex, int endIndex, ushort[] rangeValues);
        ushort[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        ushort this[int index] { get; set; }
    }

    public interface IUInt32
    {
        uint Value { get; set; }
    }

    public interface IUInt32Array
    {
        void SetElementsRange(int beginIndex, int endIndex, uint[] rangeValues);
        uint[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        uint this[int index] { get; set; }
        uint get_Element(int index);
        void set_Element(int index, uint value);
    }

    public interface ISingle
    {
        float Value { get; set; }
    }

    /// <summary>
    /// Like IUInt16Array, this interface allows element access by indexer only.
    /// </summary>
    public interface ISingleArray
    {
        void SetElementsRange(int beginIndex, int endIndex, float[] rangeValues);
        float[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        float this[int index] { get; set; }
    }

    public interface IDouble
    {
        double Value { get; set; }
    }

    /// <summary>
    /// Element access here is by indexer only, as in ISingleArray.
    /// </summary>
    public interface IDoubleArray
    {
        void SetElementsRange(int beginIndex, int endIndex, double[] rangeValues);
        double[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        double this[int index] { get; set; }
    }

    public interface IString
    {
        string Value { get; set; }
    }

    /// <summary>
    /// This interface has no get_Element or set_Element either, so strings are reached by indexer
    /// or by range.
    /// </summary>
    public interface IStringArray
    {
        void SetElementsRange(int beginIndex, int endIndex, string[] rangeValues);
        string[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        string this[int index] { get; set; }
    }

    /// <summary>
    /// Init takes length where the other array interfaces take n. Both the indexer and
    /// get_Element/set_Element are offered.
    /// </summary>
    public interface IByteArray
    {
        void SetElementsRange(int beginIndex, int endIndex, byte[] rangeValues);
        byte[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int length);
        int Capacity { get; }
        byte this[int index] { get; set; }
        byte get_Element(int index);
        void set_Element(int index, byte value);
    }

    public interface IDataROID
    {
        string Value { get; set; }
    }

    /// <summary>
    /// Holds ROIDs as plain strings, the same element type that GetDataROID and SetDataROID use for
    /// a tag.
    /// </summary>
    public interface IDataROIDArray
    {
        void SetElementsRange(int beginIndex, int endIndex, string[] rangeValues);
        string[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        string this[int index] { get; set; }
        string get_Element(int index);
        void set_Element(int index, string value);
    }

    /// <summary>
    /// This interface extends IDataObject, so one reference gives both attribute lookup and these
    /// typed getters. Each getter returns an array of its named type for the tag, mirroring the
    /// array taken by the matching Set method of IDataObjectWriteAccess.
    /// </summary>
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

    /// <summary>
    /// Each setter takes the tag, both representation codes and a whole array, so a single value
    /// must be wrapped, as in new int[] { 42 }. RemoveTag needs only the tag.
    /// </summary>
    public interface IDataObjectWriteAccess : IDataObject
    {
        void RemoveTag(uint tag);
        void SetBulkData(uint tag, int pmsRepresentation, int dicomRepresentation, IBulkData[] values);
        void SetDataObject(uint tag, int pmsRepresentation, int dicomRepresentation, IDataObject[] values);
        void SetDataROID(uint tag, int pmsRepresentation, int dicomRepresentation, string[] values);
        void SetString(uint tag, int pmsRepresentation, int dicomRepresentation, string[] values);
        void SetDouble(uint tag, int pmsRepresentation, int dicomRepresentation, double[] values);
        void SetSingle(uint tag, int pmsRepresentation, int dicomRepresentation, float[] values);
        void SetInt64(uint tag, int pmsRepresentation, int dicomRepresentation, long[] values);
        void SetUInt32(uint tag, int pmsRepresentation, int dicomRepresentation, uint[] values);
        void SetInt32(uint tag, int pmsRepresentation, int dicomRepresentation, int[] values);
        void SetUInt16(uint tag, int pmsRepresentation, int dicomRepresentation, ushort[] values);
        void SetInt16(uint tag, int pmsRepresentation, int dicomRepresentation, short[] values);
        void SetByte(uint tag, int pmsRepresentation, int dicomRepresentation, byte[] values);
    }

    /// <summary>
    /// This interface works on whole IDataAttribute objects. IDataObjectAttributeModify below works
    /// by tag and representation codes, with or without a value.
    /// </summary>
    public interface IDataObjectModify
    {
        void RemoveAttribute(IDataAttribute attribute);
        void AddAttribute(IDataAttribute attribute);
    }

    public interface IDataObjectAttributeModify
    {
        void SetAttributeNoValue(uint tag, int pmsRepresentation, int dicomRepresentation);
        void SetAttributeValue(uint tag, int pmsRepresentation, int dicomRepresentation, IDataAttributeValue val);
    }

    /// <summary>
    /// Maps a tag to its definition, two int representation codes and a name string. It also
    /// exposes the object's own type definition.
    /// </summary>
    public interface IDataObjectDictionaryAccess
    {
        IDataAttributeDefinition GetAttributeDefinition(uint tag);
        int GetDICOMRepresentation(uint tag);
        string GetName(uint tag);
        int GetPMSRepresentation(uint tag);
        IDataObjectTypeDefinition ObjectTypeDefinition { get; }
    }

    public interface IDataObjectFactoryCtl
    {
        /// <summary>
        /// The factory can be both read and replaced through this property.
        /// </summary>
        IDataObjectFactory DataObjectFactory { get; set; }
    }

    public interface ITransientState
    {
        void Leave();
        void Enter();
    }

    /// <summary>
    /// Unlike the other typed array interfaces, this one extends IDataAttributeValue. It can
    /// therefore be passed straight to IDataObjectAttributeModify.SetAttributeValue or
    /// IDataAttributeModifyValue.Value.
    /// </summary>
    public interface IDataObjectArray : IDataAttributeValue
    {
        void SetElementsRange(int beginIndex, int endIndex, IDataObject[] rangeValues);
        IDataObject[] GetElementsRange(int beginIndex, int endIndex);
        void Init(int n);
        int Capacity { get; }
        IDataObject this[int index] { get; set; }
        IDataObject get_Element(int index);
        void set_Element(int index, IDataObject value);
    }

    /// <summary>
    /// This interface and IDataAttributeWriteAccess mirror each other with the same twelve array
    /// properties. The write side is set-only, so reading a value back needs a cast to this
    /// interface.
    /// </summary>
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

    /// <summary>
    /// Value is set-only here; it is read back through IDataAttribute.Value. SetNoValue takes no
    /// arguments.
    /// </summary>
    public interface IDataAttributeModifyValue
    {
        void SetNoValue();
        IDataAttributeValue Value { set; }
    }

    /// <summary>A data object was updated or deleted.</summary>
    public delegate void DataObjectEventHandler(IDataObject dataObject);

    /// <summary>
    /// A handler added with += is held by the publisher until -= removes it, which keeps the
    /// handler's target object alive that long.
    /// </summary>
    public interface IDataObjectEvents
    {
        event DataObjectEventHandler DataUpdated;
        event DataObjectEventHandler DataDeleted;
    }

    /// <summary>An attribute (or a transient attribute) of a data object was added, changed or removed.</summary>
    public delegate void DataAttributeEventHandler(IDataObject dataObject, IDataAttribute dataAttribute);

    /// <summary>A data object nested in the attribute of tag (or a transient one) was added, changed or removed.</summary>
    public delegate void NestedDataObjectEventHandler(IDataObject dataObject, uint tag, IDataObject nestedDataObject);

    /// <summary>
    /// The twelve events form two groups of six. Attribute events pass the object and the
    /// IDataAttribute, and nested-object events pass the object, the uint tag and the nested
    /// IDataObject. Each group covers added, removed and changed, in a plain and a transient form.
    /// </summary>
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
