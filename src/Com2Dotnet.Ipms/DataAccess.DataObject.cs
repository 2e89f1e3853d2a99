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
        void onDataUpdated(IntPtr pIDataObject);
        void onDataDeleted(IntPtr pIDataObject);
    }

    [Guid("ec57d15e-e23c-4724-bd57-2ba96187cc4e")]
    public interface IPMSDataAttributeNotify
    {
        void onDataAttributeAdded(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeChanged(IntPtr pIDataObject, IntPtr pIDataAttribute);
    }

    [Guid("e62146f0-0fb2-41dd-a2cc-95f52ae9979a")]
    public interface IPMSDataAttributeTransientNotify
    {
        void onDataAttributeTransientAdded(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeTransientRemoved(IntPtr pIDataObject, IntPtr pIDataAttribute);
        void onDataAttributeTransientChanged(IntPtr pIDataObject, IntPtr pIDataAttribute);
    }

    [Guid("270645c1-223a-4909-aba0-b058719f8543")]
    public interface IPMSNestedDataObjectNotify
    {
        void onNestedDataObjectAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
    }

    [Guid("687564c5-69e1-4c56-a46d-bae1f246d6fb")]
    public interface IPMSNestedDataObjectTransientNotify
    {
        void onNestedDataObjectTransientAdded(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectTransientRemoved(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
        void onNestedDataObjectTransientChanged(IntPtr pIDataObject, int dataAttributeTag, IntPtr pINestedDataObject);
    }
}
