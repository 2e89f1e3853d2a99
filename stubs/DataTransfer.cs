// Stand-in for the platform's data sources and data sinks over a repository (the transfer of data object trees, as a
// DICOM import or export does): a source pulls the stored objects of the type its init data has, each tree breadth
// first, numbered in sequence and naming their parent's number; a sink takes objects pushed the same way, hangs a copy
// of each under the parent its number names (in the same transfer), takes their bulk data from a cluster pushed with
// them, and stores the trees of the transfer in the repository when the last arrives.
using System.Collections;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    /// <summary>What a source and a sink share: their repository and the object type that their init data names.</summary>
    public abstract class DataTransferEnd
    {
        protected readonly ConfigurationRepository repository;
        protected string objectType;

        protected DataTransferEnd(ConfigurationRepository repository)
        {
            this.repository = repository;
        }

        public void Init(IDataObject initData)
        {
            objectType = initData.Type;
        }

        protected void CheckInitialized()
        {
            if (objectType == null)
                throw new FailException("The " + GetType().Name + " is not initialized");
        }
    }

    public class DataSource : DataTransferEnd, IDataSource
    {
        public DataSource(ConfigurationRepository repository) : base(repository)
        {
        }

        public IDataSourceConnection ConnectToSource()
        {
            CheckInitialized();
            return new DataSourceConnection(repository.Stored(objectType));
        }
    }

    public class DataSourceConnection : IDataSourceConnection
    {
        /// <summary>The objects to pull, in sequence, each with its parent's sequence number (0 for a root).</summary>
        private readonly List<KeyValuePair<DataObject, int>> sequence = new List<KeyValuePair<DataObject, int>>();
        private int pulled;
        private bool closed;

        public DataSourceConnection(IEnumerable<DataObject> roots)
        {
            foreach (DataObject root in roots)
                sequence.Add(new KeyValuePair<DataObject, int>(root, 0));
            for (int i = 0; i < sequence.Count; i++)
                foreach (DataObject child in sequence[i].Key.Children)
                    sequence.Add(new KeyValuePair<DataObject, int>(child, i + 1));
        }

        /// <summary>Pulls the next object; transferControl tells how many are left after it.</summary>
        public IDataObject PullObject(out int parentSequenceNumber, out int transferControl)
        {
            if (closed)
                throw new FailException("The source connection is closed");
            if (pulled == sequence.Count)
                throw new NotPresentException("No data object left to pull");
            parentSequenceNumber = sequence[pulled].Value;
            transferControl = sequence.Count - ++pulled;
            return sequence[pulled - 1].Key;
        }

        /// <summary>Pulls the next object and the siblings that follow it.</summary>
        public IList PullObjects(out int parentSequenceNumber, out int transferControl)
        {
            ArrayList siblings = new ArrayList { PullObject(out parentSequenceNumber, out transferControl) };
            while (pulled < sequence.Count && sequence[pulled].Value == parentSequenceNumber)
                siblings.Add(PullObject(out parentSequenceNumber, out transferControl));
            return siblings;
        }

        public void CloseSourceConnection()
        {
            closed = true;
        }
    }

    public class DataSink : DataTransferEnd, IDataSink
    {
        public DataSink(ConfigurationRepository repository) : base(repository)
        {
        }

        public IDataSinkConnection ConnectToSink()
        {
            CheckInitialized();
            return new DataSinkConnection(repository, objectType);
        }
    }

    public class DataSinkConnection : IDataSinkConnection
    {
        private readonly ConfigurationRepository repository;
        private readonly string objectType;
        private readonly List<DataObject> received = new List<DataObject>();
        private readonly List<DataObject> roots = new List<DataObject>();
        private bool closed;

        public DataSinkConnection(ConfigurationRepository repository, string objectType)
        {
            this.repository = repository;
            this.objectType = objectType;
        }

        public void PushObject(IDataObject dataObject, int parentSequenceNumber, int transferControl)
        {
            Push(dataObject, parentSequenceNumber, transferControl, null);
        }

        /// <summary>
        /// Takes the next object of the sequence, with its bulk data (RepositoryConnection.BulkBytesPerAttribute bytes per
        /// attribute) from dataCluster where one is given; transferControl tells how many are still to come.
        /// </summary>
        private void Push(IDataObject dataObject, int parentSequenceNumber, int transferControl, IBulkDataCluster dataCluster)
        {
            if (closed)
                throw new FailException("The sink connection is closed");
            DataObject pushed = new DataObject(dataObject.Type);
            pushed.InitFrom(dataObject);
            if (parentSequenceNumber == 0 && !pushed.IsKindOfType(objectType))
                throw new FailException("The sink takes trees of " + objectType + ", not of " + pushed.Type);
            if (parentSequenceNumber > received.Count)
                throw new NotPresentException("No data object " + parentSequenceNumber + " pushed yet");
            if (dataCluster != null)
            {
                long size = RepositoryConnection.BulkBytesPerAttribute * pushed.NumberOfAttributes;
                pushed.Bulk = dataCluster.CreateBulkData(size);
                repository.BulkUsed += size;
            }
            if (parentSequenceNumber == 0)
                roots.Add(pushed);
            else
                received[parentSequenceNumber - 1].AddChild(pushed);
            received.Add(pushed);
            if (transferControl == 0)
            {
                repository.Store(roots.ToArray());
                roots.Clear();
                received.Clear();
            }
        }

        /// <summary>The bulk data of the object comes in a cluster: the repository counts what it takes as used.</summary>
        public void PushObjectWithBulk(IDataObject dataObject, int parentSequenceNumber, int transferControl, IBulkDataCluster dataCluster)
        {
            Push(dataObject, parentSequenceNumber, transferControl, dataCluster);
        }

        public void PushObjects(IList dataObjects, int parentSequenceNumber, int transferControl)
        {
            PushObjectsWithBulk(dataObjects, parentSequenceNumber, transferControl, null);
        }

        public void PushObjectsWithBulk(IList dataObjects, int parentSequenceNumber, int transferControl, IBulkDataCluster dataCluster)
        {
            for (int i = 0; i < dataObjects.Count; i++)
                Push((IDataObject)dataObjects[i], parentSequenceNumber, transferControl + dataObjects.Count - 1 - i, dataCluster);
        }

        public void CloseSinkConnection()
        {
            closed = true;
        }
    }
}
