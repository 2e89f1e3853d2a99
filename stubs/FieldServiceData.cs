// Stand-in for the platform's data objects as the field service functions pass them around (commands, filters,
// parameter set data, status): a data object of a type with a text content, no attributes.
using System;
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Stubs
{
    public class FieldServiceData : IDataObject
    {
        public FieldServiceData(string type, string content = null)
        {
            Type = type;
            Content = content;
        }

        public string Type { get; }
        public string Content { get; }

        public IDataAttributeValue GetAttributeValue(uint tag) { throw new NotSupportedException(); }
        public IDataAttribute GetAttribute(uint tag) { throw new NotSupportedException(); }
        public bool HasAttribute(uint tag) { throw new NotSupportedException(); }
        public bool IsKindOfType(string anObjectType) { throw new NotSupportedException(); }
        public void InitFrom(IDataObject dataObject) { throw new NotSupportedException(); }
        public void Init(string dataObjectType) { throw new NotSupportedException(); }
        public int NumberOfAttributes { get { throw new NotSupportedException(); } }
        public IList Attributes { get { throw new NotSupportedException(); } }
        public uint[] AttributeTags { get { throw new NotSupportedException(); } }
    }
}
