/*
 * Declares the interfaces for reading a data dictionary: object type definitions, attribute
 * definitions keyed by an int tag, and how they nest. A dictionary comes from
 * IPMSDataDictionaryFactory or IPMSGetDataDictionary. From it the caller reaches object type
 * definitions, then their attribute definitions, and from an attribute its nested object types
 * again, so the model can be walked as a tree. Every object handed back is a raw IntPtr for the
 * interface named in the riid passed with it, and yes/no answers come back as int out values.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels
{
    [Guid("69d116ed-3b3d-42df-832c-69a30a7aa4be")]
    public interface IPMSGetDataDictionary
    {
        /// <summary>
        /// Unlike the other getters here, the pointer is passed by ref rather than out, so the
        /// caller supplies an initial value.
        /// </summary>
        void getDictionary(ref Guid riid, ref IntPtr ppIDataDictionary);
        void getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality);
    }

    [Guid("1ec6fc9f-21fd-4c86-ad84-1790cb7e5cb0")]
    public interface IPMSDataDictionary
    {
        void getObjectTypeDefinition(string objectType, ref Guid riid, out IntPtr ppIDataObjectDefinition);
        void getAllObjectTypeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection);
        /// <summary>
        /// Object types are looked up by string name, while attributes (the next members) are
        /// looked up by int tag.
        /// </summary>
        void hasObjectTypeDefinition(string dataObjectType, out int pbResult);
        void getAttributeDefinition(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataAttributeDefinition);
        void getAllAttributeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection);
        void hasAttributeDefinition(int dataAttributeTag, out int pbResult);
        void getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality);
    }

    [Guid("56d1418d-1fa9-4ca6-8970-1845bcbce799")]
    public interface IPMSDataObjectTypeDefinition
    {
        void getMandatoriness(int dataAttributeTag, out int pbResult);
        void getQueryable(int dataAttributeTag, out int pbResult);
        void getAttributeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection);
        void hasAttributeDefinition(int dataAttributeTag, out int pbResult);
        /// <summary>
        /// getSuper and getParent each return one definition of the same kind through separate
        /// calls, while getChildren returns several in an ordered collection.
        /// </summary>
        void getSuper(ref Guid riid, out IntPtr ppIDataObjectTypeDefinition);
        void getChildren(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getParent(ref Guid riid, out IntPtr ppIDataObjectTypeDefinition);
        void getName(out string pObjectType);
    }

    [Guid("2b92c3bd-f8f3-4582-9660-6869e240f130")]
    public interface IPMSDataAttributeDefinition
    {
        void getNestedObjectTypeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getMaxMultiplicity(out int pMultiplicity);
        void getMinMultiplicity(out int pMultiplicity);
        void getDICOMRepresentation(out int pDICOMRep);
        void getPMSRepresentation(out int pPMSRep);
        void getName(out string pDataAttributeName);
        void getTag(out int pDataAttributeTag);
    }

    [Guid("ccbfb8ee-4cab-45a5-b41f-3edc853410ec")]
    public interface IPMSDataDictionaryFactory
    {
        void createDataDictionary(string directoryName, string fileName, ref Guid riid, out IntPtr ppIDataObjectDictionary);
        /// <summary>
        /// Takes an existing dictionary pointer, named by riid1, as its base and returns the new
        /// dictionary for riid2.
        /// </summary>
        void createExtendedDataDictionary(string directoryName, string fileName, ref Guid riid1, IntPtr pIDataObjectDictionary, ref Guid riid2, out IntPtr ppIDataObjectDictionary);
    }

    [Guid("5eb66fc0-12f0-435e-a53b-aac5d58f8991")]
    public interface IPMSGetNestedObjectTypeDefinition
    {
        void hasNestedObjectTypeDefinition(string dataObjectType, out int pbResult);
        void getAllNestedObjectTypeDefinitions(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getNestedObjectTypeDefinition(string objectType, ref Guid riid, out IntPtr ppIDataObjectTypeDefinition);
    }
}
