/*
 * Receives secure connection info for the company, configuration and ADO configuration databases;
 * IDataContext.InitDataConsumer takes such a consumer.
 */
using Optima.Common.DataAccess.SqlClient;

namespace Optima.Common.DataAccess
{
    public interface IDataConsumer
    {
        void SetCompanyConnectionInfo(OpDbSecureConnectionInfo companyConnectionInfo);
        void SetConfigConnectionInfo(OpDbSecureConnectionInfo configConnectionInfo);

        void SetAdoConfigConnectionInfo(OpDbSecureConnectionInfo adoConfigConnectionInfo);
    }
}
