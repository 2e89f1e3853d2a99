/*
 * Declares a contract that reads data described by a data object and writes a value under that
 * description.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Services
{
    public interface IDataControl
    {
        IDataObject GetData(IDataObject dataTypeInfo);
        void SetData(IDataObject dataTypeInfo, IDataObject dataValue);
    }
}
