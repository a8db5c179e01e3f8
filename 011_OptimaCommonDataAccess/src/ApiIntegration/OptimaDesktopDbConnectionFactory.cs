/*
 * Hands out configuration and company database connections by forwarding both requests to the data
 * context given at construction. The constructor runs the startup initialization hook before
 * storing that context, and the context is the only state kept.
 */
#pragma warning disable CS0649
#pragma warning disable CS0169
#pragma warning disable CS1591
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Optima.Core.Abstractions;

namespace Optima.Common.DataAccess.ApiIntegration
{
    public class OptimaDesktopDbConnectionFactory : IOptimaDbConnectionFactory
    {
        private readonly IDataContext dataContext;

        public OptimaDesktopDbConnectionFactory(IDataContext dataContext)
        {
            // The hook runs on every construction, before the context is stored.
            StartupInitialization.StartupHelper.Initialize();
            this.dataContext = dataContext;
        }

        public IDbConnection CreateConfigConnection()
        {
            return dataContext.CreateConfigConnection();
        }
        public IDbConnection CreateCompanyConnection()
        {
            return dataContext.CreateCompanyConnection();
        }
    }
}
