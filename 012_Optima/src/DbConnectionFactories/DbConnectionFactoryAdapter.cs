/*
 * Adapts IOptimaDbConnectionFactory to the task-based IDbConnectionFactory. Each call opens the
 * connection synchronously before Task.FromResult wraps it in a completed task, so a failure in
 * the wrapped factory throws from the call itself instead of faulting the returned task.
 */
using System.Data;
using System.Threading.Tasks;
using Optima.Base.Abstractions.Database;
using Optima.Core.Abstractions;

namespace DbConnectionFactories
{
    internal class DbConnectionFactoryAdapter : IDbConnectionFactory
    {
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

        public DbConnectionFactoryAdapter(IOptimaDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;
        }

        public Task<IDbConnection> CreateCompanyConnection()
        {
            return Task.FromResult(_dbConnectionFactory.CreateCompanyConnection());
        }

        public Task<IDbConnection> CreateConfigConnection()
        {
            return Task.FromResult(_dbConnectionFactory.CreateConfigConnection());
        }
    }
}
