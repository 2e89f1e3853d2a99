// Stand-in for a service's data control (IDataControl): it keeps the last data object submitted for each data
// type and gives it back.
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services;

namespace Zentevik.EvvaVex.Stubs
{
    public class DataControl : IDataControl
    {
        private readonly Dictionary<string, IDataObject> data = new Dictionary<string, IDataObject>();

        public IDataObject GetData(IDataObject dataTypeInfo)
        {
            IDataObject value;
            if (!data.TryGetValue(dataTypeInfo.Type, out value))
                throw new NotPresentException("No data of type " + dataTypeInfo.Type);
            return value;
        }

        public void SetData(IDataObject dataTypeInfo, IDataObject dataValue)
        {
            data[dataTypeInfo.Type] = dataValue;
        }
    }
}
