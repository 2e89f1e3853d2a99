// The host's part: register the configuration repository (here the stand-in) as the COM class that
// HKLM\SOFTWARE\PMS\MIP\ConfigRepository names, then open it as a .NET client does and use it.
using System;
using Microsoft.Win32;
using Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

/// <summary>
/// Registers ConfigurationRepository for COM with Regasm and stores its CLSID, in braced form,
/// under the registry key, all before the repository is created. It then builds a
/// PureDotnetConfigurationRepository and calls it through each public interface it carries in turn:
/// the data object, attribute and attribute value factories, then Init followed by a connection to
/// the root, then the data dictionary, printing what each returns. The object type comes from the
/// first argument.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        // With no argument the type is Study, and the same type is passed to every factory call
        // below.
        string objectType = args.Length > 0 ? args[0] : "Study";
        Regasm.Register(typeof(ConfigurationRepository));
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PMS\MIP\ConfigRepository"))
            key.SetValue("CLSID", typeof(ConfigurationRepository).GUID.ToString("B"));

        PureDotnetConfigurationRepository repository = new PureDotnetConfigurationRepository();

        IDataObject dataObject = ((IDataObjectFactory)repository).CreateDataObject(objectType);
        Console.WriteLine("data object: type {0}, {1} attributes", dataObject.Type, dataObject.NumberOfAttributes);

        IDataAttribute attribute = ((IDataAttributeFactory)repository).CreateDataAttribute(0x0020000D, 9, 0x5549, objectType);
        Console.WriteLine("attribute: tag {0:X8}, PMS representation {1}, DICOM representation {2:X4}", attribute.Tag, attribute.PMSRepresentation, attribute.DICOMRepresentation);

        IDataAttributeValue value = ((IDataAttributeValueFactory)repository).CreateDataAttributeValue(9, 0x0020000D, objectType);
        Console.WriteLine("value: {0} elements", value.NrOfElements);

        ((IDataRepository)repository).Init(dataObject);
        // Init with the new data object runs before ConnectToRepository, and the connection is
        // closed before the dictionary is read.
        IDataRepositoryConnection connection = ((IDataRepository)repository).ConnectToRepository();
        Console.WriteLine("connected: root has {0} children", connection.Root.NumberOfChildren);
        connection.CloseRepositoryConnection();

        IGetDataDictionary dictionary = repository;
        Console.WriteLine("dictionary: version {0}, issuer {1}, modality {2}", dictionary.DataDictionaryIdVersion, dictionary.DataDictionaryIdIssuer, dictionary.DataDictionaryIdModality);
    }
}
