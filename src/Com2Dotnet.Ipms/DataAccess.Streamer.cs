/*
 * Declares the interfaces that write data objects to a sequential stream, read them back, and
 * control how they are encoded. Output and input streams each take the stream pointer first and
 * the object second, in persistent, hierarchical and plain data object forms. Their Ctl and
 * settings interfaces set a dictionary, a data object factory for reading, and flags such as tag
 * numbers, attribute names, DICOM or PMS representation and hex for bulk data. Flags are both
 * passed in and read back as ints.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer
{
    [Guid("14906396-ced6-4135-8018-70ea90d2f47a")]
    public interface IPMSDataObjectOutputStream
    {
        void writePersistentDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIPersistentDataObject);
        void writeHierarchicalDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIHierarchicalDataObject);
        void writeDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIDataObject);
    }

    [Guid("16a8c67e-f35f-4238-8f87-a3228b30b83a")]
    public interface IPMSDataObjectOutputStreamSettings
    {
        /// <summary>
        /// Each flag pairs an is-getter with a setter, and both carry an int.
        /// </summary>
        void isWritingPMSRepresentation(out int pIsWritingPMSRepresentation);
        void setWritePMSRepresentation(int writePMSrepresentation);
        void isWritingTagNumber(out int pIsWritingTagNumber);
        void setWriteTagNumber(int writeTagNumber);
    }

    [Guid("91feafcc-2700-452a-a1ab-6c1af0308905")]
    public interface IPMSDataObjectOutputStreamCtl
    {
        void isWritingDICOMRepresentation(out int pIsWritingDICOMRepresentation);
        void isWritingAttributeNames(out int pIsWritingAttributeNames);
        void isUsingHexForBulk(out int pIsUsingHex);
        void getDictionary(ref Guid riid, out IntPtr ppIDataDictionary);
        void writeDICOMRepresentation(int useDICOMRepresentation);
        void writeAttributeNames(int useAttributeNames);
        void useHexForBulk(int useHex);
        void setDictionary(ref Guid riid, IntPtr pIDataDictionary);
    }

    [Guid("6f98323e-35d6-4b57-9e89-2030b650380b")]
    public interface IPMSDataObjectInputStream
    {
        /// <summary>
        /// Read methods return the object through an out IntPtr, whereas write methods take it in.
        /// </summary>
        void readPersistentDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIPersistentDataObject);
        void readHierarchicalDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIHierarchicalDataObject);
        void readDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIDataObject);
    }

    [Guid("44f85208-06c5-4fe6-b6fa-5278e06752c0")]
    public interface IPMSDataObjectInputStreamCtl
    {
        void getDataObjectFactory(ref Guid riid, out IntPtr ppIDataObjectFactory);
        void setDataObjectFactory(ref Guid riid, IntPtr pIDataObjectFactory);
        void getDictionary(ref Guid riid, out IntPtr ppIDataDictionary);
        void setDictionary(ref Guid riid, IntPtr pIDataDictionary);
    }

    [Guid("acca7b88-0e97-46d1-9410-7ce866f4c5f9")]
    public interface IPMSStreamSettings
    {
        /// <summary>
        /// Sets and reads a lowest object type as a string and a bulk streaming flag as an int.
        /// </summary>
        void getLowestObjectType(out string pLowestObjectType);
        void setLowestObjectType(string objectType);
        void isStreamingIPMSBulkData(out int pIsStreamingIPMSBulkData);
        void setStreamIPMSBulkData(int streamBulk);
    }

    [Guid("373c3622-f198-4f6c-be6b-bf3044fc2c71")]
    public interface IPMSXmlStreamable
    {
        /// <summary>
        /// toXmlStream returns its stream as an out pointer, while toBinaryStream takes a stream
        /// pointer in and returns nothing.
        /// </summary>
        void toXmlStream(ref Guid riid1, out IntPtr ppIPMSSequentialStream);
    }

    [Guid("d1e0f1a0-28e6-4334-85be-6e1ac68aa34f")]
    public interface IPMSBinaryStreamable
    {
        void toBinaryStream(ref Guid riid1, IntPtr ppIPMSSequentialStream);
    }
}
