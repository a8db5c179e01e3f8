/*
 * Every 905 seconds, imports the sales invoice package from the first day of the previous month
 * through KSeFImportPackageService and reports the outcome as a success or warning alert. It
 * starts 5 seconds after login, 15 seconds before the purchase job. It checks no config value or
 * operator right and never requests a retry.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAgent.Operations;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.KSeF;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    public class KSeFImportSalesInvoicesPackageJobParameters : IRepeatingBackgroundJobParameters
    {
        public int StartInSeconds => 5; // start 5 s after login
        /// <summary>
        /// Also 905 s, the same interval as the purchase import job: 15 minutes and 5 seconds.
        /// </summary>
        public int IntervalInSeconds => 905; // cyklicznie co 15 minut
    }

    public class KSeFImportSalesInvoicesPackageJobResult : BaseAlertableBackgroundJobResult
    {

    }

    /// <summary>
    /// MaxRetries is 0, and ExecuteCore never sets Retry, so a failure surfaces only as the warning
    /// alert.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.KSeFImportSalesInvoicesPackage, BackgroundJobKind.Direct, MaxRetries = 0)]
    public class KSeFImportSalesInvoicesPackageJob : BaseAlertableBackgroundJob<KSeFImportSalesInvoicesPackageJobParameters, KSeFImportSalesInvoicesPackageJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(KSeFImportSalesInvoicesPackageJob));

        /// <summary>
        /// Works like the purchase job: one blocking import call, with every exception,
        /// cancellation included, logged and turned into the warning alert.
        /// </summary>
        protected override Task<KSeFImportSalesInvoicesPackageJobResult> ExecuteCore(KSeFImportSalesInvoicesPackageJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            var result = new KSeFImportSalesInvoicesPackageJobResult();
            try
            {
                var dateFrom = DateTime.Today.AddMonths(-1);
                // On a 31st that follows a 30-day month, AddMonths(-1) clamps to the 30th and
                // AddDays(-29) reaches the 1st.
                var dateFirstDayOfMonth = dateFrom.AddDays(1 - dateFrom.Day);
                // Blocking wait on the async import; its exception is rethrown unwrapped into the
                // catch below.
                KSeFImportPackageService.GetAutoRangeSalesInvoicesPackage(dateFirstDayOfMonth, cancellationToken)
                    .GetAwaiter()
                    .GetResult();
                result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Success, AlertSeverity.Success);
            }
            catch (Exception ex)
            {
                log.Error("Błąd pobierania paczki faktur sprzedaży z KSeF", ex);
                result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Error, AlertSeverity.Warning);
            }

            return Task.FromResult(result);
        }

        protected override string GetAlertCaption(KSeFImportSalesInvoicesPackageJobParameters parameters)
        {
            // The caption and the generic error text use the sales resources, matching the alerts
            // that ExecuteCore sets.
            return Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Caption;
        }

        protected override string GetGenericErrorDescription(KSeFImportSalesInvoicesPackageJobParameters parameters)
        {
            return Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Error;
        }
        protected override ViewId? GetDefaultViewId(KSeFImportSalesInvoicesPackageJobParameters parameters)
        {
            return ViewId.BackgroundJobs_Sync;
        }
    }
}
