/*
 * Checks a declaration's e-submission status and, while that status is in the retry set, downloads
 * its UPO and turns the reread status into an alert. ExecuteCore reads DkN_EDekl_Status, calls
 * DownloadUPO only for retry statuses, rereads the status and passes it to SetJobResult, which
 * sorts it into success, retry, info or error. IsRetry on the parameters records that a retry has
 * already been requested. Because of that, SetErrorResult retries silently on a first failure and
 * shows a warning only on a later one. IsOwner chooses between owner and non-owner resource
 * formats for every message.
 */
using log4net;

using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

using Optima.Common.View.Properties;

using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

using Optima.Common.DataAccess;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    /// <summary>
    /// Id is the DkN_DkNID of the declaration. Month is 1-based, and Month and Year feed the
    /// caption and descriptions. OwnerName is used only when IsOwner is set.
    /// </summary>
    public class ZusDraUPOPickupJobParameters : IBackgroundJobParameters
    {
        public int StartInSeconds => 5 * 60; // 5 minut

        public int Id { get; set; }
        public bool IsRetry { get; set; }

        public int Month { get; set; }
        public int Year { get; set; }

        public bool IsOwner { get; set; }
        public string OwnerName { get; set; }
    }

    public class ZusDraUPOPickupJobResult : BaseAlertableBackgroundJobResult
    {
    }

    [BackgroundJobType(BackgroundJobType.ZusDraUPOPickupJob, BackgroundJobKind.AlertUser, MaxRetries = 100, RetryIntervalInSeconds = 5 * 60)]
    public class ZusDraUPOPickupJob : BaseAlertableBackgroundJob<ZusDraUPOPickupJobParameters, ZusDraUPOPickupJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ZusDraUPOPickupJob));

        protected override bool ShowMessages => false;

        protected override Task<ZusDraUPOPickupJobResult> ExecuteCore(ZusDraUPOPickupJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            ZusDraUPOPickupJobResult result = new ZusDraUPOPickupJobResult();

            var docId = parameters.Id;
            try
            {
                // A status outside the retry set (100, 301, 302, 303) ends the run with no alert
                // and no download.
                var status = GetDeclarationStatus(docId, context.OptimaContext.Data);

                // Retry
                if (!IsRetryStatus(status))
                {
                    result.ShowAlert = false;
                    return Task.FromResult(result);
                }

                DownloadUPO(context.OptimaContext, docId);

                // The status is read again after the download, so the alert reflects the state
                // DownloadUPO left in the database.
                status = GetDeclarationStatus(docId, context.OptimaContext.Data);

                // Info lub Error
                SetJobResult(parameters, result, status);
            }
            catch (Exception ex)
            {
                // Any exception goes through SetErrorResult with the generic failure text. It
                // schedules a silent retry the first time and shows a warning once IsRetry is
                // already set.
                var genericFaliedMessage = GetGenericErrorDescription(parameters);
                SetErrorResult(parameters, result, genericFaliedMessage);

                log.Error(ex);
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// The checks run in order: 200 first, then the retry set, then the info set, and anything
        /// else is an error. Example: 404 falls in the 400-499 info range and gives a Rejected
        /// warning, while 350 matches nothing and is treated as an error.
        /// </summary>
        private void SetJobResult(ZusDraUPOPickupJobParameters parameters, ZusDraUPOPickupJobResult result, int status)
        {
            string message;

            if (IsSuccessStatus(status))
            {
                message = parameters.IsOwner ?
                    GetDescriptionForOwner(parameters, BackgroundJobs_Resources.ZusDraUPOPickupOwner_Success) :
                    GetDescription(parameters, BackgroundJobs_Resources.ZusDraUPOPickup_Success);

                result.SetAlert(message, AlertSeverity.Success);
            }
            else if (IsRetryStatus(status))
            {
                SetRetryResult(parameters, result);
            }
            else if (IsInfoStatus(status))
            {
                message = parameters.IsOwner ?
                    GetDescriptionForOwner(parameters, BackgroundJobs_Resources.ZusDraUPOPickupOwner_Rejected) :
                    GetDescription(parameters, BackgroundJobs_Resources.ZusDraUPOPickup_Rejected);
                result.SetAlert(message, AlertSeverity.Warning);
            }
            else // Error Status
            {
                message = parameters.IsOwner ?
                    GetDescriptionForOwner(parameters, BackgroundJobs_Resources.ZusDraUPOPickupOwner_Failed) :
                    GetDescription(parameters, BackgroundJobs_Resources.ZusDraUPOPickup_Failed);
                
                // Errors go through SetErrorResult, so a first error triggers a retry instead of
                // an alert.
                SetErrorResult(parameters, result, message);
            }
        }

        protected override string GetAlertCaption(ZusDraUPOPickupJobParameters parameters)
        {
            // The month is padded to two digits, so Month 3 gives "03", then a dot, then the year.
            var date = parameters.Month.ToString("00") + "." + parameters.Year.ToString();
            return string.Format(BackgroundJobs_Resources.ZusDraUPOPickup_Caption, date);
        }

        protected override string GetGenericErrorDescription(ZusDraUPOPickupJobParameters parameters)
        {
            return !parameters.IsOwner
                ? GetDescription(parameters, BackgroundJobs_Resources.ZusDraUPOPickup_Failed)
                : GetDescriptionForOwner(parameters, BackgroundJobs_Resources.ZusDraUPOPickupOwner_Failed);
        }

        protected override ViewId? GetDefaultViewId(ZusDraUPOPickupJobParameters parameters)
        {
            return ViewId.ZusDRA;
        }

        /// <summary>
        /// Opens a session and loads the declaration by DkN_DkNID. It then runs PobierzUPO under
        /// the current login and saves the session so the changes are kept.
        /// </summary>
        private void DownloadUPO(OptimaContext context, int documentId)
        {
            var session = context.OptimaAccess.CreateSession();
            var deklaracja = session.CreateObject("CDNDeklaracje.Deklaracje", $"DkN_DkNID={documentId}") as CDNDeklaracje.IDeklaracja2;
            var edek = new CDNDeklaracje.EDeklaracjaClass();
            edek.Login = context.LoginData.Login;
            edek.PobierzUPO(deklaracja);
            session.Save();
        }

        private bool IsRetryStatus(int status)
        {
            return status.In(new int[] { 100, 301, 302, 303 });
        }

        private bool IsSuccessStatus(int status)
        {
            return status == 200;
        }

        private bool IsInfoStatus(int status)
        {
            int[] _infoStatuses = new int[] { 0, 101, 300 };
            // 0, 101, 300 and every status from 400 to 499 count as info.
            return status.In(_infoStatuses) || (status >= 400 && status < 500);
        }

        private int GetDeclarationStatus(int id, IDataContext dataContext)
        {
            var text = "SELECT DkN_EDekl_Status FROM CDN.DeklNag WHERE DkN_DkNID = @id";
            // The id is passed as a SQL parameter, not spliced into the query text.
            return dataContext.SqlUtils.GetSqlInt(text, false, new SqlParameter("@id", id));
        }

        private void SetRetryResult(ZusDraUPOPickupJobParameters parameters, ZusDraUPOPickupJobResult result)
        {
            // Setting IsRetry makes a later failure alert instead of retrying again. The result
            // asks for a retry and hides the alert.
            parameters.IsRetry = true;
            result.Retry = true;
            result.ShowAlert = false;
        }

        private void SetErrorResult(ZusDraUPOPickupJobParameters parameters, ZusDraUPOPickupJobResult result, string description)
        {
            if (parameters.IsRetry)
            {
                result.SetAlert(description, AlertSeverity.Warning);
            }
            else
            {
                SetRetryResult(parameters, result);
            }
        }

        /// <summary>
        /// Non-owner formats take the month name as {0} and the year as {1}.
        /// </summary>
        private string GetDescription(ZusDraUPOPickupJobParameters parameters, string resourceFormat)
        {
            var month = GetMonthName(parameters.Month);
            return string.Format(resourceFormat, month, parameters.Year);
        }

        private string GetDescriptionForOwner(ZusDraUPOPickupJobParameters parameters, string resourceFormat)
        {
            var month = GetMonthName(parameters.Month);
            // Owner formats take OwnerName as {0}, the month name as {1} and the year as {2}.
            return string.Format(resourceFormat, parameters.OwnerName, month, parameters.Year);
        }

        private string GetMonthName(int month)
        {
            // Month is 1-based: Month 1 reads the first entry of TimeHelper.Months(true).
            return TimeHelper.Months(true)[month - 1];
        }
    }
}
