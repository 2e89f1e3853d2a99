using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class PersistenceTests
    {
        private const uint Name = 0x00100010, Id = 0x00100020, Modality = 0x00080060;
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const string NeedsPersistent = "needs the IPersistentDataObject/IPMSPersistentDataObject pair of area dataobject";

        private readonly RepositoryConnection store = new RepositoryConnection(new ConfigurationRepository());
        private readonly object connection;

        public PersistenceTests()
        {
            connection = NativeContainer.Wrap<object>(store, "CPMSDataRepositoryConnection");
        }

        private static DataAttribute Attribute(uint tag, object element)
        {
            DataAttributeValue value = new DataAttributeValue(9, tag);
            value.Elements.Add(element);
            return new DataAttribute(tag, 9, 0, value);
        }

        private static DataObject Object(string type, uint tag, object element)
        {
            DataObject dataObject = new DataObject(type);
            dataObject.Add(Attribute(tag, element));
            return dataObject;
        }

        private static DataObject Patient(string name)
        {
            return Object("Patient", Name, name);
        }

        private static string[] Roids(IList objects)
        {
            return objects.Cast<IPersistentDataObject>().Select(o => o.ROID).ToArray();
        }

        [Fact]
        public void ObjectsAreCreatedDeletedAndDeleteProtectedThroughTheBridge()
        {
            IDataCreate create = (IDataCreate)connection;
            IList patients;
            create.CreateObjects(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, null, out patients);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(patients));
            Assert.Equal(new[] { "1", "1" }, patients.Cast<IPersistentDataObject>().Select(p => p.ParentROID));

            BulkDataCluster cluster = new BulkDataCluster(1024, "cluster-1");
            DataObject series = Object("Series", Modality, "CT");
            series.Add(Attribute(Id, "S1"));
            IList withBulk;
            create.CreateObjectsWithBulk(new ArrayList { series, Patient("ROE^RICHARD") }, null, cluster, out withBulk);
            Assert.Equal(new[] { "1.3", "1.4" }, Roids(withBulk));
            Assert.Equal(3 * RepositoryConnection.BulkBytesPerAttribute, cluster.Used);
            Assert.Equal(2 * RepositoryConnection.BulkBytesPerAttribute, ((BulkData)((DataObject)withBulk[0]).Bulk).Size);

            // create-if-absent: a present object is not created again
            IList again;
            Assert.Throws<OutAlreadyPresentException>(() => create.CreateObjects(new ArrayList { Patient("DOE^JANE"), Patient("POE^ANN") }, null, out again));
            Assert.Equal(new[] { "1.1", "1.2", "1.3", "1.4", "1.5" }, Roids(store.Find("1").Children));

            IDataDeleteProtect protect = (IDataDeleteProtect)connection;
            protect.DeleteProtectObject("1.1");
            Assert.True(protect.IsDeleteProtected("1.1"));
            Assert.False(protect.IsDeleteProtected("1.2"));
            Assert.Throws<NotPresentException>(() => protect.DeleteProtectObject("1.9"));

            IList deleted;
            ((IDataDelete)connection).DeleteObjects(new ArrayList { patients[0], patients[1], withBulk[1] }, out deleted);
            Assert.Equal(new[] { "1.2", "1.4" }, Roids(deleted));
            Assert.Equal(new[] { "1.1", "1.3", "1.5" }, Roids(store.Find("1").Children));
        }

        [Fact]
        public void ObjectsAreStoredSavedLoadedAndMovedThroughTheBridge()
        {
            IList stored;
            ((IDataStore)connection).StoreObjects(new ArrayList { Patient("DOE^JOHN"), Object("Study", Id, "ST-7") }, null, out stored);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(stored));
            DataObject john = (DataObject)stored[0], study = (DataObject)stored[1];

            IDataLoadSave loadSave = (IDataLoadSave)connection;
            john.Add(Attribute(Id, "P-1"));
            loadSave.ForceLoadObjects(new ArrayList { john });
            Assert.False(john.HasAttribute(Id));
            john.Add(Attribute(Id, "P-1"));
            loadSave.SaveObjects(new ArrayList { john, study });
            john.Init("Patient");
            study.Add(Attribute(Modality, "MR"));
            loadSave.LoadObjects(new ArrayList { john, study });
            Assert.Equal(new[] { Name, Id }, john.AttributeTags);
            Assert.Equal(new[] { Modality, Id }, study.AttributeTags);
            Assert.Throws<NotPresentException>(() => loadSave.SaveObjects(new ArrayList { Patient("DOE^JANE") }));

            // storing an object of the store again saves it where it is
            IList storedAgain;
            ((IDataStore)connection).StoreObjects(new ArrayList { study }, null, out storedAgain);
            Assert.Same(study, storedAgain[0]);
            Assert.Equal(2, store.Find("1").NumberOfChildren);

            IPersistentDataObject series;
            store.CreateObject(Object("Series", Modality, "CT"), john, out series);
            IList moved;
            ((IDataHierarchyMove)connection).MoveObjects(null, new ArrayList { series }, out moved);
            Assert.Equal(new[] { "1.1.3" }, Roids(moved));
            Assert.Equal("1", series.ParentROID);
            Assert.Equal(0, john.NumberOfChildren);
        }

        [Fact]
        public void ObjectsUnderConstructionAreAnnotatedThroughTheBridge()
        {
            IDataCreateAnnotateConstruction create = (IDataCreateAnnotateConstruction)connection;
            IDataAnnotateConstruction annotate = (IDataAnnotateConstruction)connection;
            IList created;
            create.CreateObjectsAnnotateUnderConstruction(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, null, out created);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(created));
            Assert.True(annotate.IsUnderConstruction("1.1"));
            Assert.True(annotate.IsUnderConstruction("1.2"));

            BulkDataCluster cluster = new BulkDataCluster(64, "cluster-2");
            create.CreateObjectsWithBulkAnnotateUnderConstruction(new ArrayList { Patient("ROE^RICHARD") }, null, cluster, out created);
            Assert.Equal(new[] { "1.3" }, Roids(created));
            Assert.Equal(64, cluster.Used);

            IList stored;
            ((IDataStoreAnnotateConstruction)connection).StoreObjectsAnnotateUnderConstruction(new ArrayList { Patient("POE^ANN") }, null, out stored);
            Assert.True(annotate.IsUnderConstruction(Roids(stored)[0]));

            annotate.DeannotateUnderConstruction("1.2");
            annotate.AnnotateUnderConstruction("1");
            Assert.False(annotate.IsUnderConstruction("1.2"));
            Assert.True(annotate.IsUnderConstruction("1"));
            Assert.Throws<NotPresentException>(() => annotate.DeannotateUnderConstruction("1.2"));
        }

        [Fact(Skip = NeedsPersistent)]
        public void SingleObjectsAndParentsCrossAsPersistentDataObjects()
        {
            IPersistentDataObject john, series, jane, study;
            ((IDataCreate)connection).CreateObject(Patient("DOE^JOHN"), null, out john);
            ((IDataCreate)connection).CreateObjectWithBulk(Object("Series", Modality, "CT"), john, new BulkDataCluster(64, "c"), out series);
            Assert.Equal("1.1", john.ROID);
            Assert.Equal("1.1", series.ParentROID);

            ((IDataStore)connection).StoreObject(Patient("DOE^JANE"), null, out jane);
            ((IDataStoreAnnotateConstruction)connection).StoreObjectAnnotateUnderConstruction(Object("Study", Id, "ST-1"), jane, out study);
            Assert.Equal(jane.ROID, study.ParentROID);
            Assert.True(((IDataAnnotateConstruction)connection).IsUnderConstruction(study.ROID));

            IList moved;
            ((IDataHierarchyMove)connection).MoveObjects(jane, new ArrayList { series }, out moved);
            Assert.Equal(jane.ROID, series.ParentROID);

            ((IDataDeleteProtect)connection).DeleteProtectObject(study.ROID);
            Assert.Throws<InProtectedException>(() => ((IDataDelete)connection).DeleteObject(jane));
            ((IDataDelete)connection).DeleteObject(john);
            Assert.Throws<NotPresentException>(() => store.Find(john.ROID));
        }

        /// <summary>The DotNetWrapper and ComWrapper of each delete protection call meet on the same member.</summary>
        [Fact]
        public void EachDeleteProtectionCallReachesItsOwnMember()
        {
            IList patients;
            store.CreateObjects(new ArrayList { Patient("A"), Patient("B"), Patient("C") }, null, out patients);
            IDataDeleteProtect protect = (IDataDeleteProtect)connection;
            Func<string> state = () => string.Concat(new[] { "1.1", "1.2", "1.3" }.Select(r => store.IsDeleteProtected(r) ? "P" : "-")) + store.ExclusiveLocks;

            protect.DeleteProtectObjects(new[] { "1.1", "1.2" });
            Assert.Equal("PP-0", state());
            protect.DeleteUnprotectObjectExclusive("1.1");
            Assert.Equal("-P-1", state());
            protect.DeleteProtectObjectExclusive("1.3");
            Assert.Equal("-PP2", state());
            protect.DeleteUnprotectObjectsExclusive(new[] { "1.2", "1.3" });
            Assert.Equal("---3", state());
            protect.DeleteProtectObjectsExclusive(new[] { "1.1", "1.3" });
            Assert.Equal("P-P4", state());
            protect.DeleteUnprotectObjects(new[] { "1.3" });
            Assert.Equal("P--4", state());
            protect.DeleteUnprotectObject("1.1");
            Assert.Equal("---4", state());
        }

        /// <summary>
        /// Create-if-absent: the ComWrapper hands the present objects back with OutAlreadyPresent's HRESULT. A .NET caller
        /// sees the exception; the out argument of a call that throws does not cross Mono's remoting proxy.
        /// </summary>
        [Fact]
        public void PresentObjectsComeBackWithTheOutAlreadyPresentHresult()
        {
            IList first;
            store.CreateObjects(new ArrayList { Patient("DOE^JOHN") }, null, out first);
            IPMSDataCreate native = (IPMSDataCreate)NativeContainer.Holding(store);
            IntPtr pIn = IntPtr.Zero, pOut;
            ComUtils.returnPureAsRequestedCOMInterface(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, ComUtils.IPMSOrderedCollectionGuid, ref pIn);
            try
            {
                int hr = native.createObjects(ref ComUtils.IPMSOrderedCollectionGuid, pIn, ref ComUtils.IPMSPersistentDataObjectGuid, IntPtr.Zero, ref ComUtils.IPMSOrderedCollectionGuid, out pOut);
                Assert.Equal(new OutAlreadyPresentException().ErrorCode, hr);
                IList handedBack = (IList)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pOut, "CPMSOrderedCollection");
                ComUtils.Release(pOut);
                Assert.Same(first[0], handedBack[0]);
                Assert.Equal(new[] { "1.1", "1.2" }, Roids(handedBack));
            }
            finally
            {
                ComUtils.Release(pIn);
            }
        }

        /// <summary>An HRESULT call carries the code back, as the public exception of that code; a call that returns nothing hands back the exception itself.</summary>
        [Fact]
        public void FailuresCrossAsHresultsOrAsExceptions()
        {
            IList deleted;
            Assert.Throws<NotPresentException>(() => ((IDataDelete)connection).DeleteObjects(new ArrayList { Patient("DOE^JANE") }, out deleted));

            NotPresentException notStored = Assert.Throws<NotPresentException>(() => ((IDataLoadSave)connection).LoadObjects(new ArrayList { Patient("ROE^RICHARD") }));
            Assert.StartsWith("No object", notStored.Message);
        }

        /// <summary>The ComWrapper checks the IID of each pointer it is given before it calls the .NET object.</summary>
        [Fact]
        public void APointerOfAnotherInterfaceIsRefused()
        {
            object ccw = NativeContainer.Holding(store);
            IntPtr pList = IntPtr.Zero, pOut;
            ComUtils.returnPureAsRequestedCOMInterface(new ArrayList { Patient("DOE^JOHN") }, ComUtils.IPMSOrderedCollectionGuid, ref pList);
            try
            {
                Guid wrong = ComUtils.IPMSDataObjectGuid;
                Assert.Equal(E_NOINTERFACE, ((IPMSDataStore)ccw).storeObjects(ref wrong, pList, ref ComUtils.IPMSPersistentDataObjectGuid, IntPtr.Zero, ref ComUtils.IPMSOrderedCollectionGuid, out pOut));
                Assert.Equal(E_NOINTERFACE, ((IPMSDataHierarchyMove)ccw).moveObjects(ref ComUtils.IPMSPersistentDataObjectGuid, IntPtr.Zero, ref wrong, pList, ref ComUtils.IPMSOrderedCollectionGuid, out pOut));
                Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(() => ((IPMSDataLoadSave)ccw).saveObjects(ref wrong, pList)).ErrorCode);
                Assert.Equal(0, store.Find("1").NumberOfChildren);
            }
            finally
            {
                ComUtils.Release(pList);
            }
        }
    }
}
