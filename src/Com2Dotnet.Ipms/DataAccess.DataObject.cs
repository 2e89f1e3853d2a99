using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject
{
    [Guid("e5e59ffe-a989-4ccf-88ca-44159914616a")]
    public interface IPMSDataObject
    {
        void getAttributeValue(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttributeValue);
        void getAttribute(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttribute);
        void getAttributeTags(int nrOfElements, int[] ppTags, out int pActualNrElements, out int pMaxNrElements);
        void hasAttribute(int Tag, out int pbResult);
        void getAttributes(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getType(out string dataObjectType);
        void getNumberOfAttributes(out int pElements);
        void isKindOfType(string type, out int pbResult);
        void initFrom(ref Guid riid, IntPtr ppIDataObject);
        void init(string dataObjectType);
    }

    [Guid("de7043f5-2289-4a0a-a7dc-53dcd0611457")]
    public interface IPMSHierarchicalDataObject
    {
        void getChildrenOfType(string type, ref Guid riid, out IntPtr ppIOrderedCollection);
        void getChildren(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getNumberOfChildrenOfType(string dataObjectType, out int pNrElements);
        void getNumberOfChildren(out int pNrElements);
        void getParent(ref Guid riid, out IntPtr ppIHierarchicalDataObject);
    }

    [Guid("014bc626-212e-4a17-a24d-cb4fc7f8c300")]
    public interface IPMSPersistentDataObject
    {
        void getParentROID(out string roid);
        void save();
        void forceLoad();
        void load();
        void getROID(out string roid);
    }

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
        void compare(ref Guid riid, IntPtr pIDataAttributeValue, out int result);
    }

    [Guid("6c31b45f-96c8-4687-8d63-24c1f9a1da12")]
    public interface IPMSDataObjectFactory
    {
        void createDataObject(string type, ref Guid riid, ref IntPtr ppIDataObject);
    }

    [Guid("43f919a4-eaf4-4ccf-9e29-8327dcb0e062")]
    public interface IPMSDataAttributeFactory
    {
        void createDataAttribute(int Tag, int pmsRepresentation, int dicomRepresentation, string type, ref Guid riid, ref IntPtr ppIDataAttribute);
    }

    [Guid("e4fdb6cc-5c52-4e32-80ed-71055ecbf147")]
    public interface IPMSDataAttributeValueFactory
    {
        void createDataAttributeValue(int pmsRepresentation, int Tag, string type, ref Guid riid, ref IntPtr ppIDataAttributeValue);
    }

    [Guid("fe0b59e3-1791-412f-8698-bf0482753f13")]
    public interface IPMSDataObjectReadAccess
    {
        void getBulkData(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData, out int pActualNrElements, out int pMaxNrElements);
        void getDataObject(int dataAttributeTag, int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject, out int pActualNrElements, out int pMaxNrElements);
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

    [Guid("252729bf-8346-4852-addc-e0d55080feda")]
    public interface IPMSDataObjectWriteAccess
    {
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

    [Guid("d002673f-647e-40e3-825b-01c4ed4004e4")]
    public interface IPMSDataObjectModify
    {
        void removeAttribute(ref Guid riid, IntPtr pIDataAttribute);
        void addAttribute(ref Guid riid, IntPtr pIDataAttribute);
    }

    [Guid("f9fcecdd-4736-4c81-9289-28494bfabeea")]
    public interface IPMSDataObjectAttributeModify
    {
        void setAttributeNoValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation);
        void setAttributeValue(int dataAttributeTag, int pmsRepresentation, int dicomRepresentation, ref Guid riid, IntPtr pIDataAttributeValue);
    }

    [Guid("8bdd5845-9771-429f-a0f7-2e498708b52f")]
    public interface IPMSDataObjectDictionaryAccess
    {
        void getAttributeDefinition(int tag, ref Guid riid, out IntPtr ppIDataAttributeDefinition);
        void getDICOMRepresentation(int tag, out int dicomRepresentation);
        void getName(int tag, out string attributeName);
        void getObjectTypeDefinition(ref Guid riid, out IntPtr ppIDataObjectTypeDefinition);
        void getPMSRepresentation(int tag, out int pmsRepresentation);
    }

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
}
