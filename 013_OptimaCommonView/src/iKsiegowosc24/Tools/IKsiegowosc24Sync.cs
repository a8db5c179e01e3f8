/*
 * Runs one sync call against an IKsiegowosc24 service taken from a new service scope. An
 * unsuccessful OptimaResult and any thrown exception both lead to the error path. Only exceptions
 * are logged here; alerts are gated by CanSendAlerts and need a non-null manager. Alert display is
 * moved to the main thread when the invoker asks for it.
 */
using log4net;
using Optima.Common.Logic;
using Optima.Common.View.Alerts;
using Optima.Core.IKsiegowosc24;
using Optima.Results;
using System;
using System.Threading.Tasks;

namespace Optima.Common.View.iKsiegowosc24.Tools
{
    internal static class IKsiegowosc24Sync
    {
        private static readonly bool CanSendAlerts = false;

        /// <summary>
        /// The message given here is used both for logging and as the alert text.
        /// </summary>
        public static async Task SendAction(OptimaContext context, string errorMessage,
            Func<IIKsiegowosc24Service, Task<OptimaResult>> syncCall,
            IAlertManager alertManager,
            ILog logger)
        {
            try
            {
                // The scope is disposed only after the awaited call finishes, so the service stays
                // usable for the whole call.
                using (var scope = context.Services.CreateScope())
                {
                    var result = await syncCall(scope.IKsiegowosc24Service).ConfigureAwait(false);
                    // A result that is not a success is not logged here, only passed on to the
                    // alert path.
                    if (!result.IsSuccess)
                    {
                        ShowAlertError(context, errorMessage, alertManager, logger);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(errorMessage, e);
                ShowAlertError(context, errorMessage, alertManager, logger);
            }
        }

        private static void ShowAlertError(OptimaContext context, string message, IAlertManager alertManager, ILog logger)
        {
            // When this flag is false, the method returns before checking the manager or the main
            // thread.
            if (!CanSendAlerts)
            {
                return;
            }

            if (alertManager == null)
            {
                return;
            }

            try
            {
                Action showAlert = () => alertManager.ShowAlert(AlertSeverity.Error, "iKsięgowość24", message);
                // With no invoker, or when the current thread needs no marshalling, the alert runs
                // directly on the calling thread.
                if (context.MainThreadInvoker != null && context.MainThreadInvoker.InvokeRequired)
                {
                    context.MainThreadInvoker.Invoke(showAlert);
                }
                else
                {
                    showAlert();
                }
            }
            catch (Exception ex)
            {
                logger.Error("Wystąpił błąd przy wyświetlaniu alertu o błędzie synchronizacji iK24", ex);
            }
        }
    }
}
