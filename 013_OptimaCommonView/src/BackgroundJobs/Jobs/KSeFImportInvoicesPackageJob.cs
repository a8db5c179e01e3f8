/*
 * Every 61 seconds, imports the recent purchase invoice package and then the sales package through
 * KSeFImportPackageService, and starts agents through KSeFAiAgentsHelper for each returned invoice
 * id. Each part runs only when the AktywujWymianeDanychZKSeF value is 1, the operator's general
 * receive right is 1 and that part's own operator right is 1. The value and the general right are
 * read again between the parts. Quartz's DisallowConcurrentExecution keeps runs of this job from
 * overlapping. Cancellation returns at once, while any other failure in a part sets a warning and
 * lets the next part run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CDNBase;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAgent.Operations;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.KSeF;
using Optima.Common.View.Alerts;
using Quartz;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    public class KSeFImportInvoicesPackageJobParameters : IRepeatingBackgroundJobParameters
    {
        public int StartInSeconds => 5; // start 5 s after login
        public int IntervalInSeconds => 61; // cyklicznie co 61 sek
    }

    public class KSeFImportInvoicesPackageJobResult : BaseAlertableBackgroundJobResult
    {

    }

    /// <summary>
    /// Zadanie w tle do importu paczek faktur KSeF - zakupowych i sprzedaży
    /// </summary>
    [BackgroundJobType(BackgroundJobType.KSeFImportInvoicesPackage, BackgroundJobKind.Long)]
    [DisallowConcurrentExecution]
    public class KSeFImportInvoicesPackageJob : BaseAlertableBackgroundJob<KSeFImportInvoicesPackageJobParameters, KSeFImportInvoicesPackageJobResult, IAlertableBackgroundJobContext>
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(KSeFImportInvoicesPackageJob));

        /// <summary>
        /// Read from the login info on each call rather than kept in a field.
        /// </summary>
        private static IParametryOperatora GetOperatorParameters(IAlertableBackgroundJobContext context)
        {
            return context.OptimaContext.OptimaAccess.LoginInfo.OperatorParam;
        }

        /// <summary>
        /// Both the config value and the operator's general receive right must equal 1; any other
        /// value disables the whole run.
        /// </summary>
        private bool IsConfigurationEnabled(IAlertableBackgroundJobContext context)
        {
            if (context.OptimaContext.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 1)
                return false;
            if (GetOperatorParameters(context).KSeF_PrawoDoOdbieraniaeFaktur != 1)
                return false;
            return true;
        }

        protected override Task<KSeFImportInvoicesPackageJobResult> ExecuteCore(KSeFImportInvoicesPackageJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            var result = new KSeFImportInvoicesPackageJobResult();
            // Starts without an alert, so a disabled run, or one cancelled during the purchase
            // part, returns without one.
            result.ShowAlert = false;

            if (!IsConfigurationEnabled(context))
                return Task.FromResult(result);

            if (GetOperatorParameters(context).KSeF_PrawoDoOdbieraniaeFakturZakupu == 1)
            {
                // pobierz faktury zakupu
                try
                {
                    var dateFrom = DateTime.Today.AddMonths(-1);
                    // Day 1 of the previous month. On the 15th, AddMonths(-1) gives the prior
                    // month's 15th and AddDays(1 - 15) steps back to its 1st. On a 31st that
                    // follows a 30-day month, AddMonths first clamps to the 30th.
                    var dateFirstDayOfMonth = dateFrom.AddDays(1 - dateFrom.Day);
                    // Blocks on the async import. HandleNewInvoices runs inside the try, so an
                    // exception while launching agents for one id skips the remaining ids and
                    // produces the error alert.
                    HandleNewInvoices(KSeFImportPackageService.GetAutoRangePurchaseInvoicesPackage(dateFirstDayOfMonth, cancellationToken).GetAwaiter().GetResult(), true);
                    result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Success, AlertSeverity.Success);
                }
                catch (OperationCanceledException)
                {
                    // Returning here also skips the sales part.
                    log.Info("Anulowano pobieranie paczki faktur zakupu z KSeF");
                    return Task.FromResult(result);
                }
                catch (Exception ex)
                {
                    log.Error("Błąd pobierania paczki faktur zakupu z KSeF", ex);
                    result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Error, AlertSeverity.Warning);
                }
            }

            // Catches cancellation that is signalled without an OperationCanceledException, for
            // instance after the purchase part has completed.
            if (cancellationToken.IsCancellationRequested)
                return Task.FromResult(result);

            // Evaluated again, so a value or right that changed while the purchase part ran stops
            // the sales part.
            if (!IsConfigurationEnabled(context))
                return Task.FromResult(result);

            if (GetOperatorParameters(context).KSeF_PrawoDoOdbieraniaeFakturSprzedazy == 1)
            {
                // pobierz faktury sprzedaży
                try
                {
                    var dateFrom = DateTime.Today.AddMonths(-1);
                    var dateFirstDayOfMonth = dateFrom.AddDays(1 - dateFrom.Day);
                    // Passing false routes the returned ids to the agents as sales documents.
                    HandleNewInvoices(KSeFImportPackageService.GetAutoRangeSalesInvoicesPackage(dateFirstDayOfMonth, cancellationToken).GetAwaiter().GetResult(), false);
                    result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Success, AlertSeverity.Success);
                }
                catch (OperationCanceledException)
                {
                    log.Info("Anulowano pobieranie paczki faktur sprzedaży z KSeF");
                    // Returns the result as it stands, which may still carry the purchase part's
                    // alert.
                    return Task.FromResult(result);
                }
                catch (Exception ex)
                {
                    log.Error("Błąd pobierania paczki faktur sprzedaży z KSeF", ex);
                    result.SetAlert(Properties.BackgroundJobs_Resources.KSeFImportSalesInvoicesPackage_Error, AlertSeverity.Warning);
                }
            }

            return Task.FromResult(result);
        }

        private static void HandleNewInvoices(System.Collections.Generic.IReadOnlyList<int> invoiceIds, bool isPurchase)
        {
            // A null or empty list returns without doing anything. Each id is passed with
            // OptimaContext.Instance, not with the job context's OptimaContext.
            if (invoiceIds == null || invoiceIds.Count == 0)
                return;

            foreach (int invoiceId in invoiceIds)
            {
                KSeFAiAgentsHelper.LaunchKSeFAgentsForDocument(invoiceId, isPurchase, OptimaContext.Instance);
            }
        }

        protected override string GetAlertCaption(KSeFImportInvoicesPackageJobParameters parameters)
        {
            // A single caption serves both parts.
            return Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Caption; // caption zakupu - fallback
        }

        protected override string GetGenericErrorDescription(KSeFImportInvoicesPackageJobParameters parameters)
        {
            return Properties.BackgroundJobs_Resources.KSeFImportPurchaseInvoicesPackage_Error; // error zakupu - fallback
        }

        protected override ViewId? GetDefaultViewId(KSeFImportInvoicesPackageJobParameters parameters)
        {
            return ViewId.BackgroundJobs_Sync;
        }
    }
}
