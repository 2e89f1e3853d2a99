using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels
{
    /// <summary>A data dictionary that also defines the object types nested in attributes (its DotNetWrapper is a dictionary's).</summary>
    public interface IGetNestedObjectTypeDefinition : IDataDictionary
    {
        IList AllNestedObjectTypeDefinitions { get; }
        IDataObjectTypeDefinition GetNestedObjectTypeDefinition(string objectType);
        bool HasNestedObjectTypeDefinition(string objectType);
    }
}
