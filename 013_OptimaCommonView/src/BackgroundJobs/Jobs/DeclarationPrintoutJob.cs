/*
 * Runs the printouts tied to a declaration as a client background job and reports the outcome as
 * an alert. TryToSchedule checks that the printout can run and queues the job; ExecuteCore runs it
 * and fills the result, catching any exception. On a first failure the job marks itself for retry
 * and hides the alert; a failure while IsRetry is set shows a Warning with the generic error text.
 * Success gives a Success alert, and clicking an alert opens nothing because no default view is
 * given.
 */
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.Wydruki.Deklaracje;
using Optima.Common.View.Alerts;
using Optima.Common.View.BackgroundJobs;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    public class DeclarationPrintoutJobParameters : IBackgroundJobParameters
    {
        // 10 sekund na załadowanie deklaracji itp
        public int StartInSeconds => 10;

        public bool IsRetry { get; set; }

        public int DocumentId { get; set; }

        public DeklaracjePrintOut.DocumentType DocumentType { get; set;}
    }

    public class DeclarationPrintoutJobResult : BaseAlertableBackgroundJobResult
    {
    }

    [BackgroundJobType(BackgroundJobType.DeclarationPrintout, BackgroundJobKind.Client, MaxRetries = 1, RetryIntervalInSeconds = 60)]
    public class DeclarationPrintoutJob : BaseAlertableBackgroundJob<DeclarationPrintoutJobParameters, DeclarationPrintoutJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(DeclarationPrintoutJob));

        protected override bool ShowMessages => true;

        public static void TryToSchedule(int documentId, DeklaracjePrintOut.DocumentType documentType)
        {
            // Nothing is scheduled when DeklaracjePrintOut.CanExecute rejects the document, and
            // the caller gets no error or alert in that case.
            if (!DeklaracjePrintOut.CanExecute(documentId, documentType)) return;

            var parameters = new DeclarationPrintoutJobParameters()
            {
                DocumentId = documentId,
                DocumentType = documentType
            };

            OptimaContext.Instance.BackgroundJobScheduler.Schedule(BackgroundJobType.DeclarationPrintout, parameters);
        }

        protected override Task<DeclarationPrintoutJobResult> ExecuteCore(DeclarationPrintoutJobParameters parameters, IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            var result = new DeclarationPrintoutJobResult();
            // Every exception is caught here, so the returned task completes with a non-null
            // result and the base job's null-result branch is not reached from this method.
            try
            {
                if (ExecuteZestaw(parameters))
                {
                    SetAlertSuccess(result);
                }
            }
            catch(Exception ex)
            {
                LogError(ex);
                HandleError(parameters, result);
            }

            return Task.FromResult(result);
        }

        private bool ExecuteZestaw(DeclarationPrintoutJobParameters p)
        {
            return DeklaracjePrintOut.ExecutePrintoutsForDeclaration(p.DocumentId, p.DocumentType);
        }

        private void SetAlertSuccess(DeclarationPrintoutJobResult result)
        {
            result.SetAlert(
                Properties.BackgroundJobs_Resources.WydrukDeklaracjiZostalPomyslnieWykonany, 
                AlertSeverity.Success);
        }

        private void LogError(Exception ex)
        {
            _logger.Error("Błąd wykonywania wydruków dla deklaracji", ex);
        }

        private void HandleError(DeclarationPrintoutJobParameters p, DeclarationPrintoutJobResult result)
        {
            var description = GetGenericErrorDescription(p);
            // Example: a first failure with IsRetry false sets IsRetry to true on the parameters
            // object, requests Retry and hides the alert; if that same object comes back and fails
            // again, a Warning alert with the generic error text is shown instead.
            if(!p.IsRetry)
            {
                SetRetry(p, result);
            }
            else
            {
                result.SetAlert(description, AlertSeverity.Warning);
            }
        }

        private void SetRetry(DeclarationPrintoutJobParameters p, DeclarationPrintoutJobResult result)
        {
            p.IsRetry = true;
            result.Retry = true;
            result.ShowAlert = false;
        }

        protected override string GetAlertCaption(DeclarationPrintoutJobParameters parameters)
        {
            return string.Format(
                Properties.BackgroundJobs_Resources.WydrukDeklaracji,
                parameters.DocumentType.ToString(),
                parameters.DocumentId);
        }

        protected override string GetGenericErrorDescription(DeclarationPrintoutJobParameters parameters)
        {
            return string.Format(
                Properties.BackgroundJobs_Resources.NieUdaloSieWykonacWydrukuDeklaracji,
                parameters.DocumentType.ToString(),
                parameters.DocumentId);
        }

        protected override ViewId? GetDefaultViewId(DeclarationPrintoutJobParameters parameters)
        {
            // Null makes OnAlertClick return without opening a view, although non-Info alerts
            // still get a click handler.
            return null;
        }
    }
}
