/*
 * Declares a contract that turns a data object description into an object.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker
{
    public interface IObjectBroker
    {
        object GetObject(IDataObject objectInfo);
    }
}
