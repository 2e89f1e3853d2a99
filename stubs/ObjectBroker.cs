// Stand-in for the platform's object broker service (IObjectBroker): it hands out the object registered for
// the type of the data object info it is given.
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

namespace Zentevik.EvvaVex.Stubs
{
    public class ObjectBroker : IObjectBroker
    {
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        public void Register(string objectType, object instance)
        {
            objects[objectType] = instance;
        }

        public object GetObject(IDataObject objectInfo)
        {
            object instance;
            if (!objects.TryGetValue(objectInfo.Type, out instance))
                throw new NotPresentException("No object for " + objectInfo.Type);
            return instance;
        }
    }
}
