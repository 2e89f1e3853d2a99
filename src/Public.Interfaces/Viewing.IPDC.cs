/*
 * Declares initialization settings: a settable name and a data object serving as control model.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC
{
    public interface IInitialize
    {
        string Name { get; set; }
        IDataObject ControlModel { get; set; }
    }
}
