/*
 * Checks the status of one CDN.PlikiJPK row, whose id is in the Key. When the status allows it,
 * the code calls JPKService.OdbierzUPO for that row and then maps the status read back afterwards
 * to a success alert, a warning alert or a retry. The four Is... predicates sort the status code
 * into fixed sets. Period text for the messages comes from Month, Year and Quarterly on the
 * parameters. ReadRetryOrShowAlert and MakeRetry share the IsRetry flag on the parameters: a first
 * failure only requests a retry, and a failure with the flag already set shows the warning.
 */
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.Services;
using Optima.Common.View.Alerts;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    public class JPKV7UPOPickupJobParameters : IBackgroundJobParameters
    {
        /// <summary>
        /// Fixed 300-second delay, the same figure as RetryIntervalInSeconds on the job attribute.
        /// </summary>
        public int StartInSeconds => 300;
        public object Key { get; set; }
        /// <summary>
        /// Set by MakeRetry; once it is true, ReadRetryOrShowAlert sets a warning instead of
        /// requesting another retry.
        /// </summary>
        public bool IsRetry { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public bool Quarterly { get; set; }
        /// <summary>
        /// Integer division maps months to quarters: Month 1..3 gives 1, Month 5 gives (4 / 3) + 1
        /// = 2, and Month 12 gives (11 / 3) + 1 = 4.
        /// </summary>
        public int Quarter => (Month - 1) / 3 + 1;
    }

    public class JPKV7UPOPickupJobResult : BaseAlertableBackgroundJobResult
    {
    }

    /// <summary>
    /// Retries are capped at 100 and spaced 300 seconds apart; a status that is still waiting after
    /// the pickup requests a retry on every run.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.JPKV7UPOPickupJob, BackgroundJobKind.Direct, MaxRetries = 100, RetryIntervalInSeconds = 300)]
    public class JPKV7UPOPickupJob : BaseAlertableBackgroundJob<JPKV7UPOPickupJobParameters, JPKV7UPOPickupJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(JPKV7UPOPickupJob));

        protected override bool ShowMessages => false;

        /// <summary>
        /// Statuses in the correct or processing sets end the run without an alert and before any
        /// pickup. A status outside the finished set, null included, takes the retry-or-alert path.
        /// Only a finished status leads to OdbierzUPO and a second status read. Any exception from
        /// the query, the pickup or the message formatting is logged and turned into the generic
        /// description through ReadRetryOrShowAlert.
        /// </summary>
        protected override Task<JPKV7UPOPickupJobResult> ExecuteCore(JPKV7UPOPickupJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            var result = new JPKV7UPOPickupJobResult();
            GetCaption(parameters);

            // Converted before the try, so a failure here is not handled by the catch below.
            var jpkId = parameters.Key.GetInt();

            try
            {
                var jpkStatusCode = GetJPKStatusCode(jpkId, context.OptimaContext.Data);

                if (IsJPKCorrect(jpkStatusCode))
                {
                    result.ShowAlert = false;
                    return Task.FromResult(result);
                }

                if (IsJPKProcessing(jpkStatusCode))
                {
                    result.ShowAlert = false;
                    return Task.FromResult(result);
                }

                // A null status, from a missing row or a DB null, also lands here because every
                // predicate returns false for null.
                if (!IsJPKFinished(jpkStatusCode))
                {
                    var error = GetError(parameters, Properties.BackgroundJobs_Resources.NieMoznaOdebracUPODlaJPKV7PoprawDane);
                    ReadRetryOrShowAlert(parameters, result, error);
                    return Task.FromResult(result);
                }

                PickUpUPO(context.OptimaContext, jpkId);

                // The branches below decide by the status as stored after the pickup, not by the
                // value read before it.
                jpkStatusCode = GetJPKStatusCode(jpkId, context.OptimaContext.Data);

                if (IsJPKCorrect(jpkStatusCode))
                {
                    var info = GetError(parameters, Properties.BackgroundJobs_Resources.PlikJPKZostalPrzetworzonyPoprawnie);                    
                    result.SetAlert(info, AlertSeverity.Success);
                }
                else if (IsJPKWaitingForUPO(jpkStatusCode))
                {
                    // Waiting after the pickup requests a retry whatever IsRetry holds, so this
                    // case never sets an alert by itself.
                    MakeRetry(parameters, result);
                }
                else if (IsJPKProcessing(jpkStatusCode))
                {
                    var info = GetError(parameters, Properties.BackgroundJobs_Resources.PlikJPKZostalOdrzucony);
                    result.SetAlert(info, AlertSeverity.Warning);
                }
                else
                {
                    // Reached by statuses outside the checked sets. For example, 102 passes
                    // IsJPKFinished before the pickup but is absent from IsJPKWaitingForUPO, so if
                    // it is still 102 afterwards it ends here.
                    var error = GetError(parameters, Properties.BackgroundJobs_Resources.PlikJPKZostalOdrzucony);
                    ReadRetryOrShowAlert(parameters, result, error);
                }
            }
            catch (Exception ex)
            {
                // Built inside the catch, so an exception thrown by GetError at this point leaves
                // ExecuteCore.
                var description = GetGenericErrorDescription(parameters);
                ReadRetryOrShowAlert(parameters, result, description);
                log.Error(ex);
            }
            return Task.FromResult(result);
        }

        private void PickUpUPO(OptimaContext optimaContext, int jpkId)
        {
            var jpkService = new JPKService(optimaContext);
            jpkService.OdbierzUPO(jpkId);
        }

        private bool IsJPKFinished(int? jpkStatusCode)
        {
            // This is the waiting set plus 102; among the four predicates, only this set and the
            // waiting set overlap.
            return jpkStatusCode != null && jpkStatusCode.Value.In(2, 100, 102, 120, 301, 302, 303);
        }

        private bool IsJPKCorrect(int? jpkStatusCode)
        {
            return jpkStatusCode != null && jpkStatusCode.Value.In(3, 200);
        }

        private bool IsJPKWaitingForUPO(int? jpkStatusCode)
        {
            return jpkStatusCode != null && jpkStatusCode.Value.In(2, 100, 120, 301, 302, 303);
        }

        private bool IsJPKProcessing(int? jpkStatusCode)
        {
            // Matches 300 and every code from 400 through 499.
            return jpkStatusCode != null && (jpkStatusCode.Value.In(300)
                                              || (jpkStatusCode >= 400 && jpkStatusCode < 500));
        }

        private int? GetJPKStatusCode(int jpkId, IDataContext cntx)
        {
            var query = $"SELECT JPK_StatusCode FROM CDN.PlikiJPK WHERE JPK_JPKID={jpkId}";

            var statusCode = cntx.SqlUtils.GetSql(query, false);

            // A missing row or a DB null becomes null, which every Is... predicate treats as no
            // match.
            return statusCode.IsNullOrDBNull()
                           ? (int?)null
                           : statusCode.GetInt();
        }

        private string GetCaption(JPKV7UPOPickupJobParameters parameters)
        {
            if (!parameters.Quarterly)
                return GetMonthlyCaption(parameters);

            return GetQuarterlyCaption(parameters);
        }

        private string GetQuarterlyCaption(JPKV7UPOPickupJobParameters parameters)
        {
            return string.Format(Properties.BackgroundJobs_Resources.Jpkv7ZaKwartal, parameters.Quarter, parameters.Year);
        }

        private string GetMonthlyCaption(JPKV7UPOPickupJobParameters parameters)
        {
            // Month 3 is padded to "03" and joined to the year with a dot before it is placed into
            // the resource.
            var strYearMonth = parameters.Month.ToString("00") + "." + parameters.Year.ToString();

          return string.Format(Properties.BackgroundJobs_Resources.Jpkv7ZaMiesiac, strYearMonth);
        }

        /// <summary>
        /// Same Quarterly dispatch as GetCaption, but using the alert caption resources.
        /// </summary>
        protected override string GetAlertCaption(JPKV7UPOPickupJobParameters parameters)
        {
            if (!parameters.Quarterly)
                return GetAlertMonthlyCaption(parameters);

            return GetAlertQuarterlyCaption(parameters);
        }

        private string GetAlertQuarterlyCaption(JPKV7UPOPickupJobParameters parameters)
        {
            return string.Format(Properties.BackgroundJobs_Resources.PlikJpkv7ZaKwartal, parameters.Quarter, parameters.Year);
        }

        private string GetAlertMonthlyCaption(JPKV7UPOPickupJobParameters parameters)
        {
            var strYearMonth = parameters.Month.ToString("00") + "." + parameters.Year.ToString();

            return string.Format(Properties.BackgroundJobs_Resources.PlikJpkv7ZaMiesiac, strYearMonth);
        }

        /// <summary>
        /// Changes the parameters as well as the result; that change is what lets
        /// ReadRetryOrShowAlert tell a first failure from a repeated one.
        /// </summary>
        private void MakeRetry(JPKV7UPOPickupJobParameters parameters, JPKV7UPOPickupJobResult result)
        {
            parameters.IsRetry = true;
            result.Retry = true;
            result.ShowAlert = false;
        }

        private void ReadRetryOrShowAlert(JPKV7UPOPickupJobParameters parameters, JPKV7UPOPickupJobResult result, string info)
        {
            if (!parameters.IsRetry)
            {
                MakeRetry(parameters, result);
                return;
            }
            result.SetAlert(info, AlertSeverity.Warning);
        }

        private string GetError(JPKV7UPOPickupJobParameters result, string errorMsg)
        {
            if (result.Quarterly)
            {
                var strQ = $"{result.Quarter} {Properties.BackgroundJobs_Resources.Kwartal}";
                return string.Format(errorMsg, strQ, result.Year);
            }
            // The format gets the period text as {0} and Year as {1}. For quarter 2 the period
            // text is "2 " followed by the quarter resource. For months it is the entry at Month -
            // 1 of TimeHelper.Months(true), so Month 1 reads index 0.
            var strM = TimeHelper.Months(true)[result.Month - 1];

            return string.Format(errorMsg, strM, result.Year);
        }

        protected override string GetGenericErrorDescription(JPKV7UPOPickupJobParameters parameters)
        {
            return GetError(parameters, Properties.BackgroundJobs_Resources.NieUdaloSieSprawdzicStatusuPrzetwarzaniaJPKV7);
        }

        protected override ViewId? GetDefaultViewId(JPKV7UPOPickupJobParameters parameters)
        {
            return ViewId.BackgroundJobs_JPKV7;
        }
    }
}
