/*
 * Starts an operators sync in the background through the shared SendAction helper. It passes this
 * class's failure message, the static AlertManager and its own logger, and forwards the previous
 * department id into the service call.
 */
using Optima.Common.Logic;
using Optima.Common.View.Alerts;
using Optima.Common.View.Properties;
using System.Threading.Tasks;
using static Optima.Common.View.iKsiegowosc24.Tools.IKsiegowosc24Sync;

namespace Optima.Common.View.iKsiegowosc24.Sync
{
    /// <summary>
    /// Synchronizacja konta Dalnerix ERP Optima z serwisem współpracy z biurem rachunkowym “iKsięgowość24”.
    /// </summary>
    public static class IKsiegowosc24SyncOperators
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(IKsiegowosc24SyncOperators));
        private static readonly string errorMessage = iKsiegowosc24Resources.OperatorSyncFailed;

        /// <summary>
        /// This is a single static slot for every caller. Leaving it null means SendAction gets no
        /// manager and shows no alert.
        /// </summary>
        private static IAlertManager _alertManager;
        public static IAlertManager AlertManager
        {
            get { return _alertManager; }
            set { _alertManager = value; }
        }

        /// <summary>
        /// previousOfficeDepartmentId defaults to 0 when omitted and is captured by the lambda for
        /// the service call. As an async void method, it cannot be awaited by the caller.
        /// </summary>
        public static async void SyncOperatorsInBackground(OptimaContext context, int previousOfficeDepartmentId = 0)
        {
            await SendAction(context, errorMessage, (svc) => svc.SyncOperatorsAsync(previousOfficeDepartmentId), AlertManager, _logger).ConfigureAwait(false);
        }
    }
}
