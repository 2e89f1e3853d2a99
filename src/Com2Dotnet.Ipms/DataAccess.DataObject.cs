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

    [Guid("7325ae8e-498c-4373-b7a2-c58c4b7e225e")]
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
}
