/*
 * Registers the configuration repository's class under an HKLM registry key, opens it through
 * PureDotnetConfigurationRepository, and checks the roles of that one object. It serves data
 * objects, attributes, values, a repository connection and the data dictionary. Without the key,
 * it refuses to open. Both tests share the key: the first writes it and the second deletes it. So
 * the first test writes it again on every run instead of relying on earlier state.
 */
using System;
using Microsoft.Win32;
using Xunit;
using Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class StartTests
    {
        private const string ConfigRepositoryKey = @"SOFTWARE\PMS\MIP\ConfigRepository";

        [Fact]
        public void TheConfigurationRepositoryOpensFromTheRegistryAndServesItsParts()
        {
            Regasm.Register(typeof(ConfigurationRepository));
            // The CLSID value is the class GUID in the braced "B" format: hex digits in
            // hyphen-separated groups inside curly braces.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigRepositoryKey))
                key.SetValue("CLSID", typeof(ConfigurationRepository).GUID.ToString("B"));

            PureDotnetConfigurationRepository repository = new PureDotnetConfigurationRepository();

            IDataObject patient = ((IDataObjectFactory)repository).CreateDataObject("Patient");
            Assert.Equal("Patient", patient.Type);
            Assert.Equal(0, patient.NumberOfAttributes);
            Assert.Throws<NotPresentException>(() => ((IDataObjectFactory)repository).CreateDataObject("Invoice"));

            // The attribute factory takes tag, PMS representation, DICOM representation and owning
            // type in that order. The value factory below takes the representation before the tag.
            IDataAttribute name = ((IDataAttributeFactory)repository).CreateDataAttribute(0x00100010, 7, 0x504E, "Patient");
            Assert.Equal(0x00100010u, name.Tag);
            Assert.Equal(7, name.PMSRepresentation);
            Assert.Equal(0x504E, name.DICOMRepresentation);
            DataAttributeValue id = (DataAttributeValue)((IDataAttributeValueFactory)repository).CreateDataAttributeValue(9, 0x00100020, "Patient");
            Assert.Equal(9, id.PMSRepresentation);
            Assert.Equal(0x00100020u, id.Tag);
            // An Image value with representation 11 comes back as the typed IInt32Array rather
            // than a plain value object.
            Assert.IsAssignableFrom<IInt32Array>(((IDataAttributeValueFactory)repository).CreateDataAttributeValue(11, 0x00280010, "Image"));
            Assert.Throws<NotPresentException>(() => ((IDataAttributeFactory)repository).CreateDataAttribute(0x00100010, 7, 0x504E, "Invoice"));
            Assert.Throws<NotPresentException>(() => ((IDataAttributeValueFactory)repository).CreateDataAttributeValue(11, 0x00280010, "Invoice"));

            IDataRepository dataRepository = repository;
            // Connecting before Init fails, so Init must come first. After
            // CloseRepositoryConnection, reading the connection's Root fails as well.
            Assert.Throws<FailException>(() => dataRepository.ConnectToRepository());
            dataRepository.Init(patient);
            IDataRepositoryConnection connection = dataRepository.ConnectToRepository();
            Assert.Equal(0, connection.Root.NumberOfChildren);
            connection.CloseRepositoryConnection();
            Assert.Throws<FailException>(() => connection.Root);

            IGetDataDictionary dictionary = repository;
            Assert.Equal("4.2", dictionary.DataDictionaryIdVersion);
            Assert.Equal("EvvaVex", dictionary.DataDictionaryIdIssuer);
            Assert.Equal("CT", dictionary.DataDictionaryIdModality);
            Assert.True(dictionary.Dictionary.HasObjectTypeDefinition("Series"));
            Assert.False(dictionary.Dictionary.HasObjectTypeDefinition("Invoice"));
        }

        [Fact]
        public void WithoutItsRegistryEntryTheConfigurationRepositoryRefusesToOpen()
        {
            // Passing false lets the delete succeed even when the key is already absent.
            Registry.LocalMachine.DeleteSubKeyTree(ConfigRepositoryKey, false);
            // Assert.Throws matches the exact type, so the constructor must throw a plain
            // Exception, not a subclass of it.
            Exception refused = Assert.Throws<Exception>(() => new PureDotnetConfigurationRepository());
            Assert.Equal("No CLSID registry entry for ConfigRepository", refused.Message);
        }
    }
}
