// Stand-in for the platform's native data objects, as the misc services take and give them: a type and string
// attributes by tag, in memory. Only the members those services call are implemented.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Stubs
{
    public class SimpleDataObject : IDataObjectReadAccess
    {
        private readonly SortedDictionary<uint, string> attributes = new SortedDictionary<uint, string>();

        public SimpleDataObject(string type, params string[] values)
        {
            Type = type;
            for (int i = 0; i < values.Length; i++)
                attributes[(uint)i + 1] = values[i];
        }

        public string Type { get; }
        public uint[] AttributeTags { get { return attributes.Keys.ToArray(); } }
        public int NumberOfAttributes { get { return attributes.Count; } }
        public bool HasAttribute(uint tag) { return attributes.ContainsKey(tag); }
        public bool IsKindOfType(string anObjectType) { return Type == anObjectType; }

        /// <summary>The attribute values in tag order.</summary>
        public string[] Values { get { return attributes.Values.ToArray(); } }

        public string[] GetString(uint tag)
        {
            string value;
            if (!attributes.TryGetValue(tag, out value))
                throw new NotPresentException("no attribute " + tag);
            return new[] { value };
        }

        public IDataAttributeValue GetAttributeValue(uint tag) { throw new NotSupportedException(); }
        public IDataAttribute GetAttribute(uint tag) { throw new NotSupportedException(); }
        public void InitFrom(IDataObject dataObject) { throw new NotSupportedException(); }
        public void Init(string dataObjectType) { throw new NotSupportedException(); }
        public IList Attributes { get { throw new NotSupportedException(); } }
        public IBulkData[] GetBulkData(uint tag) { throw new NotSupportedException(); }
        public IDataObject[] GetDataObject(uint tag) { throw new NotSupportedException(); }
        public string[] GetDataROID(uint tag) { throw new NotSupportedException(); }
        public double[] GetDouble(uint tag) { throw new NotSupportedException(); }
        public float[] GetSingle(uint tag) { throw new NotSupportedException(); }
        public long[] GetInt64(uint tag) { throw new NotSupportedException(); }
        public uint[] GetUInt32(uint tag) { throw new NotSupportedException(); }
        public int[] GetInt32(uint tag) { throw new NotSupportedException(); }
        public ushort[] GetUInt16(uint tag) { throw new NotSupportedException(); }
        public short[] GetInt16(uint tag) { throw new NotSupportedException(); }
        public byte[] GetByte(uint tag) { throw new NotSupportedException(); }
    }
}
