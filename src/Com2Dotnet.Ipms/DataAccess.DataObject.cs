/*
 * Declares the data-object surface as plain .NET interfaces, each carrying a Guid attribute that
 * sets its Type.GUID. Data objects, attributes, values, collections and bulk data pass as raw
 * IntPtr interface pointers, with a ref Guid naming the interface asked for or handed in. Counts,
 * flags, tags and representations pass as ints and come back through out. Batched reads and writes
 * use caller-owned arrays with element counts. The notify interfaces at the end have one method
 * per event and take their pointers without an interface id.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject
{
    /// <summary>
    /// This is tag-keyed access to one data object. Each getter that yields another object writes a
    /// raw pointer through out IntPtr, which PureDotnetWrapperFactory.GetPureDotnetWrapperFor can
    /// turn into a .NET object; a zero pointer gives null there.
    /// </summary>
    [Guid("e5e59ffe-a989-4ccf-88ca-44159914616a")]
    public interface IPMSDataObject
    {
        /// <summary>
        /// riid is passed by reference, so the callee works on the caller's Guid variable itself.
        /// </summary>
        void getAttributeValue(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttributeValue);
        void getAttribute(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttribute);
        /// <summary>
        /// The caller owns ppTags. Since the array is not ref, the callee can only write into its
        /// elements, and two separate counts come back through out.
        /// </summary>
        void getAttributeTags(int nrOfElements, int[] ppTags, out int pActualNrElements, out int pMaxNrElements);
        /// <summary>
        /// The answer comes back as an out int rather than a bool.
        /// </summary>
        void hasAttribute(int Tag, out int pbResult);
        void getAttributes(ref Guid riid, out IntPtr ppIOrderedCollection);
        /// <summary>
        /// Type names travel as strings: getType returns one, while isKindOfType and init take one.
        /// </summary>
        void getType(out string dataObjectType);
        void getNumberOfAttributes(out int pElements);
        void isKindOfType(string type, out int pbResult);
        /// <summary>
        /// initFrom takes its source as an input pointer with its riid, whereas the getters above
        /// return pointers through out.
        /// </summary>
        void initFrom(ref Guid riid, IntPtr ppIDataObject);
        void init(string dataObjectType);
    }

    /// <summary>
    /// Children and the parent come back as raw pointers through out, each requested by a ref Guid;
    /// the counts come back as out ints.
    /// </summary>
    [Guid("de7043f5-2289-4a0a-a7dc-53dcd0611457")]
    public interface IPMSHierarchicalDataObject
    {
        void getChildrenOfType(string type, ref Guid riid, out IntPtr ppIOrderedCollection);
        void getChildren(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getNumberOfChildrenOfType(string dataObjectType, out int pNrElements);
        void getNumberOfChildren(out int pNrElements);
        void getParent(ref Guid riid, out IntPtr ppIHierarchicalDataObject);
    }

    /// <summary>
    /// ROIDs pass as strings through out. save, load and forceLoad take no arguments and return
    /// nothing, so they report back only by throwing.
    /// </summary>
    [Guid("014bc626-212e-4a17-a24d-cb4fc7f8c300")]
    public interface IPMSPersistentDataObject
    {
        void getParentROID(out string roid);
        void save();
        void forceLoad();
        void load();
        void getROID(out string roid);
    }

    /// <summary>
    /// Covers a single attribute: its value comes back as a raw pointer, and its size, element
    /// count, both representation codes and tag as out ints. init takes a tag, and initFrom takes
    /// another attribute's pointer.
    /// </summary>
    [Guid("d94880fc-f799-4383-8784-dbb698a65591")]
    public interface IPMSDataAttribute
    {
        void getValue(ref Guid riid, out IntPtr ppIDataAttributeValue);
        void getSize(out int pSize);
        void getNrOfElements(out int pMultiplicity);
        void getDICOMRepresentation(out int pRepresentation);
        void getPMSRepresentation(out int pRepresentation);
        void getTag(out int pDataAttributeTag);
        void initFrom(ref Guid riid, IntPtr pIDataAttribute);
        void init(int dataAttributeTag);
    }

    [Guid("642a9047-3121-44f7-b6a7-446492bb221c")]
    public interface IPMSDataAttributeValue
    {
        void getNrOfElements(out int pMultiplicity);
        void initFrom(ref Guid riid, IntPtr pIDataAttributeValue);
        /// <summary>
        /// compare takes the other value as an input pointer with its riid and reports the outcome
        /// as an out int.
        /// </summary>
        void compare(ref Guid riid, IntPtr pIDataAttributeValue, out int result);
    }

    [Guid("6c31b45f-96c8-4687-8d63-24c1f9a1da12")]
    public interface IPMSDataObjectFactory
    {
        /// <summary>
        /// The factories return the new object through ref IntPtr, not out. C# requires the
        /// caller's variable to be assigned before the call, for example to IntPtr.Zero, and the
        /// callee may read it as well as replace it.
        /// </summary>
        void createDataObject(string type, ref Guid riid, ref IntPtr ppIDataObject);
    }

    [Guid("43f919a4-eaf4-4ccf-9e29-8327dcb0e062")]
    public interface IPMSDataAttributeFactory
    {
        /// <summary>
        /// The tag, both representation codes and a type string come before the riid.
        /// </summary>
        void createDataAttribute(int Tag, int pmsRepresentation, int dicomRepresentation, string type, ref Guid riid, ref IntPtr ppIDataAttribute);
    }

    [Guid("e4fdb6cc-5c52-4e32-80ed-71055ecbf147")]
    public interface IPMSDataAttributeValueFactory
    {
        /// <summary>
        /// Here pmsRepresentation comes before Tag, the reverse of createDataAttribute, so
        /// positional callers must follow each signature.
        /// </summary>
        void createDataAttributeValue(int pmsRepresentation, int Tag, string type, ref Guid riid, ref IntPtr ppIDataAttributeValue);
    }

    // values: typed attribute values and their arrays

    [Guid("314d6e4f-b1e6-4768-829e-4bb1656c0467")]
    public interface IPMSShort
    {
        /// <summary>
        /// Scalar value interfaces pair setValue with a getValue through out. The C# type fixes the
        /// width: short, int, long, ushort, uint, float, double or string.
        /// </summary>
        void setValue(short valueRenamed);
        void getValue(out short valueRenamed);
    }

    /// <summary>
    /// Array value interfaces share one shape: init takes a length, getCapacity answers through
    /// out, single elements go by index, and ranges are copied between the object and a
    /// caller-owned array.
    /// </summary>
    [Guid("a91694f8-c75b-4199-a33c-7a63c922aa5c")]
    public interface IPMSShortArray
    {
        /// <summary>
        /// Range calls take an end index and a count beside the caller's array, so the array length
        /// is not the only bound passed.
        /// </summary>
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, short[] pValues);
        void setElement(int index, short valueRenamed);
        /// <summary>
        /// getElementsRange fills the caller's array in place, whereas getElement returns one value
        /// through out.
        /// </summary>
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, short[] pValues);
        void getElement(int index, out short pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("c7582d80-d69b-412a-bdeb-7fbb1db2ab51")]
    public interface IPMSLong
    {
        /// <summary>
        /// IPMSLong uses C# int (32 bits) and IPMSHyper below uses long (64 bits), so the C# type
        /// names do not follow the interface names.
        /// </summary>
        void setValue(int valueRenamed);
        void getValue(out int valueRenamed);
    }

    [Guid("7fa806af-b355-4150-8df4-b77acfb5e266")]
    public interface IPMSLongArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, int[] pValues);
        void setElement(int index, int valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, int[] pValues);
        void getElement(int index, out int pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("4a13c4b6-1bde-4a8f-90a2-4d94d1de652f")]
    public interface IPMSHyper
    {
        void setValue(long valueRenamed);
        void getValue(out long valueRenamed);
    }

    [Guid("5cc5d768-7b01-4af0-a49f-14f88168f0bd")]
    public interface IPMSHyperArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, long[] pValues);
        void setElement(int index, long valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, long[] pValues);
        void getElement(int index, out long pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("689b8a95-55f7-4fe6-a755-49ad8e4ff1c5")]
    public interface IPMSUnsignedShort
    {
        /// <summary>
        /// The unsigned variants use ushort and uint, which hold values above short.MaxValue and
        /// int.MaxValue that the signed interfaces cannot.
        /// </summary>
        void setValue(ushort valueRenamed);
        void getValue(out ushort valueRenamed);
    }

    [Guid("0de9ca93-edfc-4164-a5f5-c51c553b54b7")]
    public interface IPMSUnsignedShortArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, ushort[] pValues);
        void setElement(int index, ushort valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, ushort[] pValues);
        void getElement(int index, out ushort pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("034d301f-ad9c-42cc-ac78-d5ed710212fd")]
    public interface IPMSUnsignedLong
    {
        void setValue(uint valueRenamed);
        void getValue(out uint valueRenamed);
    }

    [Guid("942d7e1d-3638-4fe4-94a9-d8d7fa4e162a")]
    public interface IPMSUnsignedLongArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, uint[] pValues);
        void setElement(int index, uint valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, uint[] pValues);
        void getElement(int index, out uint pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("08d35fc3-85f4-4fe6-92ed-07b82894e79a")]
    public interface IPMSFloat
    {
        void setValue(float valueRenamed);
        void getValue(out float valueRenamed);
    }

    [Guid("f7222430-e62e-4c8f-b183-faed4c0261a1")]
    public interface IPMSFloatArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, float[] pValues);
        void setElement(int index, float valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, float[] pValues);
        void getElement(int index, out float pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("db029697-cb33-4fab-80e8-d9da32768bcf")]
    public interface IPMSDouble
    {
        void setValue(double valueRenamed);
        void getValue(out double valueRenamed);
    }

    [Guid("b97b2f82-74e5-4686-89a4-ea23e93dfc67")]
    public interface IPMSDoubleArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, double[] pValues);
        void setElement(int index, double valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, double[] pValues);
        void getElement(int index, out double pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("e11e1985-b512-4839-8177-8c6f01b0c770")]
    public interface IPMSString
    {
        void setValue(string valueRenamed);
        void getValue(out string valueRenamed);
    }

    [Guid("878eaed7-d5f3-4157-b0c3-0d5e5092d711")]
    public interface IPMSStringArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues);
        void setElement(int index, string valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues);
        void getElement(int index, out string pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    [Guid("0f48009c-28a5-4443-b3f5-3bcf2230f4b7")]
    public interface IPMSByteArray
    {
        /// <summary>
        /// Elements are C# byte, unsigned from 0 to 255.
        /// </summary>
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, byte[] pValues);
        void setElement(int index, byte valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, byte[] pValues);
        void getElement(int index, out byte pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    /// <summary>
    /// It has the same members as IPMSString, also on string, so a class implementing both
    /// satisfies each with one setValue and one getValue.
    /// </summary>
    [Guid("3b5e1102-22df-4787-825e-6cb18f710970")]
    public interface IPMSDataROID
    {
        void setValue(string valueRenamed);
        void getValue(out string valueRenamed);
    }

    /// <summary>
    /// It has the same shape as IPMSStringArray, again on string[].
    /// </summary>
    [Guid("855cce12-0824-45c2-91de-a8e2e4272880")]
    public interface IPMSDataROIDArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues);
        void setElement(int index, string valueRenamed);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, string[] pValues);
        void getElement(int index, out string pValue);
        void getCapacity(out int pLength);
        void init(int length);
    }

    /// <summary>
    /// Read access goes by tag, with one method per element type. Each method fills a caller-owned
    /// array of that type and reports two counts through out, while the object and bulk getters
    /// fill IntPtr[] with raw pointers.
    /// </summary>
    [Guid("7325ae8e-498c-4373-b7a2-c58c4b7e225e")]
    public interface IPMSDataObjectReadAccess
    {
        /// <summary>
        /// An IntPtr[] filled here fits PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pointers,
        /// count, className, pureObjects), which resolves the first count pointers;
        /// UtilityConversion.GetBulkDataArray then retypes them.
        /// </summary>
        void getBulkData(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData, out int pActualNrElements, out int pMaxNrElements);
        /// <summary>
        /// For objects, the same path ends in UtilityConversion.GetDataObjectArray, which leaves
        /// null where an entry is not a data object.
        /// </summary>
        void getDataObject(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject, out int pActualNrElements, out int pMaxNrElements);
        /// <summary>
        /// ROIDs and strings both arrive in string[], so only the method called tells them apart.
        /// </summary>
        void getDataROID(int dataAttributeTag, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getString(int dataAttributeTag, int nrOfElements, string[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getDouble(int dataAttributeTag, int nrOfElements, double[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getFloat(int dataAttributeTag, int nrOfElements, float[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getHyper(int dataAttributeTag, int nrOfElements, long[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getUnsignedLong(int dataAttributeTag, int nrOfElements, uint[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getLong(int dataAttributeTag, int nrOfElements, int[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getUnsignedShort(int dataAttributeTag, int nrOfElements, ushort[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getShort(int dataAttributeTag, int nrOfElements, short[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
        void getByte(int dataAttributeTag, int nrOfElements, byte[] pBuffer, out int pActualNrElements, out int pMaxNrElements);
    }

    /// <summary>
    /// Write access by tag mirrors the read side but returns no counts. Each setter also takes
    /// pmsRepresentation and dicomRepresentation, the same pair the attribute factory takes.
    /// </summary>
    [Guid("252729bf-8346-4852-addc-e0d55080feda")]
    public interface IPMSDataObjectWriteAccess
    {
        /// <summary>
        /// Object and bulk setters take an IntPtr[] with one riid for all its entries.
        /// </summary>
        void setBulkData(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr[] ppIBulkData);
        void setDataObject(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr[] ppIDataObject);
        void setDataROID(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, string[] pBuffer);
        void setString(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, string[] pBuffer);
        void setDouble(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, double[] pBuffer);
        void setFloat(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, float[] pBuffer);
        void setHyper(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, long[] pBuffer);
        void setUnsignedLong(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, uint[] pBuffer);
        void setLong(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, int[] pBuffer);
        void setUnsignedShort(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, ushort[] pBuffer);
        void setShort(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, short[] pBuffer);
        void setByte(int dataAttributeTag, int nrOfElements, int pmsRepresentation, int dicomRepresentation, byte[] pBuffer);
    }

    /// <summary>
    /// Attributes are added or removed as input pointers with a riid, not by tag.
    /// </summary>
    [Guid("d002673f-647e-40e3-825b-01c4ed4004e4")]
    public interface IPMSDataObjectModify
    {
        void removeAttribute(ref Guid riid, IntPtr pIDataAttribute);
        void addAttribute(ref Guid riid, IntPtr pIDataAttribute);
    }

    /// <summary>
    /// These work by tag: setAttributeNoValue takes the tag and both representation codes, and
    /// setAttributeValue also takes a value pointer with its riid.
    /// </summary>
    [Guid("f9fcecdd-4736-4c81-9289-28494bfabeea")]
    public interface IPMSDataObjectAttributeModify
    {
        void setAttributeNoValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation);
        void setAttributeValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr pIDataAttributeValue);
    }

    /// <summary>
    /// Per-tag dictionary lookups return names as strings, representations as ints and definitions
    /// as raw pointers, all through out.
    /// </summary>
    [Guid("8bdd5845-9771-429f-a0f7-2e498708b52f")]
    public interface IPMSDataObjectDictionaryAccess
    {
        void getAttributeDefinition(int tag, ref Guid riid, out IntPtr ppIDataAttributeDefinition);
        void getDICOMRepresentation(int tag, out int dicomRepresentation);
        void getName(int tag, out string attributeName);
        void getObjectTypeDefinition(ref Guid riid, out IntPtr ppIDataObjectTypeDefinition);
        void getPMSRepresentation(int tag, out int pmsRepresentation);
    }

    /// <summary>
    /// getDataObjectFactory returns the factory pointer through out and setDataObjectFactory takes
    /// one in, both with a riid.
    /// </summary>
    [Guid("4e453379-e956-4f3d-8817-30c8b1bd30e1")]
    public interface IPMSDataObjectFactoryCtl
    {
        void getDataObjectFactory(ref Guid riid, out IntPtr ppIDataObjectFactory);
        void setDataObjectFactory(ref Guid riid, IntPtr pIDataObjectFactory);
    }

    [Guid("0a72d92d-2d4d-41de-a57b-abc86bc7951b")]
    public interface IPMSTransientState
    {
        void leaveTransientState();
        void enterTransientState();
    }

    /// <summary>
    /// It is like the value arrays, but its elements are object pointers. One riid covers every
    /// element of a range, and getElement returns its pointer through out.
    /// </summary>
    [Guid("fa599a9b-eb2c-487a-af2b-1ab88364e4b2")]
    public interface IPMSDataObjectArray
    {
        void setElementsRange(int beginIndex, int endIndex, int nrOfElements, ref Guid riid, IntPtr[] pIDataObjects);
        void setElement(int index, ref Guid riid, IntPtr dataObject);
        void getElementsRange(int beginIndex, int endIndex, int nrOfElements, ref Guid riid, IntPtr[] pIDataObjects);
        void getElement(int index, ref Guid riid, out IntPtr ppIDataObject);
        void getCapacity(out int pLength);
        void init(int length);
    }

    /// <summary>
    /// It has the same getters as IPMSDataObjectReadAccess without the tag argument, acting on one
    /// attribute, declared in reverse order.
    /// </summary>
    [Guid("27497349-8a69-4a9a-a380-003d0d29fa1e")]
    public interface IPMSDataAttributeReadAccess
    {
        void getByte(int nrOfElements, byte[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getShort(int nrOfElements, short[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getUnsignedShort(int nrOfElements, ushort[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getLong(int nrOfElements, int[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getUnsignedLong(int nrOfElements, uint[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getHyper(int nrOfElements, long[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getFloat(int nrOfElements, float[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getDouble(int nrOfElements, double[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getString(int nrOfElements, string[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getDataROID(int nrOfElements, string[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getDataObject(int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject, out int pActualPMSNrElements, out int pMaxPMSNrElements);
        void getBulkData(int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData, out int pActualPMSNrElements, out int pMaxPMSNrElements);
    }

    /// <summary>
    /// The setters match IPMSDataObjectWriteAccess without the tag and the two representation
    /// codes.
    /// </summary>
    [Guid("96188007-0bb1-4044-af20-3a84a8e1bf6d")]
    public interface IPMSDataAttributeWriteAccess
    {
        void setByte(int nrOfElements, byte[] pBuffer);
        void setShort(int nrOfElements, short[] pBuffer);
        void setUnsignedShort(int nrOfElements, ushort[] pBuffer);
        void setLong(int nrOfElements, int[] pBuffer);
        void setUnsignedLong(int nrOfElements, uint[] pBuffer);
        void setHyper(int nrOfElements, long[] pBuffer);
        void setFloat(int nrOfElements, float[] pBuffer);
        void setDouble(int nrOfElements, double[] pBuffer);
        void setString(int nrOfElements, string[] pBuffer);
        void setDataROID(int nrOfElements, string[] pBuffer);
        void setDataObject(int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject);
        void setBulkData(int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData);
    }

    /// <summary>
    /// setNoValue takes no arguments, while setValue takes a value pointer with its riid.
    /// </summary>
    [Guid("0330df07-663b-49d5-a1b9-f80f91da940f")]
    public interface IPMSDataAttributeModifyValue
    {
        void setNoValue();
        void setValue(ref Guid riid, IntPtr pIDataAttributeValue);
    }

    // event sinks: a method per COM event of the notify snippets

    [Guid("0956f375-5a0b-486e-b3e8-23f599a516ae")]
    public interface IPMSDataObjectNotify
    {
        /// <summary>
        /// Event methods take pointers as bare IntPtr with no interface id beside them. If such an
        /// interface is an events row's ComInterface, its Guid is the IID PureDotnetAggregate
        /// passes to FindConnectionPoint.
        /// </summary>
        void onDataUpdated(IntPtr pIDataObject);
        void onDataDeleted(IntPtr pIDataObject);
    }

    /// <summary>
    /// Added, removed and changed each get a method taking the data object pointer and the
    /// attribute pointer.
    /// </summary>
    [Guid("ec57d15e-e23c-4724-bd57-2ba96187cc4e")]
    public interface IPMSDataAttributeNotify
    {
        void onDataAttributeAdded(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeChanged(IntPtr pIDataObject, IntPtr pIDataAttribute);
    }

    /// <summary>
    /// These are the transient counterparts of IPMSDataAttributeNotify, with the same parameters.
    /// </summary>
    [Guid("e62146f0-0fb2-41dd-a2cc-95f52ae9979a")]
    public interface IPMSDataAttributeTransientNotify
    {
        void onDataAttributeTransientAdded(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeTransientRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeTransientChanged(IntPtr pIDataObject, IntPtr pIDataAttribute);
    }

    /// <summary>
    /// Nested-object events put the tag, as an int, between the owning object pointer and the
    /// nested object pointer.
    /// </summary>
    [Guid("270645c1-223a-4909-aba0-b058719f8543")]
    public interface IPMSNestedDataObjectNotify
    {
        void onNestedDataObjectAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
    }

    /// <summary>
    /// These are the transient counterparts of IPMSNestedDataObjectNotify, with the same three
    /// parameters.
    /// </summary>
    [Guid("687564c5-69e1-4c56-a46d-bae1f246d6fb")]
    public interface IPMSNestedDataObjectTransientNotify
    {
        void onNestedDataObjectTransientAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectTransientRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectTransientChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
    }
}
