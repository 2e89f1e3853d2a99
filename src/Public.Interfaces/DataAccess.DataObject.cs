using System.Collections;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    public interface IHierarchicalDataObject
    {
        IList GetChildrenOfType(string dataObjectType);
        int GetNumberOfChildrenOfType(string dataObjectType);
        IHierarchicalDataObject Parent { get; }
        int NumberOfChildren { get; }
        IList Children { get; }
    }
}
