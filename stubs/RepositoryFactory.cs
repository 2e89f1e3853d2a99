// Stand-in for the platform's repository factory and its data source and data sink factories: it hands out the
// repositories registered under their ids, and data sources and sinks over them.
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Stubs
{
    public class RepositoryFactory : IDataRepositoryFactory, IDataSourceFactory, IDataSinkFactory
    {
        private readonly Dictionary<string, ConfigurationRepository> repositories = new Dictionary<string, ConfigurationRepository>();

        public void Register(string repositoryId, ConfigurationRepository repository)
        {
            repositories.Add(repositoryId, repository);
        }

        public IDataRepository CreateDataRepository(string repositoryId)
        {
            return Repository(repositoryId);
        }

        public IDataSource CreateDataSource(string repositoryId)
        {
            return new DataSource(Repository(repositoryId));
        }

        public IDataSink CreateDataSink(string repositoryId)
        {
            return new DataSink(Repository(repositoryId));
        }

        private ConfigurationRepository Repository(string repositoryId)
        {
            ConfigurationRepository repository;
            if (!repositories.TryGetValue(repositoryId, out repository))
                throw new NotPresentException("No repository " + repositoryId);
            return repository;
        }
    }
}
