/*
 * Decides whether operators and clients may sync automatically; the base condition is only that
 * the database belongs to an accounting office.
 */
using System.Data.SqlClient;
using Optima.Common.Logic;

namespace Optima.Common.View.iKsiegowosc24.Sync
{
    public static class IKsiegowosc24SyncEligibility
    {
        public static bool ShouldAutoSyncOperatorsAndClientsBaseCond(OptimaContext optimaContext)
        {
            return new AccountOfficeHelper(optimaContext).IsAccountingOffice;
        }
    }
}
