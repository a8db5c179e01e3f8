/*
 * Passes JPK uploads to one JpkStorageHandler, built in the constructor from the shared
 * OptimaContext data context. The dynamic JPK library is therefore loaded once per instance and
 * reused by each Upload call.
 */
using JPK;
using JpkStorageLoader;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using System;
using System.Data;

namespace Optima.Common.Logic.JPK
{
    public class JpkOptimaStorage
    {
        private JpkStorageHandler storage;

        public JpkOptimaStorage(object login, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
        {
            storage = new JpkStorageHandler(OptimaContext.Instance.Data, login, companyConnectionFactory, configConnectionFactory);
        }

        public bool Upload(int jpkId, int uploadMethod, object revenueAmount = null)
        {
            return storage.Upload(jpkId, uploadMethod, revenueAmount);
        }
    }
}
