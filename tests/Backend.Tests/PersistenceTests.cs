/*
 * Exercises a repository connection through the bridge: create, create-if-absent, bulk data,
 * delete protection, delete, store, load and save, move, and under-construction annotations. The
 * last test calls the COM side directly to check its IID checks. xUnit builds a fresh instance per
 * test, so each test gets its own store, wrapped once, and every interface is a cast of that one
 * wrapper. ROIDs are dotted paths under the root "1", and their last part comes from one number
 * that runs across the whole store, so each expected ROID depends on every create made before it
 * in the test.
 */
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
        /// <summary>
        /// Attribute tags used by the helpers and assertions below.
        /// </summary>
        private const uint Name = 0x00100010, Id = 0x00100020, Modality = 0x00080060;
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>
        /// A new store per test, because xUnit constructs the class again for each test.
        /// </summary>
        private readonly RepositoryConnection store = new RepositoryConnection(new ConfigurationRepository());
        private readonly object connection;

        public PersistenceTests()
        {
            // Wrapped as object so that each test can cast it to the repository interface it
            // needs.
            connection = NativeContainer.Wrap<object>(store, "CPMSDataRepositoryConnection");
        }

        /// <summary>
        /// Builds an attribute whose value holds one element under the given tag.
        /// </summary>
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

        /// <summary>
        /// Reads the ROID of each object in a result list, so that whole results can be compared at
        /// once.
        /// </summary>
        private static string[] Roids(IList objects)
        {
            return objects.Cast<IPersistentDataObject>().Select(o => o.ROID).ToArray();
        }

        [Fact]
        public void ObjectsAreCreatedDeletedAndDeleteProtectedThroughTheBridge()
        {
            IDataCreate create = (IDataCreate)connection;
            IList patients;
            // With a null parent, patients go under the root "1" and take the next numbers, giving
            // 1.1 and 1.2.
            create.CreateObjects(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, null, out patients);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(patients));
            Assert.Equal(new[] { "1", "1" }, patients.Cast<IPersistentDataObject>().Select(p => p.ParentROID));

            IPersistentDataObject john = (IPersistentDataObject)patients[0], study, series;
            create.CreateObject(Object("Study", Id, "ST-1"), john, out study);
            // The number keeps running across parents: the study under 1.1 takes 3, giving 1.1.3.
            Assert.Equal("1.1.3", study.ROID);
            Assert.Equal("1.1", study.ParentROID);

            BulkDataCluster cluster = new BulkDataCluster(1024, "cluster-1");
            DataObject ct = Object("Series", Modality, "CT");
            ct.Add(Attribute(Id, "S1"));
            create.CreateObjectWithBulk(ct, study, cluster, out series);
            Assert.Equal("1.1.3.4", series.ROID);
            // The series has two attributes, Modality and Id, so its bulk data is two times the
            // per-attribute size.
            Assert.Equal(2 * RepositoryConnection.BulkBytesPerAttribute, ((BulkData)((DataObject)series).Bulk).Size);
            IList withBulk;
            create.CreateObjectsWithBulk(new ArrayList { Object("Series", Modality, "MR"), Object("Series", Modality, "US") }, study, cluster, out withBulk);
            Assert.Equal(new[] { "1.1.3.5", "1.1.3.6" }, Roids(withBulk));
            // The cluster now holds the CT series' two attributes plus one each for MR and US,
            // which is 4 times the per-attribute size.
            Assert.Equal(4 * RepositoryConnection.BulkBytesPerAttribute, cluster.Used);
            // a create that its cluster refuses leaves the store as it was
            IPersistentDataObject refused;
            // The zero-size cluster refuses the bulk, so the create fails and the study keeps its
            // 3 series.
            Assert.Throws<FailException>(() => create.CreateObjectWithBulk(Object("Series", Modality, "XA"), study, new BulkDataCluster(0, "full"), out refused));
            Assert.Equal(3, store.Find("1.1.3").NumberOfChildren);

            // create-if-absent: a present object is not created again, and comes back in the out argument
            IList again = null;
            // JANE is present and POE^ANN is not. The call throws OutAlreadyPresentException yet
            // still fills again, with the existing 1.2 object and a new 1.7; 1.7 follows 6 because
            // the refused XA create took no number.
            Assert.Throws<OutAlreadyPresentException>(() => create.CreateObjects(new ArrayList { Patient("DOE^JANE"), Patient("POE^ANN") }, null, out again));
            Assert.Same(patients[1], again[0]);
            Assert.Equal(new[] { "1.2", "1.7" }, Roids(again));
            IPersistentDataObject present = null;
            // The same holds for a single object: the existing study comes back through the out
            // argument together with the exception.
            Assert.Throws<OutAlreadyPresentException>(() => create.CreateObject(Object("Study", Id, "ST-1"), john, out present));
            Assert.Equal("1.1.3", present.ROID);
            Assert.Equal(new[] { "1.1", "1.2", "1.7" }, Roids(store.Find("1").Children));

            IDataDeleteProtect protect = (IDataDeleteProtect)connection;
            protect.DeleteProtectObject("1.1.3.5");
            Assert.True(protect.IsDeleteProtected("1.1.3.5"));
            Assert.False(protect.IsDeleteProtected("1.1.3.6"));
            // a batch with an absent ROID protects none (1.1.3.6 is deleted below)
            Assert.Throws<NotPresentException>(() => protect.DeleteProtectObjects(new[] { "1.1.3.6", "1.9" }));

            IDataDelete delete = (IDataDelete)connection;
            IList deleted;
            delete.DeleteObjects(new ArrayList { withBulk[0], withBulk[1], patients[1] }, out deleted);
            Assert.Equal(new[] { "1.1.3.6", "1.2" }, Roids(deleted));
            Assert.Throws<InProtectedException>(() => delete.DeleteObject(john));
            delete.DeleteObject(series);
            Assert.Equal(new[] { "1.1.3.5" }, Roids(store.Find("1.1.3").Children));
            // Deleting an object that is already gone throws NotPresentException.
            Assert.Throws<NotPresentException>(() => delete.DeleteObject(series));
        }

        [Fact]
        public void ObjectsAreStoredSavedLoadedAndMovedThroughTheBridge()
        {
            IDataStore dataStore = (IDataStore)connection;
            IList stored;
            // Stored objects get ROIDs the same way as created ones: 1.1 and 1.2 under the root.
            dataStore.StoreObjects(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, null, out stored);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(stored));
            DataObject john = (DataObject)stored[0];
            IPersistentDataObject series;
            dataStore.StoreObject(Object("Series", Modality, "CT"), john, out series);
            Assert.Equal("1.1", series.ParentROID);

            IDataLoadSave loadSave = (IDataLoadSave)connection;
            john.Add(Attribute(Id, "P-1"));
            // Loading replaces john's attributes with the stored ones, so the Id added just before
            // and never saved is gone.
            loadSave.LoadObjects(new ArrayList { john });
            Assert.False(john.HasAttribute(Id));
            john.Add(Attribute(Id, "P-1"));
            loadSave.SaveObjects(new ArrayList { john });
            john.Init("Patient");
            ((DataObject)series).Add(Attribute(Modality, "MR"));
            loadSave.ForceLoadObjects(new ArrayList { john });
            // Init emptied john, and the forced load brings back both saved attributes in tag
            // order, Name then Id.
            Assert.Equal(new[] { Name, Id }, john.AttributeTags);
            Assert.Equal("CT", ((DataAttributeValue)((DataObject)series).GetAttributeValue(Modality)).Elements[0]);
            // a call that returns nothing hands back the exception itself, message and all
            NotPresentException notStored = Assert.Throws<NotPresentException>(() => loadSave.SaveObjects(new ArrayList { Patient("ROE^RICHARD") }));
            Assert.StartsWith("No object", notStored.Message);

            // storing an object of the store again saves it where it is
            IList storedAgain;
            john.Add(Attribute(Id, "P-2"));
            // john already has a ROID, so storing him again saves him in place. The same object
            // comes back, the stored Id is now P-2, and the root still has two children.
            dataStore.StoreObjects(new ArrayList { john }, null, out storedAgain);
            Assert.Same(john, storedAgain[0]);
            john.Init("Patient");
            john.Load();
            Assert.Equal("P-2", ((DataAttributeValue)john.GetAttributeValue(Id)).Elements[0]);
            Assert.Equal(2, store.Find("1").NumberOfChildren);

            IList moved;
            IDataHierarchyMove move = (IDataHierarchyMove)connection;
            // The moved series keeps its ROID 1.1.3 while its parent becomes 1.2, and john is left
            // with no children.
            move.MoveObjects((IPersistentDataObject)stored[1], new ArrayList { series }, out moved);
            Assert.Equal(new[] { "1.1.3" }, Roids(moved));
            Assert.Equal("1.2", series.ParentROID);
            Assert.Equal(0, john.NumberOfChildren);
            // Moving JANE under her own child series fails with FailException.
            Assert.Throws<FailException>(() => move.MoveObjects(series, new ArrayList { stored[1] }, out moved));
        }

        [Fact]
        public void ObjectsUnderConstructionAreAnnotatedThroughTheBridge()
        {
            IDataCreateAnnotateConstruction create = (IDataCreateAnnotateConstruction)connection;
            IDataAnnotateConstruction annotate = (IDataAnnotateConstruction)connection;
            IList created;
            IList returned = create.CreateObjectsAnnotateUnderConstruction(new ArrayList { Patient("DOE^JOHN"), Patient("DOE^JANE") }, null, out created);
            // The method returns the same list it puts in the out argument.
            Assert.Same(created, returned);
            Assert.Equal(new[] { "1.1", "1.2" }, Roids(created));
            Assert.True(annotate.IsUnderConstruction("1.1"));
            Assert.True(annotate.IsUnderConstruction("1.2"));

            IPersistentDataObject study, series, image;
            create.CreateObjectAnnotateUnderConstruction(Object("Study", Id, "ST-1"), (IPersistentDataObject)created[0], out study);
            BulkDataCluster cluster = new BulkDataCluster(256, "cluster-2");
            create.CreateObjectWithBulkAnnotateUnderConstruction(Object("Series", Modality, "CT"), study, cluster, out series);
            create.CreateObjectsWithBulkAnnotateUnderConstruction(new ArrayList { Object("Series", Modality, "MR") }, study, cluster, out created);
            // The study, the CT series and the MR series take 3, 4 and 5. Each series has one
            // attribute, so the cluster holds two per-attribute units.
            Assert.Equal(new[] { "1.1.3", "1.1.3.4", "1.1.3.5" }, new[] { study.ROID, series.ROID, Roids(created)[0] });
            Assert.Equal(2 * RepositoryConnection.BulkBytesPerAttribute, cluster.Used);
            Assert.True(annotate.IsUnderConstruction("1.1.3.5"));

            IDataStoreAnnotateConstruction storeAnnotate = (IDataStoreAnnotateConstruction)connection;
            IList stored;
            storeAnnotate.StoreObjectsAnnotateUnderConstruction(new ArrayList { Patient("POE^ANN") }, null, out stored);
            storeAnnotate.StoreObjectAnnotateUnderConstruction(Object("Image", Id, "IM-1"), series, out image);
            // The number continues to 6 for POE^ANN under the root and 7 for the image under
            // series 1.1.3.4.
            Assert.Equal(new[] { "1.6", "1.1.3.4.7" }, new[] { Roids(stored)[0], image.ROID });
            Assert.True(annotate.IsUnderConstruction("1.6") && annotate.IsUnderConstruction("1.1.3.4.7"));

            annotate.DeannotateUnderConstruction("1.2");
            // The root can be annotated as well. Deannotating 1.2 a second time throws
            // NotPresentException.
            annotate.AnnotateUnderConstruction("1");
            Assert.False(annotate.IsUnderConstruction("1.2"));
            Assert.True(annotate.IsUnderConstruction("1"));
            Assert.Throws<NotPresentException>(() => annotate.DeannotateUnderConstruction("1.2"));
        }

        /// <summary>The DotNetWrapper and ComWrapper of each delete protection call meet on the same member.</summary>
        [Fact]
        public void EachDeleteProtectionCallReachesItsOwnMember()
        {
            IList patients;
            // Created directly on the store, without the bridge; only the protection calls below
            // go through it.
            store.CreateObjects(new ArrayList { Patient("A"), Patient("B"), Patient("C") }, null, out patients);
            IDataDeleteProtect protect = (IDataDeleteProtect)connection;
            // Shows the protection of 1.1, 1.2 and 1.3 as P or -, followed by the ExclusiveLocks
            // count; "PP-0" means the first two are protected and no exclusive call has been made
            // yet.
            Func<string> state = () => string.Concat(new[] { "1.1", "1.2", "1.3" }.Select(r => store.IsDeleteProtected(r) ? "P" : "-")) + store.ExclusiveLocks;

            protect.DeleteProtectObjects(new[] { "1.1", "1.2" });
            Assert.Equal("PP-0", state());
            protect.DeleteUnprotectObjectExclusive("1.1");
            Assert.Equal("-P-1", state());
            protect.DeleteProtectObjectExclusive("1.3");
            Assert.Equal("-PP2", state());
            // A batch counts once: two ROIDs here raise the count only from 2 to 3, so a call
            // routed to the wrong single or batch member would show in the number.
            protect.DeleteUnprotectObjectsExclusive(new[] { "1.2", "1.3" });
            Assert.Equal("---3", state());
            protect.DeleteProtectObjectsExclusive(new[] { "1.1", "1.3" });
            Assert.Equal("P-P4", state());
            // The non-exclusive calls leave the count at 4.
            protect.DeleteUnprotectObjects(new[] { "1.3" });
            Assert.Equal("P--4", state());
            protect.DeleteUnprotectObject("1.1");
            Assert.Equal("---4", state());
        }

        /// <summary>The ComWrapper checks the IID of each pointer it is given before it calls the .NET object.</summary>
        [Fact]
        public void APointerOfAnotherInterfaceIsRefused()
        {
            // The store's CCW inside a container, called through its COM interfaces directly.
            object ccw = NativeContainer.Holding(store);
            IntPtr pList = IntPtr.Zero, pOut;
            // Builds a COM list pointer holding one patient; the test owns that reference and
            // releases it in finally.
            ComUtils.returnPureAsRequestedCOMInterface(new ArrayList { Patient("DOE^JOHN") }, ComUtils.IPMSOrderedCollectionGuid, ref pList);
            try
            {
                Guid wrong = ComUtils.IPMSDataObjectGuid;
                // storeObjects and moveObjects return the refusal as their HRESULT, while
                // saveObjects, which returns nothing, throws a COMException that carries it.
                Assert.Equal(E_NOINTERFACE, ((IPMSDataStore)ccw).storeObjects(ref wrong, pList, ref ComUtils.IPMSPersistentDataObjectGuid, IntPtr.Zero, ref ComUtils.IPMSOrderedCollectionGuid, out pOut));
                Assert.Equal(E_NOINTERFACE, ((IPMSDataHierarchyMove)ccw).moveObjects(ref ComUtils.IPMSPersistentDataObjectGuid, IntPtr.Zero, ref wrong, pList, ref ComUtils.IPMSOrderedCollectionGuid, out pOut));
                Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(() => ((IPMSDataLoadSave)ccw).saveObjects(ref wrong, pList)).ErrorCode);
                // The root still has no children, so none of the refused calls stored anything.
                Assert.Equal(0, store.Find("1").NumberOfChildren);
            }
            finally
            {
                ComUtils.Release(pList);
            }
        }
    }
}
