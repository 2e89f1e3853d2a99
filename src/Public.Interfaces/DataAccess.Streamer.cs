/*
 * Declares how data objects are written to and read from a System.IO.Stream at three levels:
 * plain, hierarchical and persistent. The Ctl interfaces hold output switches and the
 * IDataDictionary in use, and the input side also holds an IDataObjectFactory. IXmlStreamable
 * returns a stream, while IBinaryStreamable writes into one the caller passes in.
 */
using System.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer
{
    public interface IDataObjectOutputStream
    {
        void WritePersistentDataObject(Stream outStream, IPersistentDataObject anObject);
        void WriteHierarchicalDataObject(Stream outStream, IHierarchicalDataObject anObject);
        void WriteDataObject(Stream outStream, IDataObject anObject);
    }

    public interface IDataObjectOutputStreamSettings
    {
        /// <summary>
        /// These two switches sit apart from IDataObjectOutputStreamCtl, which holds four more
        /// output settings including the dictionary.
        /// </summary>
        bool IsWritingTagNumber { get; set; }
        bool IsWritingRepresentation { get; set; }
    }

    public interface IDataObjectOutputStreamCtl
    {
        IDataDictionary Dictionary { get; set; }
        bool IsUsingHexForBulk { get; set; }
        bool IsWritingAttributeNames { get; set; }
        bool IsWritingDICOMRepresentation { get; set; }
    }

    public interface IDataObjectInputStream
    {
        IPersistentDataObject ReadPersistentDataObject(Stream inStream);
        IHierarchicalDataObject ReadHierarchicalDataObject(Stream inStream);
        IDataObject ReadDataObject(Stream inStream);
    }

    public interface IDataObjectInputStreamCtl
    {
        IDataDictionary Dictionary { get; set; }
        IDataObjectFactory DataObjectFactory { get; set; }
    }

    public interface IStreamSettings
    {
        bool IsStreamingIBulkData { get; set; }
        string LowestObjectType { get; set; }
    }

    public interface IXmlStreamable
    {
        Stream ToXmlStream();
    }

    public interface IBinaryStreamable
    {
        void ToBinaryStream(Stream stream);
    }
}
