/*
 * Tests repositories across the bridge. Lookups come from a factory, and two connections share one
 * store. Capacity figures, data events and per-type events are reported, and trees are pulled from
 * one repository's data source and pushed into another's sink, singly or as sibling lists, with or
 * without bulk clusters. Objects are accessed by ROID. Each test builds its own
 * ConfigurationRepository instances. Event handlers append text to one list, so a single Equal
 * checks the order and content of every notification. Assertions look at both sides: what
 * subscribers recorded and the repository's own state, such as stored objects, open connections,
 * bulk used and HasListeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Utilities.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// Repositories (factory, connection, administration), their data and object type events, data sources and sinks,
    /// data access and selection, across the bridge. An object that a call returns to .NET comes back as itself (the
    /// bridge unwraps its CCW), so each stand-in whose pair is under test is wrapped in a native container of its own.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>A patient with two studies, the first with a series.</summary>
        private static DataObject Patient()
        {
            // The tree holds four objects in all. That is why pulling it reports 3 left after the
            // patient, and why the Series comes under the first study.
            DataObject patient = new DataObject("Patient"), study = new DataObject("Study");
            study.AddChild(new DataObject("Series"));
            patient.AddChild(study);
            patient.AddChild(new DataObject("Study"));
            return patient;
        }

        /// <summary>An object of type with one attribute (its bulk data takes RepositoryConnection.BulkBytesPerAttribute).</summary>
        private static DataObject WithAttribute(string type)
        {
            DataObject dataObject = new DataObject(type);
            // The single attribute means a bulk push of this object adds exactly one
            // BulkBytesPerAttribute to BulkUsed.
            dataObject.Add(new DataAttribute(0x00100010, 9, 0, new DataAttributeValue(9, 0x00100010)));
            return dataObject;
        }

        private static string Joined(params string[] roids)
        {
            return string.Join(" ", roids);
        }

        private static DataRepositoryEventHandler Record(List<string> heard, string name)
        {
            // One notification covering several objects becomes a single entry: the name followed
            // by its space-joined ROIDs.
            return roids => heard.Add(name + " " + Joined(roids));
        }

        private static DataRepositoryObjectTypeEventHandler RecordOfType(List<string> heard, string name)
        {
            return (objectType, roids) => heard.Add(name + " " + objectType + ": " + Joined(roids));
        }

        /// <summary>A cluster as a native one reaches .NET: as its .NET wrapper.</summary>
        private static IBulkDataCluster Cluster(long size)
        {
            return NativeContainer.Wrap<IBulkDataCluster>(new BulkStore(0, new[] { "RAW" }, new[] { "RAW" }).AllocBulkCluster(size), "CPMSBulkDataCluster");
        }

        private static RepositoryFactory Factory(ConfigurationRepository ct, ConfigurationRepository archive)
        {
            RepositoryFactory factory = new RepositoryFactory();
            // Repositories are looked up by these names; any other name is refused.
            factory.Register("CT", ct);
            factory.Register("Archive", archive);
            return factory;
        }

        [Fact]
        public void RepositoriesComeFromTheFactoryConnectAndReportWhatTheyHold()
        {
            ConfigurationRepository ct = new ConfigurationRepository(), archive = new ConfigurationRepository();
            IDataRepositoryFactory factory = NativeContainer.Wrap<IDataRepositoryFactory>(Factory(ct, archive), "CPMSDataRepositoryFactory");
            // The factory returns the registered instance itself, not a copy or a wrapper.
            Assert.Same(ct, factory.CreateDataRepository("CT"));
            Assert.Same(archive, factory.CreateDataRepository("Archive"));
            Assert.Equal("No repository MR", Assert.Throws<NotPresentException>(() => factory.CreateDataRepository("MR")).Message);

            object repository = NativeContainer.Wrap<object>(ct, "CPMSDataRepository");
            ((IDataRepository)repository).Init(new DataObject("Root"));
            // Every connect opens a new connection, which OpenConnections counts.
            IDataRepositoryConnection first = ((IDataRepository)repository).ConnectToRepository();
            IDataRepositoryConnection connection = ((IDataRepository)repository).ConnectToRepository();
            Assert.Equal(2, ct.OpenConnections);
            // the connections share the repository's store: what one creates is under the other's root (and counts below)
            IPersistentDataObject made;
            ((IDataCreate)first).CreateObject(new DataObject("Patient"), null, out made);
            Assert.Same(made, connection.Root.Children[0]);
            connection.CloseRepositoryConnection();
            // Closing one connection brings the count back down to one.
            Assert.Equal(1, ct.OpenConnections);

            // The asserted 92.5 means three objects count against AdminCapacity: (40 − 3) / 40 =
            // 92.5 percent. Likewise BulkFree is (8589934592 − 2147483648) / 8589934592 = 75
            // percent.
            ct.AdminCapacity = 40;
            ct.BulkCapacity = 8589934592;
            ct.BulkUsed = 2147483648;
            ct.Store(Patient(), new DataObject("Study"));
            IDataRepositoryAdmin admin = (IDataRepositoryAdmin)repository;
            Assert.Equal(40, admin.AdminCapacity);
            Assert.Equal(92.5f, admin.AdminFree);
            Assert.Equal(8589934592, admin.BulkCapacity);
            Assert.Equal(75f, admin.BulkFree);
        }

        [Fact]
        public void DataEventsReachADotnetSubscriberUntilItUnsubscribes()
        {
            ConfigurationRepository repository = new ConfigurationRepository();
            IDataRepositoryEvents events = NativeContainer.Wrap<IDataRepositoryEvents>(repository, "CPMSDataRepository");
            List<string> heard = new List<string>();
            DataRepositoryEventHandler created = Record(heard, "created"), updated = Record(heard, "updated"), deleted = Record(heard, "deleted");
            // The handlers subscribe through the wrapped events interface.
            events.DataCreated += created;
            events.DataUpdated += updated;
            events.DataDeleted += deleted;

            // Store returns one ROID per object, in argument order. The whole store raises one
            // notification listing them all.
            string[] roids = repository.Store(new DataObject("Patient"), new DataObject("Study"));
            repository.Update(roids);
            repository.Delete(roids[1]);
            IPersistentDataObject made;
            // Creating an object through a connection also raises DataCreated.
            new RepositoryConnection(repository).CreateObject(new DataObject("Series"), null, out made);
            Assert.Equal(new[] { "created " + Joined(roids), "updated " + Joined(roids), "deleted " + roids[1], "created " + made.ROID }, heard);

            events.DataCreated -= created;
            events.DataUpdated -= updated;
            events.DataDeleted -= deleted;
            // Once the last handler is removed, the repository has no listeners, and the store and
            // delete below are not heard: the count stays 4.
            Assert.False(repository.HasListeners);
            repository.Store(new DataObject("Series"));
            repository.Delete(roids[0]);
            Assert.Equal(4, heard.Count);
        }

        [Fact]
        public void DataEventsStayAdvisedUntilTheirLastHandlerLeaves()
        {
            ConfigurationRepository repository = new ConfigurationRepository();
            IDataRepositoryEvents events = NativeContainer.Wrap<IDataRepositoryEvents>(repository, "CPMSDataRepository");
            List<string> heard = new List<string>();
            DataRepositoryEventHandler first = Record(heard, "first"), second = Record(heard, "second"), deleted = Record(heard, "deleted");
            events.DataCreated += first;
            events.DataCreated += second;
            events.DataDeleted += deleted;

            // Removing first leaves second subscribed. The deleted handler is removed before the
            // delete, so no deleted entry appears.
            events.DataCreated -= first;
            string[] roids = repository.Store(new DataObject("Image"), new DataObject("Image"));
            events.DataDeleted -= deleted;
            repository.Delete(roids[0]);
            Assert.Equal(new[] { "second " + Joined(roids) }, heard);
            // The created event still has second, so the repository keeps a listener.
            Assert.True(repository.HasListeners);

            events.DataCreated -= second;
            Assert.False(repository.HasListeners);
        }

        [Fact]
        public void ObjectTypeEventsReachTheHandlersOfTheirTypeUntilTheyAreRemoved()
        {
            ConfigurationRepository repository = new ConfigurationRepository();
            IDataRepositoryObjectTypeEvents events = NativeContainer.Wrap<IDataRepositoryObjectTypeEvents>(repository, "CPMSDataRepository");
            List<string> heard = new List<string>();
            DataRepositoryObjectTypeEventHandler created = RecordOfType(heard, "created"), updated = RecordOfType(heard, "updated"),
                deleted = RecordOfType(heard, "deleted");
            // the notifier of a type holds one handler per kind: created replaces the first, and is called once
            events.AddDataObjectTypeCreatedEventHandler("Study", RecordOfType(heard, "replaced"));
            events.AddDataObjectTypeCreatedEventHandler("Study", created);
            events.AddDataObjectTypeUpdatedEventHandler("Study", updated);
            events.AddDataObjectTypeDeletedEventHandler("Series", deleted);

            // Each notification carries only the ROIDs of its type, so both studies share one
            // entry. Study has no deleted handler and Series has only one, so the remaining events
            // go unheard.
            string[] roids = repository.Store(new DataObject("Study"), new DataObject("Series"), new DataObject("Study"));
            repository.Update(roids);
            repository.Delete(roids);
            string studies = "Study: " + Joined(roids[0], roids[2]);
            Assert.Equal(new[] { "created " + studies, "updated " + studies, "deleted Series: " + roids[1] }, heard);

            // the handlers of one type share one sink: removing one kind leaves the others of that type
            events.RemoveDataObjectTypeCreatedEventHandler("Study", created);
            roids = repository.Store(new DataObject("Study"), new DataObject("Series"));
            repository.Update(roids);
            repository.Delete(roids);
            // Skip(3) leaves out the entries from the first round.
            Assert.Equal(new[] { "updated Study: " + roids[0], "deleted Series: " + roids[1] }, heard.Skip(3));

            // Series only ever had a deleted handler, so removing a created handler from it is
            // refused with this message.
            NotPresentException refused = Assert.Throws<NotPresentException>(() => events.RemoveDataObjectTypeCreatedEventHandler("Series", created));
            Assert.Equal("No handler of Series events", refused.Message);
            events.RemoveDataObjectTypeUpdatedEventHandler("Study", updated);
            events.RemoveDataObjectTypeDeletedEventHandler("Series", deleted);
            // With every type's last handler gone, the repository has no listeners.
            Assert.False(repository.HasListeners);
        }

        [Fact]
        public void ANativeObjectTypeSinkAdvisedOnADotnetRepositoryIsCalledThroughItsWrapper()
        {
            ConfigurationRepository repository = new ConfigurationRepository();
            // The COM-facing side takes the sink as an IUnknown pointer together with its notify
            // IID. The sink is a native notifier held in a native container.
            IPMSDataRepositoryObjectTypeEvents comEvents = (IPMSDataRepositoryObjectTypeEvents)ComWrapperFactory.GetWrapperForObject(repository);
            List<string> heard = new List<string>();
            IntPtr sink = ComUtils.GetIUnknownForObject(NativeContainer.Holding(new DataRepositoryObjectTypeNotifier(0, RecordOfType(heard, "created"))));
            Guid notify = ComUtils.IPMSDataRepositoryObjectTypeNotifyGuid;
            try
            {
                // The sink is advised for Image only, so the Series stored between the two images
                // is not reported.
                comEvents.addDataObjectTypeCreatedEventHandler(ref notify, sink, "Image");
                string[] roids = repository.Store(new DataObject("Image"), new DataObject("Series"), new DataObject("Image"));
                Assert.Equal(new[] { "created Image: " + Joined(roids[0], roids[2]) }, heard);

                comEvents.removeDataObjectTypeCreatedEventHandler(ref notify, sink, "Image");
                Assert.False(repository.HasListeners);

                // Offering the sink under a different notify IID is refused, and nothing is
                // advised.
                FailException refused = Assert.Throws<FailException>(() =>
                {
                    Guid other = ComUtils.IPMSDataRepositoryNotifyGuid;
                    comEvents.addDataObjectTypeCreatedEventHandler(ref other, sink, "Image");
                });
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
                Assert.False(repository.HasListeners);
            }
            finally
            {
                // The sink pointer is released even if an assertion fails.
                ComUtils.Release(sink);
            }
        }

        [Fact]
        public void ATreeIsPulledFromASourceAndPushedToASink()
        {
            ConfigurationRepository ct = new ConfigurationRepository(), archive = new ConfigurationRepository();
            RepositoryFactory factory = Factory(ct, archive);
            ct.Store(Patient(), new DataObject("Study"));

            // The source comes from the wrapped source factory and is then wrapped again as a
            // source.
            IDataSource source = NativeContainer.Wrap<IDataSource>(
                NativeContainer.Wrap<IDataSourceFactory>(factory, "CPMSDataSourceFactory").CreateDataSource("CT"), "CPMSDataSource");
            // Connecting is refused until Init has set the type of tree to transfer.
            Assert.Equal("The DataSource is not initialized", Assert.Throws<FailException>(() => source.ConnectToSource()).Message);
            source.Init(new DataObject("Patient"));
            IDataSourceConnection pull = NativeContainer.Wrap<IDataSourceConnection>(source.ConnectToSource(), "CPMSDataSourceConnection");

            IDataSink sink = NativeContainer.Wrap<IDataSink>(
                NativeContainer.Wrap<IDataSinkFactory>(factory, "CPMSDataSinkFactory").CreateDataSink("Archive"), "CPMSDataSink");
            sink.Init(new DataObject("Patient"));
            IDataSinkConnection push = NativeContainer.Wrap<IDataSinkConnection>(sink.ConnectToSink(), "CPMSDataSinkConnection");

            List<string> pulled = new List<string>();
            int parent, control;
            // Each pull returns an object, the transfer number of its parent (0 for a tree root)
            // and how many objects are still to come. Pushing with the same numbers lets the sink
            // rebuild the tree. The stand-alone Study stored above is never pulled, because the
            // source takes Patient trees only.
            do
            {
                IDataObject next = pull.PullObject(out parent, out control);
                pulled.Add(next.Type + " under " + parent + ", " + control + " left");
                push.PushObject(next, parent, control);
            }
            while (control > 0);
            // The trace follows the numbering: the patient is 1, its studies 2 and 3, and the
            // Series sits under study 2, the first one.
            Assert.Equal(new[] { "Patient under 0, 3 left", "Study under 1, 2 left", "Study under 1, 1 left", "Series under 2, 0 left" }, pulled);
            // Once 0 is left, a further pull is refused.
            Assert.Throws<NotPresentException>(() => pull.PullObject(out parent, out control));

            // The archive now holds one Patient copy with the same shape, and that copy can be
            // reached by its ROID.
            DataObject copy = archive.Stored("Patient").Single();
            Assert.Equal("Patient", ((DataObject)archive.AccessObject(copy.ROID)).Type);
            Assert.Equal(new[] { "Study", "Study" }, copy.Children.Cast<DataObject>().Select(c => c.Type));
            Assert.Equal("Series", ((DataObject)copy.Children[0]).Children.Cast<DataObject>().Single().Type);

            // Parent 0 with 0 left pushes a one-object tree. BulkUsed grows by one attribute's
            // worth, while the cluster's size of 300 does not appear in the total.
            push.PushObjectWithBulk(WithAttribute("Patient"), 0, 0, Cluster(300));
            Assert.Equal(RepositoryConnection.BulkBytesPerAttribute, archive.BulkUsed);
            Assert.Equal(2, archive.Stored("Patient").Count());
            // The sink accepts only trees rooted at the type given in Init.
            FailException refused = Assert.Throws<FailException>(() => push.PushObject(new DataObject("Study"), 0, 0));
            Assert.Equal("The sink takes trees of Patient, not of Study", refused.Message);
            // each transfer numbers its objects afresh: 1 is no object of this one
            Assert.Throws<NotPresentException>(() => push.PushObject(new DataObject("Study"), 1, 0));

            // After closing, both connections refuse further transfers with FailException.
            pull.CloseSourceConnection();
            push.CloseSinkConnection();
            Assert.Throws<FailException>(() => pull.PullObject(out parent, out control));
            Assert.Throws<FailException>(() => push.PushObject(new DataObject("Patient"), 0, 0));
        }

        [Fact]
        public void DataObjectsAreAccessedByTheirROIDsAndASelectionIsRefused()
        {
            ConfigurationRepository repository = new ConfigurationRepository();
            DataObject patient = Patient();
            string[] roids = repository.Store(patient, new DataObject("Study"), new DataObject("Image"));
            IDataAccess access = NativeContainer.Wrap<IDataAccess>(repository, "CPMSDataRepository");
            // Access returns the stored instance itself.
            Assert.Same(patient, access.AccessObject(roids[0]));
            IPersistentDataObject made;
            // An object created under the patient gets its own ROID and is reachable by it.
            new RepositoryConnection(repository).CreateObject(new DataObject("Series"), patient, out made);
            Assert.Same(made, access.AccessObject(made.ROID));
            // AccessObjects returns objects in the requested order, here reversed.
            Assert.Equal(roids.Reverse(), access.AccessObjects(new ArrayList(roids.Reverse().ToArray())).Cast<IPersistentDataObject>().Select(o => o.ROID));
            Assert.Equal("No data object roid-x", Assert.Throws<NotPresentException>(() => access.AccessObject("roid-x")).Message);

            // only the n ROIDs of the call are asked for, not the rest of the (pooled, possibly longer) array
            NotPresentException missing = Assert.Throws<NotPresentException>(() => access.AccessObjects(new ArrayList { roids[0], "roid-y", roids[1] }));
            // The message names the first missing ROID, even when present ones surround it.
            Assert.Equal("No data object roid-y", missing.Message);
            missing = Assert.Throws<NotPresentException>(() => access.AccessObjects(new ArrayList { "roid-z" }));
            Assert.Equal("No data object roid-z", missing.Message);

            // Selection on the natively held repository is refused with this message.
            IPMSDataSelection selection = (IPMSDataSelection)NativeContainer.Holding(repository);
            FailException refused = Assert.Throws<FailException>(() =>
            {
                Guid query = ComUtils.IPMSDataQueryGuid;
                selection.setSelection(ref query, IntPtr.Zero);
            });
            Assert.Equal("Set Selection on native object not supported", refused.Message);
        }

        [Fact]
        public void SiblingsArePulledAndPushedAsAList()
        {
            ConfigurationRepository ct = new ConfigurationRepository(), archive = new ConfigurationRepository();
            // The source repository holds two Patients: the four-object tree and a one-attribute
            // patient with no children.
            ct.Store(Patient(), WithAttribute("Patient"));
            DataSource source = new DataSource(ct);
            source.Init(new DataObject("Patient"));
            IDataSourceConnection pull = NativeContainer.Wrap<IDataSourceConnection>(source.ConnectToSource(), "CPMSDataSourceConnection");
            DataSink sink = new DataSink(archive);
            sink.Init(new DataObject("Patient"));
            IDataSinkConnection push = NativeContainer.Wrap<IDataSinkConnection>(sink.ConnectToSink(), "CPMSDataSinkConnection");

            List<string> pulled = new List<string>();
            int parent, control;
            do
            {
                // PullObjects returns siblings as one list. Numbering is per object in pull order:
                // patients 1 and 2, studies 3 and 4, and the Series under study 3. "left" counts
                // the objects still to come.
                IList next = pull.PullObjects(out parent, out control);
                pulled.Add(string.Join(" ", next.Cast<IDataObject>().Select(o => o.Type)) + " under " + parent + ", " + control + " left");
                // Only the root batch goes with bulk. Of its two patients only the second has an
                // attribute, so BulkUsed equals one BulkBytesPerAttribute.
                if (parent == 0)
                    push.PushObjectsWithBulk(next, parent, control, Cluster(100));
                else
                    push.PushObjects(next, parent, control);
            }
            while (control > 0);
            Assert.Equal(new[] { "Patient Patient under 0, 3 left", "Study Study under 1, 1 left", "Series under 3, 0 left" }, pulled);
            Assert.Equal(RepositoryConnection.BulkBytesPerAttribute, archive.BulkUsed);
            // The archive's patients come back in pull order: the tree's patient with its two
            // studies, then the childless one.
            Assert.Equal(new[] { 2, 0 }, archive.Stored("Patient").Select(p => p.NumberOfChildren));
        }
    }
}
