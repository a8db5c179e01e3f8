/*
 * Starts a clients sync in the background through the shared SendAction helper. It passes the
 * failure message from resources, the static AlertManager and this class's logger, and the caller
 * does not wait for the result.
 */
using log4net;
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
    public static class IKsiegowosc24SyncClients
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(IKsiegowosc24SyncClients));
        private static readonly string errorMessage = iKsiegowosc24Resources.ClientSyncFailed;

        /// <summary>
        /// This is shared by every caller of the class. While it is null, SendAction is given no
        /// manager and no alert can be shown.
        /// </summary>
        private static IAlertManager _alertManager;
        public static IAlertManager AlertManager
        {
            get { return _alertManager; }
            set { _alertManager = value; }
        }

        /// <summary>
        /// async void returns nothing the caller can await. Failures are handled inside SendAction,
        /// which catches exceptions and logs them, so the only trace of a failure is the log or an
        /// alert.
        /// </summary>
        public static async void SyncClientsInBackground(OptimaContext context)
        {
            await SendAction(context, errorMessage, (svc) => svc.SyncClientsAsync(), AlertManager, _logger).ConfigureAwait(false);
        }
    }
}
