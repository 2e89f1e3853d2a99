/*
 * Checks that data dictionary objects built in .NET answer the same through bridge wrappers as
 * they do directly, on the .NET side through NativeContainer.Wrap and on the COM side through
 * ComWrapperFactory. Dictionary() builds the fixed dictionary the tests start from, Definition<T>
 * wraps a single definition, and HResultOf turns a failing COM call into its error code.
 * Assert.Same shows that a wrapped lookup hands back the very definition the dictionary holds. The
 * tests pin where a miss becomes null, NotPresentException or FailException, and cover tags above
 * Int32.MaxValue, IIDs the factory refuses, and the order of definition lists.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// Each test builds its own dictionary or factory, so no state carries from one test to the
    /// next.
    /// </summary>
    public class InfomodelsTests
    {
        /// <summary>
        /// Attribute tags used as lookup keys. Item is 0xFFFEE000, which is 4294828032 and above
        /// Int32.MaxValue (2147483647). Unknown is defined nowhere in Dictionary(), so it serves as
        /// a tag that always misses.
        /// </summary>
        private const uint PatientName = 0x00100010, StudyDate = 0x00080020, Modality = 0x00080060, Procedures = 0x00081032,
            CodeValue = 0x00080100, EchoTime = 0x00180081, Item = 0xFFFEE000, Unknown = 0x00091001;
        /// <summary>
        /// Values passed as an attribute's DICOM representation; the Modality checks read CS back
        /// through DICOMRepresentation.
        /// </summary>
        private const int PN = 0x504E, DA = 0x4441, CS = 0x4353, SQ = 0x5351, DS = 0x4453;

        /// <summary>A CT dictionary: Patient, Study below it, CTStudy below Patient specializing Study, and one nested type.</summary>
        private static DataDictionary Dictionary()
        {
            // The first three arguments come back as DataDictionaryIdVersion,
            // DataDictionaryIdIssuer and DataDictionaryIdModality. The array is empty here; the MR
            // dictionary in the factory test puts "MRSeries" there, and that name then shows up as
            // an object type.
            DataDictionary dictionary = new DataDictionary("4.2", "EvvaVex", "CT", new string[0]);
            // Defined as nested, so only the nested lookups find CodeItem and
            // HasObjectTypeDefinition answers false for it.
            ObjectTypeDefinition code = dictionary.DefineObjectType("CodeItem", nested: true);
            // Add takes the attribute, its mandatoriness and whether it is queryable, and returns
            // the object type so calls can chain. The tests read these values back through
            // GetMandatoriness and GetQueryable.
            code.Add(dictionary.DefineAttribute(CodeValue, "CodeValue", 4, CS), 1, true);
            ObjectTypeDefinition patient = dictionary.DefineObjectType("Patient").Add(dictionary.DefineAttribute(PatientName, "PatientName", 9, PN), 1, true);
            // The second argument makes Patient the parent of Study. ProcedureCodeSequence has
            // multiplicity 0 to 8 and CodeItem as its nested type, and it is added with
            // mandatoriness 3 and as not queryable.
            ObjectTypeDefinition study = dictionary.DefineObjectType("Study", patient).Add(dictionary.DefineAttribute(StudyDate, "StudyDate", 5, DA), 2, true)
                .Add(dictionary.DefineAttribute(Procedures, "ProcedureCodeSequence", 12, SQ, 0, 8, code), 3, false);
            // CTStudy has Patient as parent and Study as super. It inherits Study's attributes but
            // not Patient's, and it also carries Item with multiplicity 0 to 0.
            dictionary.DefineObjectType("CTStudy", patient, study).Add(dictionary.DefineAttribute(Modality, "Modality", 4, CS, 1, 2), 1, true)
                .Add(dictionary.DefineAttribute(Item, "Item", 12, SQ, 0, 0), 3, false);
            return dictionary;
        }

        /// <summary>
        /// Picks the COM class name by what the object implements: anything that is not an
        /// IDataObjectTypeDefinition is wrapped as an attribute definition.
        /// </summary>
        private static T Definition<T>(object standIn) where T : class
        {
            return NativeContainer.Wrap<T>(standIn, standIn is IDataObjectTypeDefinition ? "CPMSDataObjectTypeDefinition" : "CPMSDataAttributeDefinition");
        }

        /// <summary>
        /// When the call succeeds, Record.Exception returns null and IsAssignableFrom fails the
        /// test. Derived types such as FailException pass and yield their ErrorCode.
        /// </summary>
        private static int HResultOf(Action call)
        {
            return Assert.IsAssignableFrom<COMException>(Record.Exception(call)).ErrorCode;
        }

        [Fact]
        public void ObjectTypesAndAttributeDefinitionsAreLookedUpInADictionary()
        {
            DataDictionary standIn = Dictionary();
            IDataDictionary dictionary = NativeContainer.Wrap<IDataDictionary>(standIn, "CPMSDataDictionary");

            // The three IDs match the first three constructor arguments, in order.
            Assert.Equal(new[] { "4.2", "EvvaVex", "CT" }, new[] { dictionary.DataDictionaryIdVersion, dictionary.DataDictionaryIdIssuer, dictionary.DataDictionaryIdModality });
            Assert.True(dictionary.HasObjectTypeDefinition("Study"));
            Assert.False(dictionary.HasObjectTypeDefinition("CodeItem"));
            // Same, not Equal: the wrapper returns the definition object the dictionary holds, not
            // a new wrapper around it.
            Assert.Same(standIn.GetObjectTypeDefinition("CTStudy"), dictionary.GetObjectTypeDefinition("CTStudy"));
            // For a .NET caller, an unknown name or tag yields null rather than an exception.
            Assert.Null(dictionary.GetObjectTypeDefinition("Invoice"));
            Assert.True(dictionary.HasAttributeDefinition(StudyDate));
            Assert.False(dictionary.HasAttributeDefinition(Unknown));
            Assert.Same(standIn.get_AttributeDefinition(Modality), dictionary.get_AttributeDefinition(Modality));
            Assert.Null(dictionary.get_AttributeDefinition(Unknown));

            IDataObjectTypeDefinition ctStudy = Definition<IDataObjectTypeDefinition>(standIn.GetObjectTypeDefinition("CTStudy"));
            Assert.Equal("CTStudy", ctStudy.Name);
            Assert.Same(standIn.GetObjectTypeDefinition("Patient"), ctStudy.Parent);
            Assert.Same(standIn.GetObjectTypeDefinition("Study"), ctStudy.Super);
            // StudyDate comes from the super type Study. PatientName belongs to the parent Patient
            // and is not inherited.
            Assert.True(ctStudy.HasAttributeDefinition(StudyDate));
            Assert.False(ctStudy.HasAttributeDefinition(PatientName));
            // Modality, CTStudy's own attribute, was added with 1. StudyDate (2) and
            // ProcedureCodeSequence (3) keep the values Study gave them.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { ctStudy.GetMandatoriness(Modality), ctStudy.GetMandatoriness(StudyDate), ctStudy.GetMandatoriness(Procedures) });
            Assert.True(ctStudy.GetQueryable(Modality));
            Assert.False(ctStudy.GetQueryable(Procedures));
            // Unlike the dictionary, which returns null on a miss, a type asked about an attribute
            // it lacks throws NotPresentException.
            Assert.Throws<NotPresentException>(() => ctStudy.GetQueryable(PatientName));

            IDataObjectTypeDefinition patient = Definition<IDataObjectTypeDefinition>(standIn.GetObjectTypeDefinition("Patient"));
            // Patient was defined with no parent or super argument, so both come back null.
            Assert.Null(patient.Parent);
            Assert.Null(patient.Super);

            IDataAttributeDefinition modality = Definition<IDataAttributeDefinition>(standIn.get_AttributeDefinition(Modality));
            Assert.Equal(Modality, modality.Tag);
            Assert.Equal("Modality", modality.Name);
            // Matches DefineAttribute(Modality, "Modality", 4, CS, 1, 2): representation, DICOM
            // representation, minimum and maximum multiplicity, in that order.
            Assert.Equal(new[] { 4, CS, 1, 2 }, new[] { modality.Representation, modality.DICOMRepresentation, modality.MinMultiplicity, modality.MaxMultiplicity });
        }

        [Fact]
        public void TheDictionaryFactoryReadsADictionaryAndExtendsItByAnother()
        {
            // Write stores each dictionary under a directory and file name pair, and
            // CreateDataDictionary reads it back by the same pair.
            DataDictionaryFactory standIn = new DataDictionaryFactory();
            standIn.Write("/etc/pms/dd", "ct.dd", Dictionary());
            // The MR dictionary brings its own IDs, the object type named in its array, and
            // EchoTime, an attribute the CT dictionary lacks.
            DataDictionary mr = new DataDictionary("4.3", "Site", "MR", new[] { "MRSeries" });
            mr.DefineAttribute(EchoTime, "EchoTime", 7, DS);
            standIn.Write("/etc/pms/dd", "mr.dd", mr);
            IDataDictionaryFactory factory = NativeContainer.Wrap<IDataDictionaryFactory>(standIn, "CPMSDataDictionaryFactory");

            IDataDictionary ct = factory.CreateDataDictionary("/etc/pms/dd", "ct.dd");
            // The factory behind the wrapper returns the DataDictionary object itself, not a
            // wrapper.
            Assert.IsType<DataDictionary>(ct);
            Assert.Equal("CT", ct.DataDictionaryIdModality);
            Assert.True(ct.HasObjectTypeDefinition("CTStudy"));
            Assert.False(ct.HasObjectTypeDefinition("MRSeries"));

            // The base is wrapped again, so CreateExtendedDataDictionary receives it as a bridged
            // IDataDictionary.
            IDataDictionary held = NativeContainer.Wrap<IDataDictionary>(ct, "CPMSDataDictionary");
            // The extended dictionary takes its IDs from mr.dd and holds the definitions of both
            // files. The base stays as it was, still without EchoTime.
            IDataDictionary extended = factory.CreateExtendedDataDictionary(held, "/etc/pms/dd", "mr.dd");
            Assert.Equal("MR", extended.DataDictionaryIdModality);
            Assert.True(extended.HasObjectTypeDefinition("CTStudy") && extended.HasObjectTypeDefinition("MRSeries"));
            Assert.True(extended.HasAttributeDefinition(PatientName) && extended.HasAttributeDefinition(EchoTime));
            Assert.False(ct.HasAttributeDefinition(EchoTime));
            // Nested types of the base carry over into the extension and are reachable through the
            // nested lookup interface.
            Assert.True(((IGetNestedObjectTypeDefinition)extended).HasNestedObjectTypeDefinition("CodeItem"));

            // An unknown file name throws NotPresentException. So does a known file name under
            // another directory, because both parts form the key.
            Assert.Throws<NotPresentException>(() => factory.CreateDataDictionary("/etc/pms/dd", "xa.dd"));
            Assert.Throws<NotPresentException>(() => factory.CreateExtendedDataDictionary(held, "/etc/pms", "mr.dd"));
        }

        [Fact]
        public void NestedObjectTypeDefinitionsAreLookedUpApartFromTheOthers()
        {
            DataDictionary standIn = Dictionary();
            // The same dictionary is wrapped under the nested lookup interface, which also offers
            // the ordinary lookups.
            IGetNestedObjectTypeDefinition nested = NativeContainer.Wrap<IGetNestedObjectTypeDefinition>(standIn, "CPMSDataDictionary");

            // The two kinds of lookup see separate sets: CodeItem only through the nested calls,
            // Study only through the ordinary ones. A miss on either side returns null.
            Assert.True(nested.HasNestedObjectTypeDefinition("CodeItem"));
            Assert.False(nested.HasNestedObjectTypeDefinition("Study"));
            Assert.Same(standIn.GetNestedObjectTypeDefinition("CodeItem"), nested.GetNestedObjectTypeDefinition("CodeItem"));
            Assert.Null(nested.GetNestedObjectTypeDefinition("Study"));
            Assert.True(nested.HasObjectTypeDefinition("Study"));
            Assert.False(nested.HasObjectTypeDefinition("CodeItem"));
        }

        [Fact]
        public void AnUnknownDefinitionIsNotPresentForComCallersAndNullForDotnetOnesButAFailureStaysAFailure()
        {
            DataDictionary standIn = Dictionary();
            // The COM-side wrapper reports results as HRESULTs, which surface here as
            // COMException.
            object ccw = ComWrapperFactory.GetWrapperForObject(standIn);
            IntPtr p;
            // The IID tells the COM call which interface to place in p.
            Guid iid = ComUtils.IPMSDataObjectTypeDefinitionGuid;
            int notPresent = (int)ResultCodes.NotPresentException;
            // Where a .NET caller gets null for an unknown name, the COM caller gets the
            // NotPresentException HRESULT instead of a null pointer.
            Assert.Equal(notPresent, HResultOf(() => ((IPMSDataDictionary)ccw).getObjectTypeDefinition("Invoice", ref iid, out p)));
            // Study exists, but not as a nested type, so the nested lookup misses it.
            Assert.Equal(notPresent, HResultOf(() => ((IPMSGetNestedObjectTypeDefinition)ccw).getNestedObjectTypeDefinition("Study", ref iid, out p)));
            iid = ComUtils.IPMSDataAttributeDefinitionGuid;
            // The uint tag is cast to int to fit the COM signature.
            Assert.Equal(notPresent, HResultOf(() => ((IPMSDataDictionary)ccw).getAttributeDefinition((int)Unknown, ref iid, out p)));

            IGetNestedObjectTypeDefinition dictionary = NativeContainer.Wrap<IGetNestedObjectTypeDefinition>(standIn, "CPMSDataDictionary");
            // A null name counts as a failure, not a miss: it throws FailException instead of
            // returning null.
            Assert.Throws<FailException>(() => dictionary.GetObjectTypeDefinition(null));
            Assert.Throws<FailException>(() => dictionary.GetNestedObjectTypeDefinition(null));
        }

        [Fact]
        public void TagsAboveInt32MaxValueCrossTheBridgeWhole()
        {
            DataDictionary standIn = Dictionary();
            IDataDictionary dictionary = NativeContainer.Wrap<IDataDictionary>(standIn, "CPMSDataDictionary");
            // Cast to int, 0xFFFEE000 would be negative, yet lookups by the uint tag find Item and
            // its Tag reads back unchanged.
            Assert.True(dictionary.HasAttributeDefinition(Item));
            Assert.Same(standIn.get_AttributeDefinition(Item), dictionary.get_AttributeDefinition(Item));
            Assert.Equal(Item, Definition<IDataAttributeDefinition>(standIn.get_AttributeDefinition(Item)).Tag);

            IDataObjectTypeDefinition ctStudy = Definition<IDataObjectTypeDefinition>(standIn.GetObjectTypeDefinition("CTStudy"));
            Assert.True(ctStudy.HasAttributeDefinition(Item));
            // This value comes from adding Item to CTStudy with mandatoriness 3.
            Assert.Equal(3, ctStudy.GetMandatoriness(Item));
        }

        [Fact]
        public void TheDictionaryFactoryHandsOutAndTakesDictionariesOnly()
        {
            DataDictionaryFactory standIn = new DataDictionaryFactory();
            standIn.Write("dd", "ct.dd", Dictionary());
            // Only the COM-facing interface is used here, so each call passes the IIDs it asks
            // for.
            IPMSDataDictionaryFactory factory = (IPMSDataDictionaryFactory)ComWrapperFactory.GetWrapperForObject(standIn);
            // dictionaryIid names the dictionary interface. other names the object type definition
            // interface, which these factory calls refuse.
            Guid dictionaryIid = ComUtils.IPMSDataDictionaryGuid, other = ComUtils.IPMSDataObjectTypeDefinitionGuid;
            IntPtr p;
            // The standard COM HRESULT for an unsupported interface.
            const int E_NOINTERFACE = unchecked((int)0x80004002);

            // Asking for the new dictionary under a non-dictionary IID gives E_NOINTERFACE.
            Assert.Equal(E_NOINTERFACE, HResultOf(() => factory.createDataDictionary("dd", "ct.dd", ref other, out p)));
            // The IID in front of the base pointer is checked as well, even though the pointer is
            // zero.
            Assert.Equal(E_NOINTERFACE, HResultOf(() => factory.createExtendedDataDictionary("dd", "ct.dd", ref other, IntPtr.Zero, ref dictionaryIid, out p)));
            // Here the base IID is right but the result IID is wrong.
            Assert.Equal(E_NOINTERFACE, HResultOf(() => factory.createExtendedDataDictionary("dd", "ct.dd", ref dictionaryIid, IntPtr.Zero, ref other, out p)));
            // With both IIDs naming a dictionary, a zero base pointer is accepted and p receives a
            // dictionary read from ct.dd.
            factory.createExtendedDataDictionary("dd", "ct.dd", ref dictionaryIid, IntPtr.Zero, ref dictionaryIid, out p);
            // PureDotnetWrapperFactory wraps the raw pointer back into a .NET dictionary so its
            // contents can be checked.
            Assert.True(((IDataDictionary)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataDictionary")).HasObjectTypeDefinition("Study"));
            // p holds a COM reference handed out by the factory; Release gives that reference
            // back.
            ComUtils.Release(p);
        }

        [Fact]
        public void DefinitionsComeAsListsAcrossTheBridge()
        {
            DataDictionary standIn = Dictionary();
            IGetNestedObjectTypeDefinition dictionary = NativeContainer.Wrap<IGetNestedObjectTypeDefinition>(standIn, "CPMSDataDictionary");
            // Maps each list entry to its Name, treating anything that is not an attribute
            // definition as an object type definition.
            Func<IList, string[]> names = list => list.Cast<object>().Select(d => d is IDataAttributeDefinition ? ((IDataAttributeDefinition)d).Name : ((IDataObjectTypeDefinition)d).Name).ToArray();

            // Top-level types come back in the order they were defined; CodeItem appears only in
            // the nested list.
            Assert.Equal(new[] { "Patient", "Study", "CTStudy" }, names(dictionary.AllObjectTypeDefinitions));
            Assert.Equal(new[] { "CodeItem" }, names(dictionary.AllNestedObjectTypeDefinitions));
            // Six attributes were defined: CodeValue, PatientName, StudyDate,
            // ProcedureCodeSequence, Modality and Item. The count includes the nested type's
            // attribute.
            Assert.Equal(6, dictionary.AllAttributeDefinitions.Count);

            IDataObjectTypeDefinition patient = Definition<IDataObjectTypeDefinition>(standIn.GetObjectTypeDefinition("Patient"));
            // Children lists both types that name Patient as parent, in definition order.
            Assert.Equal(new[] { "Study", "CTStudy" }, names(patient.Children));
            IDataObjectTypeDefinition ctStudy = Definition<IDataObjectTypeDefinition>(standIn.GetObjectTypeDefinition("CTStudy"));
            // The super type's attributes come first, then CTStudy's own, each group in the order
            // it was added.
            Assert.Equal(new[] { "StudyDate", "ProcedureCodeSequence", "Modality", "Item" }, names(ctStudy.AttributeDefinitions));
            // The nested type given to DefineAttribute for ProcedureCodeSequence comes back as a
            // list of one.
            Assert.Equal(new[] { "CodeItem" }, names(Definition<IDataAttributeDefinition>(standIn.get_AttributeDefinition(Procedures)).NestedObjectTypeDefinitions));
        }
    }
}
