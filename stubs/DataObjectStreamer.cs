// Stand-in for the platform's data object streamers (the output and input streams of data objects, with their
// settings and controls): a data object written to a stream as one line of xml or in binary, and read back through
// a data object factory; a persistent data object with its ROID, a hierarchical one with its children (and theirs).
// The settings decide what is written: tag numbers, representations, bulk data (byte[] elements, as hex or base64
// in xml); a dictionary, where set, limits the object types and attributes streamed.
// StreamableDataObject: a data object that streams itself as xml and in binary.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

namespace Zentevik.EvvaVex.Stubs
{
    public class DataObjectStreamer : IDataObjectOutputStream, IDataObjectOutputStreamSettings, IDataObjectOutputStreamCtl,
        IStreamSettings, IDataObjectInputStream, IDataObjectInputStreamCtl
    {
        private const byte TagFlag = 1, RepresentationFlag = 2, DicomFlag = 4;
        private readonly bool binary;

        public DataObjectStreamer(bool binary)
        {
            this.binary = binary;
        }

        public bool IsWritingTagNumber { get; set; }
        public bool IsWritingRepresentation { get; set; }
        public bool IsWritingDICOMRepresentation { get; set; }
        public bool IsWritingAttributeNames { get; set; }
        public bool IsUsingHexForBulk { get; set; }
        public bool IsStreamingIBulkData { get; set; }
        public string LowestObjectType { get; set; }
        public IDataDictionary Dictionary { get; set; }
        public IDataObjectFactory DataObjectFactory { get; set; }

        private bool Streamed(uint tag)
        {
            return Dictionary == null || Dictionary.HasAttributeDefinition(tag);
        }

        public void WriteDataObject(Stream outStream, IDataObject anObject)
        {
            Write(outStream, anObject, null, false);
        }

        /// <summary>The object with its ROID; one never saved has none and is refused.</summary>
        public void WritePersistentDataObject(Stream outStream, IPersistentDataObject anObject)
        {
            if (anObject.ROID == null)
                throw new NotPresentException("A data object never saved has no ROID to stream");
            Write(outStream, (IDataObject)anObject, anObject.ROID, false);
        }

        /// <summary>The object with its children, and theirs, below it.</summary>
        public void WriteHierarchicalDataObject(Stream outStream, IHierarchicalDataObject anObject)
        {
            Write(outStream, (IDataObject)anObject, null, true);
        }

        /// <summary>Made whole before it is written, so that an object refused anywhere in it leaves the stream as it was.</summary>
        private void Write(Stream outStream, IDataObject anObject, string roid, bool withChildren)
        {
            byte[] bytes;
            if (binary)
            {
                MemoryStream made = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(made, Encoding.UTF8))
                {
                    if (roid != null) writer.Write(roid);
                    WriteBinary(writer, anObject, withChildren);
                }
                bytes = made.ToArray();
            }
            else
            {
                XElement xml = ToXml(anObject, withChildren);
                xml.SetAttributeValue("roid", roid);
                bytes = Encoding.UTF8.GetBytes(xml.ToString(SaveOptions.DisableFormatting) + "\n");
            }
            outStream.Write(bytes, 0, bytes.Length);
        }

        private IDataAttribute[] AttributesOf(IDataObject anObject)
        {
            if (Dictionary != null && !Dictionary.HasObjectTypeDefinition(anObject.Type))
                throw new NotPresentException("No object type " + anObject.Type + " in the stream's dictionary");
            return anObject.AttributeTags.Where(Streamed).Select(anObject.GetAttribute).ToArray();
        }

        private static IDataObject[] ChildrenOf(IDataObject anObject, bool withChildren)
        {
            return withChildren ? ((IHierarchicalDataObject)anObject).Children.Cast<IDataObject>().ToArray() : new IDataObject[0];
        }

        private object[] ElementsOf(IDataAttribute attribute)
        {
            return ((DataAttributeValue)attribute.Value).Elements.Where(e => IsStreamingIBulkData || !(e is byte[])).ToArray();
        }

        private XElement ToXml(IDataObject anObject, bool withChildren)
        {
            return new XElement("DataObject", new XAttribute("type", anObject.Type), AttributesOf(anObject).Select(a => new XElement("Attribute",
                IsWritingTagNumber ? new XAttribute("tag", a.Tag.ToString("X8")) : null,
                IsWritingRepresentation ? new XAttribute("representation", a.PMSRepresentation) : null,
                IsWritingDICOMRepresentation ? new XAttribute("dicomRepresentation", a.DICOMRepresentation) : null,
                ElementsOf(a).Select(e => e is byte[]
                    ? new XElement("Bulk", new XAttribute("encoding", IsUsingHexForBulk ? "hex" : "base64"),
                        IsUsingHexForBulk ? BitConverter.ToString((byte[])e).Replace("-", "") : Convert.ToBase64String((byte[])e))
                    : new XElement(e.GetType().Name, e)))),
                ChildrenOf(anObject, withChildren).Select(c => ToXml(c, true)));
        }

        private void WriteBinary(BinaryWriter writer, IDataObject anObject, bool withChildren)
        {
            IDataAttribute[] attributes = AttributesOf(anObject);
            writer.Write(anObject.Type);
            writer.Write(attributes.Length);
            foreach (IDataAttribute attribute in attributes)
            {
                writer.Write((byte)((IsWritingTagNumber ? TagFlag : 0) | (IsWritingRepresentation ? RepresentationFlag : 0) | (IsWritingDICOMRepresentation ? DicomFlag : 0)));
                if (IsWritingTagNumber) writer.Write(attribute.Tag);
                if (IsWritingRepresentation) writer.Write(attribute.PMSRepresentation);
                if (IsWritingDICOMRepresentation) writer.Write(attribute.DICOMRepresentation);
                object[] elements = ElementsOf(attribute);
                writer.Write(elements.Length);
                foreach (object element in elements)
                {
                    writer.Write(element is string ? "String" : element is int ? "Int32" : "Bulk");
                    if (element is string) writer.Write((string)element);
                    else if (element is int) writer.Write((int)element);
                    else { writer.Write(((byte[])element).Length); writer.Write((byte[])element); }
                }
            }
            if (!withChildren)
                return;
            IDataObject[] children = ChildrenOf(anObject, true);
            writer.Write(children.Length);
            foreach (IDataObject child in children)
                WriteBinary(writer, child, true);
        }

        public IDataObject ReadDataObject(Stream inStream)
        {
            return Read(inStream, false, false);
        }

        public IPersistentDataObject ReadPersistentDataObject(Stream inStream)
        {
            return Read(inStream, true, false);
        }

        public IHierarchicalDataObject ReadHierarchicalDataObject(Stream inStream)
        {
            return Read(inStream, false, true);
        }

        /// <summary>One object as written; a persistent one gets back its ROID, a hierarchical one its children.</summary>
        private DataObject Read(Stream inStream, bool persistent, bool withChildren)
        {
            DataObject dataObject;
            string roid;
            if (binary)
            {
                using (BinaryReader reader = new BinaryReader(inStream, Encoding.UTF8, true))
                {
                    roid = persistent ? reader.ReadString() : null;
                    dataObject = ReadBinary(reader, withChildren);
                }
            }
            else
            {
                MemoryStream line = new MemoryStream();
                for (int b = inStream.ReadByte(); b >= 0 && b != '\n'; b = inStream.ReadByte())
                    line.WriteByte((byte)b);
                XElement xml = XElement.Parse(Encoding.UTF8.GetString(line.ToArray()));
                roid = persistent ? (string)xml.Attribute("roid") : null;
                dataObject = FromXml(xml, withChildren);
            }
            if (roid != null)
                dataObject.Register(roid);
            return dataObject;
        }

        private DataObject Create(string type)
        {
            return (DataObject)DataObjectFactory.CreateDataObject(type);
        }

        /// <summary>Adds what was read to the object, where its tag was written and the dictionary has it.</summary>
        private void Add(DataObject dataObject, uint? tag, int representation, int dicomRepresentation, object[] elements)
        {
            if (tag == null || !Streamed(tag.Value))
                return;
            DataAttributeValue value = new DataAttributeValue(representation, tag.Value);
            value.Elements.AddRange(elements);
            dataObject.Add(new DataAttribute(tag.Value, representation, dicomRepresentation, value));
        }

        private DataObject FromXml(XElement xml, bool withChildren)
        {
            DataObject dataObject = Create((string)xml.Attribute("type"));
            foreach (XElement attribute in xml.Elements("Attribute"))
                Add(dataObject, attribute.Attribute("tag") == null ? (uint?)null : Convert.ToUInt32((string)attribute.Attribute("tag"), 16),
                    (int?)attribute.Attribute("representation") ?? 0, (int?)attribute.Attribute("dicomRepresentation") ?? 0,
                    attribute.Elements().Select(e => e.Name == "Int32" ? (int)e : e.Name == "String" ? (object)e.Value
                        : (string)e.Attribute("encoding") == "hex" ? Enumerable.Range(0, e.Value.Length / 2).Select(i => Convert.ToByte(e.Value.Substring(2 * i, 2), 16)).ToArray()
                        : Convert.FromBase64String(e.Value)).ToArray());
            if (withChildren)
                foreach (XElement child in xml.Elements("DataObject"))
                    dataObject.AddChild(FromXml(child, true));
            return dataObject;
        }

        private DataObject ReadBinary(BinaryReader reader, bool withChildren)
        {
            DataObject dataObject = Create(reader.ReadString());
            for (int count = reader.ReadInt32(); count > 0; count--)
            {
                byte flags = reader.ReadByte();
                uint? tag = (flags & TagFlag) != 0 ? reader.ReadUInt32() : (uint?)null;
                int representation = (flags & RepresentationFlag) != 0 ? reader.ReadInt32() : 0;
                int dicomRepresentation = (flags & DicomFlag) != 0 ? reader.ReadInt32() : 0;
                object[] elements = new object[reader.ReadInt32()];
                for (int i = 0; i < elements.Length; i++)
                {
                    string kind = reader.ReadString();
                    elements[i] = kind == "String" ? reader.ReadString() : kind == "Int32" ? (object)reader.ReadInt32() : reader.ReadBytes(reader.ReadInt32());
                }
                Add(dataObject, tag, representation, dicomRepresentation, elements);
            }
            for (int count = withChildren ? reader.ReadInt32() : 0; count > 0; count--)
                dataObject.AddChild(ReadBinary(reader, true));
            return dataObject;
        }
    }

    /// <summary>A data object that streams itself, as xml and in binary, with the streamers' settings.</summary>
    public class StreamableDataObject : DataObject, IXmlStreamable, IBinaryStreamable
    {
        public StreamableDataObject(string type) : base(type)
        {
        }

        public DataObjectStreamer Xml { get; } = new DataObjectStreamer(false);
        public DataObjectStreamer Binary { get; } = new DataObjectStreamer(true);

        public Stream ToXmlStream()
        {
            MemoryStream xml = new MemoryStream();
            Xml.WriteDataObject(xml, this);
            xml.Position = 0;
            return xml;
        }

        public void ToBinaryStream(Stream stream)
        {
            Binary.WriteDataObject(stream, this);
        }
    }
}
