/*
 * Runs a background alert job that collects UPO confirmations from KSeF for recent documents.
 * ExecuteCore checks a configuration flag, an operator flag and a live KSeF connection, then
 * applies a wait countdown, queries candidate document ids and passes them to SendKSeFUPOPickup.
 * SendKSeFUPOPickup counts picked-up documents and warning sessions, and those counts become the
 * alert text. The countdown is kept in Wait and WaitTime on the parameters object, so it only
 * carries over if the same parameters reach the next run. TestJob, defined below, sleeps and then
 * raises a fixed info alert.
 */
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Licensing;
using Optima.Common.View.KSeF;

using Optima.Common.View.Properties;

using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using System.Linq;
using Optima.Common.View.Alerts;
using Optima.Common.DataAccess;
using Optima.Common.Logic.ApiIntegration;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    [BackgroundJobType(BackgroundJobType.KSeFUPOPickup, BackgroundJobKind.AlertUser)]
    [LicensesNeeded(License.Kseg)]
    public class KSeFUPOPickupJob : BaseAlertableBackgroundJob<KSeFUPOPickupJobParameters, KSeFUPOPickupJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(KSeFUPOPickupJob));

        protected override Task<KSeFUPOPickupJobResult> ExecuteCore(KSeFUPOPickupJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            KSeFUPOPickupJobResult result = new KSeFUPOPickupJobResult();


            // The company setting and the logged-in operator's parameter must both equal 1. Any
            // other value ends the run quietly, with no alert and no KSeF call.
            if ((context.OptimaContext.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 1) || context.OptimaContext.OptimaAccess.LoginInfo.OperatorParam.WysylanieFakturDoKSeF != 1)
            {
                result.ShowAlert = false;
                return Task.FromResult(result);
            }

            bool IsOk = false;
            try
            {
                KSeFCertificateConfig kSeFCertificateConfig = new KSeFCertificateConfig(null, false);
                // The async connection check is blocked on through Result. An exception from it
                // arrives wrapped in AggregateException and is only logged, so IsOk stays false
                // and the run ends without an alert.
                IsOk = Task.Run(async () => await kSeFCertificateConfig.ConnectionIsOK()).Result;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            if (!IsOk)
            {
                Log.Info("Brak połączenia lub autoryzacji w KSeF");
                result.ShowAlert = false;
                return Task.FromResult(result);
            }

            // This is the countdown left by an earlier failure: each run while WaitTime is
            // positive subtracts one interval and skips. Example: IntervalInSeconds 60 and
            // WaitTime 360 skip six runs (360, 300, ... 60), and the seventh run sees 0 and tries
            // again.
            if (parameters.Wait == true && parameters.WaitTime > 0)
            {
                parameters.WaitTime = parameters.WaitTime - parameters.IntervalInSeconds;
                result.ShowAlert = false;
                return Task.FromResult(result);
            }            

            try
            {
                object[] _SessionReferenceNumberByFaktur = null;
                try
                {
                    // Selects ids of documents with KSeF status id 1 that are not in the buffer,
                    // have a session reference number and are dated no earlier than two days ago.
                    // The cast to date drops the time, so that whole day counts.
                    string _sql = "SELECT TrN_TrNId FROM CDN.TraNag WHERE TrN_KSeFStatusId = 1 AND TrN_Bufor = 0 AND TrN_KSeFSessionReferenceNumber IS NOT NULL AND TrN_DataDok >= CAST(DATEADD(day, -2, GETDATE()) AS date)"; 
                    _SessionReferenceNumberByFaktur = context.OptimaContext.Data.SqlUtils.GetSqlList(_sql, false)?.ToArray();
                }
                catch (Exception ex)
                {
                    Log.Error("Błąd pobierania listy dokumentów do pobierania UPO KSeF", ex);
                }

                // A failed query was logged above and arrives here as null. It ends the run like
                // an empty result and leaves the wait state untouched.
                if (_SessionReferenceNumberByFaktur == null || _SessionReferenceNumberByFaktur.Length == 0)
                {
                    result.ShowAlert = false;
                    return Task.FromResult(result);
                }


                // When both counts are positive, SetAlert is called twice and the warning call
                // comes last.
                var (countSuccess, countWarning) = SendKSeFUPOPickup(context, _SessionReferenceNumberByFaktur);
                if (countSuccess > 0)
                {
                    result.SetAlert(string.Format(BackgroundJobs_Resources.KSeFUPOPickup_Success, countSuccess), AlertSeverity.Success);
                }

                if (countWarning > 0)
                {
                    result.SetAlert(string.Format(BackgroundJobs_Resources.KSeFUPOPickup_Warning, countWarning), AlertSeverity.Warning);
                }

                // A completed pickup clears Wait and leaves WaitTime as it is.
                parameters.Wait = false;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // A first failure only sets Wait, so with WaitTime at 0 the next run tries again
                // at once. A second failure in a row sets WaitTime to six intervals, which starts
                // the countdown above. A non-int id failing the Cast in SendKSeFUPOPickup also
                // lands here.
                if (parameters.Wait)
                {
                    parameters.WaitTime = parameters.IntervalInSeconds * 6;
                }
                parameters.Wait = true;
            }

            return Task.FromResult(result);
        }


        /// <summary>
        /// Returns the picked-up document count and the warning session count. GetUpo is blocked on
        /// inside a service scope that is disposed before the method returns. Example: one session
        /// with status 200 and three Dokument entries, plus one with status 400 and no Result,
        /// gives (3, 1).
        /// </summary>
        private (int, int) SendKSeFUPOPickup(IAlertableBackgroundJobContext context, object[] SessionReferenceNumberByFaktur)
        {
            var countSuccess = 0;
            var countWarning = 0;

            using (var scope = context.OptimaContext.Services.CreateScope())
            {
                var upo = scope.KSeFExportService.GetUpo(SessionReferenceNumberByFaktur.Cast<int>().ToArray()).GetAwaiter().GetResult();
                foreach (var session in upo)
                {
                    // Each session whose status is not 200 adds one warning. A session with no
                    // SessionStatus adds none.
                    if (session.SessionStatus != null && (int)session.SessionStatus.StatusEnum != 200)
                    {
                        countWarning += 1;
                    }

                    if (session.Result != null)
                    {
                        countSuccess += session.Result.Dokument.Length;
                    }
                }
            }

            return (countSuccess, countWarning);
        }

        protected override string GetAlertCaption(KSeFUPOPickupJobParameters parameters)
        {
            return BackgroundJobs_Resources.KSeFUPOPickup_Caption;
        }

        protected override string GetGenericErrorDescription(KSeFUPOPickupJobParameters parameters)
        {
            return string.Empty;
        }

        protected override ViewId? GetDefaultViewId(KSeFUPOPickupJobParameters parameters)
        {
            return ViewId.Default;
        }
    }

    /// <summary>
    /// Parameters for TestJob, with a fixed start delay of 10 seconds.
    /// </summary>
    public class TestJobParameters : IBackgroundJobParameters
    {
        public int StartInSeconds => 10;

        public int Value { get; set; }
    }

    public class TestJobResult : BaseAlertableBackgroundJobResult
    {
    }


    /// <summary>
    /// Registered under the ExportContractors job type and needs the Zfkn license.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.ExportContractors, BackgroundJobKind.AlertUser)]
    [LicensesNeeded(License.Zfkn)]
    public class TestJob : BaseAlertableBackgroundJob<TestJobParameters, TestJobResult, IAlertableBackgroundJobContext>
    {
        protected override Task<TestJobResult> ExecuteCore(TestJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            TestJobResult result = new TestJobResult();

            // Blocks the running thread for 200 seconds (200 * 1000 ms) before the alert is set.
            Thread.Sleep(200 * 1000);
            result.SetAlert("Test description", AlertSeverity.Info);
            return Task.FromResult(result);
        }

        protected override string GetAlertCaption(TestJobParameters parameters)
        {
            return $"Test job caption";
        }

        protected override string GetGenericErrorDescription(TestJobParameters parameters)
        {
            return string.Empty;
        }

        protected override ViewId? GetDefaultViewId(TestJobParameters parameters)
        {
            return null;
        }
    }
}
