/*
 * Declares read access to a data dictionary. An IDataDictionary holds attribute definitions,
 * looked up by uint tag, and object type definitions, looked up by name. IDataObjectTypeDefinition
 * links types into a tree through Parent, Children and Super. IDataAttributeDefinition can list
 * nested type definitions. IDataDictionaryFactory builds a dictionary from a directory and file
 * name, or builds one extended from a base dictionary.
 */
using System.Collections;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    public interface IGetDataDictionary
    {
        string DataDictionaryIdVersion { get; }
        string DataDictionaryIdIssuer { get; }
        string DataDictionaryIdModality { get; }
        IDataDictionary Dictionary { get; }
    }

    public interface IDataDictionary
    {
        IDataObjectTypeDefinition GetObjectTypeDefinition(string objectType);
        bool HasObjectTypeDefinition(string objectType);
        bool HasAttributeDefinition(uint tag);
        string DataDictionaryIdVersion { get; }
        string DataDictionaryIdIssuer { get; }
        string DataDictionaryIdModality { get; }
        IList AllAttributeDefinitions { get; }
        IList AllObjectTypeDefinitions { get; }
        /// <summary>
        /// Takes a uint index and returns one attribute definition. The two lists above are
        /// non-generic IList, so callers cast their elements, for example to
        /// IDataAttributeDefinition.
        /// </summary>
        IDataAttributeDefinition get_AttributeDefinition(uint index);
    }

    public interface IDataObjectTypeDefinition
    {
        int GetMandatoriness(uint tag);
        bool GetQueryable(uint tag);
        bool HasAttributeDefinition(uint tag);
        string Name { get; }
        IDataObjectTypeDefinition Parent { get; }
        IList Children { get; }
        IDataObjectTypeDefinition Super { get; }
        IList AttributeDefinitions { get; }
    }

    public interface IDataAttributeDefinition
    {
        uint Tag { get; }
        string Name { get; }
        int Representation { get; }
        int DICOMRepresentation { get; }
        int MinMultiplicity { get; }
        int MaxMultiplicity { get; }
        IList NestedObjectTypeDefinitions { get; }
    }

    public interface IDataDictionaryFactory
    {
        IDataDictionary CreateDataDictionary(string directoryName, string fileName);
        IDataDictionary CreateExtendedDataDictionary(IDataDictionary baseDictionary, string directoryName, string fileName);
    }
}
