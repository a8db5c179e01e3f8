/*
 * Every 905 seconds, imports the purchase invoice package from the first day of the previous month
 * through KSeFImportPackageService and reports success or a warning as an alert. It checks no
 * config value or operator right before importing.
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
    public class KSeFImportPurchaseInvoicesPackageJobParameters : IRepeatingBackgroundJobParameters
    {
        public int StartInSeconds => 20; // start 20 s after login
        /// <summary>
        /// 905 s is 15 minutes plus 5 seconds.
        /// </summary>
        public int IntervalInSeconds => 905; // cyklicznie co 15 minut
    }

    public class KSeFImportPurchaseInvoicesPackageJobResult : BaseAlertableBackgroundJobResult
    {

    }

    /// <summary>
    /// MaxRetries is 0, and ExecuteCore never sets Retry, so a failure shows only as the warning
    /// alert.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.KSeFImportPurchaseInvoicesPackage, BackgroundJobKind.Direct, MaxRetries = 0)]
    public class KSeFImportPurchaseInvoicesPackageJob : BaseAlertableBackgroundJob<KSeFImportPurchaseInvoicesPackageJobParameters, KSeFImportPurchaseInvoicesPackageJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(KSeFImportPurchaseInvoicesPackageJob));

        /// <summary>
        /// Every exception, cancellation included, is caught, logged and turned into the warning
        /// alert, so a cancelled run also reports a warning.
        /// </summary>
        protected override Task<KSeFImportPurchaseInvoicesPackageJobResult> ExecuteCore(KSeFImportPurchaseInvoicesPackageJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            var result = new KSeFImportPurchaseInvoicesPackageJobResult();
            try
            {
                var dateFrom = DateTime.Today.AddMonths(-1);
                // On the 15th, AddMonths(-1) gives the prior month's 15th, and AddDays(1 - 15)
                // moves back 14 days to its 1st.
                var dateFirstDayOfMonth = dateFrom.AddDays(1 - dateFrom.Day);
                // GetAwaiter().GetResult() blocks the job thread until the import ends and
                // rethrows its exception unwrapped, so the catch sees the original exception type.
                KSeFImportPackageService.GetAutoRangePurchaseInvoicesPackage(dateFirstDayOfMonth, cancellationToken)
                    .GetAwaiter()
                    .GetResult();
                result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Success, AlertSeverity.Success);
            }
            catch (Exception ex)
            {
                log.Error("Błąd pobierania paczki faktur zakupu z KSeF", ex);
                result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Error, AlertSeverity.Warning);
            }

            return Task.FromResult(result);
        }           

        protected override string GetAlertCaption(KSeFImportPurchaseInvoicesPackageJobParameters parameters)
        {
            return Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Caption;
        }

        protected override string GetGenericErrorDescription(KSeFImportPurchaseInvoicesPackageJobParameters parameters)
        {
            return Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Error;
        }
        protected override ViewId? GetDefaultViewId(KSeFImportPurchaseInvoicesPackageJobParameters parameters)
        {
            return ViewId.BackgroundJobs_Sync;
        }
    }
}
