using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk
{
    public interface IBulkData : IDataAttributeValue
    {
        long Size { get; }
        bool IsFixed { get; }
    }
}
