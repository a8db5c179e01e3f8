/*
 * Schedules the three KSeF document agent jobs and keeps their per-document status columns in
 * CDN.DokumentyKSeF in line with the job queue. Each Launch method first writes InProgressStatus
 * into that agent's status column and schedules a background job only if the update succeeded.
 * LaunchKSeFAgentsForDocument chains these launches behind configuration flags. The Reset methods
 * set statuses still at InProgressStatus back to 0, either for all documents or for one, and
 * PurgeLoadedKsefAgentJobs cancels this instance's queued agent jobs and resets each affected
 * document. CallAgentWithInlineRetriesAsync wraps one agent call in a short retry loop.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using AiBackendClient;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using Optima.Common.Logic.BackgroundJobs;
using log4net;

namespace Optima.Common.Logic.AiAgent.Operations;

public static class KSeFAiAgentsHelper
{
    /// <summary>
    /// Status value meaning a job is queued or running; the SQL in this class passes it as a
    /// parameter.
    /// </summary>
    public const int InProgressStatus = 4;

    private static readonly ILog Logger;

    /// <summary>
    /// Seconds to wait between attempts in CallAgentWithInlineRetriesAsync; the array length also
    /// fixes the attempt count at length plus one.
    /// </summary>
    private static readonly int[] RetryDelaysSeconds;

    /// <summary>
    /// Job types that PurgeLoadedKsefAgentJobs cancels; each has a matching case there that resets
    /// the document's status column.
    /// </summary>
    private static readonly BackgroundJobType[] KsefAgentJobTypes;

    /// <summary>
    /// The verification status is marked in progress before scheduling, so a failed database update
    /// means no job is queued; the job parameters carry only the document id.
    /// </summary>
    public static void LaunchKSeFAntiFraudAgent(int ksefDocumentId)
    {
        if (TryMarkInProgress(ksefDocumentId, "DKF_ContractorVerificationStatus"))
        {
            OptimaContext.Instance.BackgroundJobScheduler.Schedule(BackgroundJobType.VerifyContractor, new VerifyContractorJobParameters
            {
                KsefDocumentId = ksefDocumentId
            });
        }
    }

    public static void LaunchKSeFInvoiceCategorizer(int ksefDocumentId)
    {
        // The category check runs first, so a document that already has DKF_KatId set, or whose
        // check failed, is neither marked nor scheduled.
        if (!HasCategory(ksefDocumentId) && TryMarkInProgress(ksefDocumentId, "DKF_AutomaticHeaderCategorizationStatus"))
        {
            OptimaContext.Instance.BackgroundJobScheduler.Schedule(BackgroundJobType.CategorizeKsefDocument, new CategorizeKsefDocumentJobParameters
            {
                KsefDocumentId = ksefDocumentId
            });
        }
    }

    public static void LaunchKSeFInvoiceQualifier(int ksefDocumentId)
    {
        if (TryMarkInProgress(ksefDocumentId, "DKF_AutomaticInvoiceQualificationStatus"))
        {
            OptimaContext.Instance.BackgroundJobScheduler.Schedule(BackgroundJobType.QualifyKsefInvoice, new QualifyKsefInvoiceJobParameters
            {
                KsefDocumentId = ksefDocumentId
            });
        }
    }

    /// <summary>
    /// Runs aiCall up to three times (RetryDelaysSeconds.Length + 1) and returns Success on the
    /// first non-null result. A null result or any exception counts as a failed attempt, and only
    /// the last attempt decides between BackendUnavailable (ConfigurationException) and Failed.
    /// Example: an exception, a 1 s wait, a ConfigurationException, a 3 s wait, then a null result
    /// gives Failed.
    /// </summary>
    public static async Task<AgentCallResult<T>> CallAgentWithInlineRetriesAsync<T>(Func<Task<T>> aiCall, string logContext, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) where T : class
    {
        int i = 0;
        while (true)
        {
            bool fromBackend;
            try
            {
                T result;
                // The result is assigned and tested in one step; a null response falls through to
                // the retry logic like a failure.
                if ((result = await aiCall().ConfigureAwait(continueOnCapturedContext: false)) != null)
                {
                    return AgentCallResult<T>.Success(result);
                }
                fromBackend = false;
                Logger.Warn(logContext + $": brak odpowiedzi z agenta (próba {i + 1}).");
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown before the general catch, so it ends the loop instead
                // of counting as a failed attempt.
                throw;
            }
            catch (ConfigurationException ex)
            {
                // Only this exception type is treated as the backend being unreachable; the flag
                // is reassigned on every attempt.
                fromBackend = true;
                Logger.Warn(logContext + $": brak połączenia z backendem AI (próba {i + 1}).", ex);
            }
            catch (Exception ex2)
            {
                fromBackend = false;
                Logger.Warn(logContext + $": wywołanie agenta zgłosiło wyjątek (próba {i + 1}).", ex2);
            }
            // i counts the waits already taken; with two delays the check becomes true after the
            // third attempt (i = 2), so no wait follows the last attempt.
            if (i >= RetryDelaysSeconds.Length)
            {
                return fromBackend ? AgentCallResult<T>.BackendUnavailable : AgentCallResult<T>.Failed;
            }
            // The token only cancels this wait; a cancelled delay throws TaskCanceledException to
            // the caller, and aiCall itself is never given the token.
            await Task.Delay(TimeSpan.FromSeconds(RetryDelaysSeconds[i]), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            i++;
        }
    }

    /// <summary>
    /// Reads the flag that LaunchKSeFAgentsForDocument checks before launching contractor
    /// verification; the other two CanLaunch methods do the same for their agents.
    /// </summary>
    public static bool CanLaunchKSeFAntiFraudAgent(OptimaContext context)
    {
        return context.ConfigAccess.GetBoolValue("KSeFAntiFraudAgentOn");
    }

    public static bool CanLaunchKSeFInvoiceCategorizer(OptimaContext context)
    {
        return context.ConfigAccess.GetBoolValue("KSeFInvoiceCategorizerOn");
    }

    public static bool CanLaunchKSeFInvoiceQualifier(OptimaContext context)
    {
        return context.ConfigAccess.GetBoolValue("KSeFInvoiceQualifierOn");
    }

    /// <summary>
    /// Resets verification status and result for all documents left in progress; the categorizer
    /// and qualifier variants have no result column and reset only the status.
    /// </summary>
    public static void ResetInProgressKSeFAntiFraud(OptimaContext context)
    {
        ResetInProgressStatus(context, "DKF_ContractorVerificationStatus", "DKF_ContractorVerificationResult");
    }

    public static void ResetInProgressKSeFInvoiceCategorizer(OptimaContext context)
    {
        ResetInProgressStatus(context, "DKF_AutomaticHeaderCategorizationStatus", null);
    }

    public static void ResetInProgressKSeFInvoiceQualifier(OptimaContext context)
    {
        ResetInProgressStatus(context, "DKF_AutomaticInvoiceQualificationStatus", null);
    }

    /// <summary>
    /// Per-document overloads, used by PurgeLoadedKsefAgentJobs for each cancelled job.
    /// </summary>
    public static void ResetInProgressKSeFAntiFraud(OptimaContext context, int ksefDocumentId)
    {
        ResetInProgressStatusForDocument(context, "DKF_ContractorVerificationStatus", "DKF_ContractorVerificationResult", ksefDocumentId);
    }

    public static void ResetInProgressKSeFInvoiceCategorizer(OptimaContext context, int ksefDocumentId)
    {
        ResetInProgressStatusForDocument(context, "DKF_AutomaticHeaderCategorizationStatus", null, ksefDocumentId);
    }

    public static void ResetInProgressKSeFInvoiceQualifier(OptimaContext context, int ksefDocumentId)
    {
        ResetInProgressStatusForDocument(context, "DKF_AutomaticInvoiceQualificationStatus", null, ksefDocumentId);
    }

    /// <summary>
    /// Clears every row still at InProgressStatus for the given column, also zeroing resultColumn
    /// when one is supplied. For the anti-fraud agent the SET text becomes
    /// "DKF_ContractorVerificationStatus = 0, DKF_ContractorVerificationResult = 0". Column names
    /// are concatenated into the SQL, while the status value is a parameter. Errors are logged and
    /// swallowed.
    /// </summary>
    private static void ResetInProgressStatus(OptimaContext context, string statusColumn, string resultColumn)
    {
        try
        {
            string text = ((resultColumn == null) ? (statusColumn + " = 0") : (statusColumn + " = 0, " + resultColumn + " = 0"));
            // The WHERE on the status column limits the reset to rows left in progress, so
            // finished results are not overwritten.
            string cmdText = "UPDATE CDN.DokumentyKSeF SET " + text + " WHERE " + statusColumn + " = @inProgress";
            context.Data.SqlUtils.ExecuteSqlQuery(cmdText, false, new SqlParameter("@inProgress", InProgressStatus));
        }
        catch (Exception ex)
        {
            Logger.Warn("Nie udało się zresetować statusu " + statusColumn + " z InProgress dla dokumentów KSeF.", ex);
        }
    }

    /// <summary>
    /// Same reset as ResetInProgressStatus, limited by DKF_DKFID to one document; a document whose
    /// status has already moved past InProgressStatus is left unchanged.
    /// </summary>
    private static void ResetInProgressStatusForDocument(OptimaContext context, string statusColumn, string resultColumn, int ksefDocumentId)
    {
        try
        {
            string text = ((resultColumn == null) ? (statusColumn + " = 0") : (statusColumn + " = 0, " + resultColumn + " = 0"));
            string cmdText = "UPDATE CDN.DokumentyKSeF SET " + text + " WHERE " + statusColumn + " = @inProgress AND DKF_DKFID = @id";
            context.Data.SqlUtils.ExecuteSqlQuery(cmdText, false, new SqlParameter("@inProgress", InProgressStatus), new SqlParameter("@id", ksefDocumentId));
        }
        catch (Exception ex)
        {
            Logger.Warn(string.Format("Nie udało się zresetować statusu {0} z InProgress dla dokumentu KSeF {1}.", statusColumn, ksefDocumentId), ex);
        }
    }

    /// <summary>
    /// Cancels this scheduler's queued jobs of the three agent types, except excludeJobId. It then
    /// resets the in-progress status of each cancelled job's document, so the document can be
    /// launched again later.
    /// </summary>
    public static void PurgeLoadedKsefAgentJobs(IBackgroundJobContext context, int? excludeJobId)
    {
        int num = 0;
        foreach (var job in context.Scheduler.CancelLocalJobsOfTypes(KsefAgentJobTypes, excludeJobId))
        {
            // Cancelled items whose parameters carry no document id cannot be matched to a row, so
            // they are skipped and not counted.
            if (!(job.Item2 is IKsefDocumentJobParameters ksefDocumentJobParameters))
            {
                continue;
            }
            int ksefDocumentId = ksefDocumentJobParameters.KsefDocumentId;
            switch (job.Item1)
            {
                case BackgroundJobType.VerifyContractor:
                    ResetInProgressKSeFAntiFraud(context.OptimaContext, ksefDocumentId);
                    break;
                case BackgroundJobType.CategorizeKsefDocument:
                    ResetInProgressKSeFInvoiceCategorizer(context.OptimaContext, ksefDocumentId);
                    break;
                case BackgroundJobType.QualifyKsefInvoice:
                    ResetInProgressKSeFInvoiceQualifier(context.OptimaContext, ksefDocumentId);
                    break;
                // continue skips num++, so only documents that were actually reset are counted.
                default:
                    continue;
            }
            num++;
        }
        if (num > 0)
        {
            Logger.Warn($"Agent AI: backend niedostępny — eager-purge anulował i zresetował {num} dokument(ów) KSeF z zadań tła tej instancji.");
        }
    }

    /// <summary>
    /// Tries verification, categorization and, for purchase documents only, qualification. Each is
    /// gated by its own configuration flag and wrapped separately, so an exception in one does not
    /// stop the others.
    /// </summary>
    public static void LaunchKSeFAgentsForDocument(int ksefDocumentId, bool purchase, OptimaContext context)
    {
        TryLaunchAgent(delegate
        {
            if (CanLaunchKSeFAntiFraudAgent(context))
            {
                LaunchKSeFAntiFraudAgent(ksefDocumentId);
            }
        }, ksefDocumentId, "weryfikacji kontrahenta");
        TryLaunchAgent(delegate
        {
            if (CanLaunchKSeFInvoiceCategorizer(context))
            {
                LaunchKSeFInvoiceCategorizer(ksefDocumentId);
            }
        }, ksefDocumentId, "kategoryzacji");
        if (purchase)
        {
            TryLaunchAgent(delegate
            {
                if (CanLaunchKSeFInvoiceQualifier(context))
                {
                    LaunchKSeFInvoiceQualifier(ksefDocumentId);
                }
            }, ksefDocumentId, "kwalifikacji");
        }
    }

    /// <summary>
    /// Logs and swallows any exception from launch, so LaunchKSeFAgentsForDocument goes on to the
    /// next agent.
    /// </summary>
    private static void TryLaunchAgent(Action launch, int ksefDocumentId, string agentDescription)
    {
        try
        {
            launch();
        }
        catch (Exception ex)
        {
            Logger.Warn(string.Format("Nie udało się uruchomić agenta {0} dla dokumentu KSeF {1}.", agentDescription, ksefDocumentId), ex);
        }
    }

    /// <summary>
    /// A non-zero DKF_KatId counts as an existing category, and ISNULL maps a NULL column to 0. On
    /// a query error the method returns true, which makes LaunchKSeFInvoiceCategorizer skip the
    /// document.
    /// </summary>
    private static bool HasCategory(int ksefDocumentId)
    {
        try
        {
            return OptimaContext.Instance.Data.SqlUtils.GetSqlInt("SELECT TOP 1 ISNULL(DKF_KatId, 0) FROM CDN.DokumentyKSeF WHERE DKF_DKFID = @id", false, new SqlParameter("@id", ksefDocumentId)) != 0;
        }
        catch (Exception ex)
        {
            Logger.Warn(string.Format("Nie udało się odczytać DKF_KatId dla dokumentu KSeF {0} — kategoryzator nie zostanie uruchomiony.", ksefDocumentId), ex);
            return true;
        }
    }

    /// <summary>
    /// Overwrites the status column with InProgressStatus without reading its previous value. It
    /// returns true whenever the UPDATE runs without an exception; false tells the caller not to
    /// schedule the job.
    /// </summary>
    private static bool TryMarkInProgress(int ksefDocumentId, string statusColumn)
    {
        try
        {
            string cmdText = "UPDATE CDN.DokumentyKSeF SET " + statusColumn + " = @status WHERE DKF_DKFID = @id";
            OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(cmdText, false, new SqlParameter("@status", InProgressStatus), new SqlParameter("@id", ksefDocumentId));
            return true;
        }
        catch (Exception ex)
        {
            Logger.Warn(string.Format("Nie udało się ustawić statusu {0}=InProgress dla dokumentu KSeF {1} — agent nie zostanie uruchomiony.", statusColumn, ksefDocumentId), ex);
            return false;
        }
    }

    static KSeFAiAgentsHelper()
    {
        Logger = LogManager.GetLogger(typeof(KSeFAiAgentsHelper));
        // Waits of 1 s after the first failed attempt and 3 s after the second.
        RetryDelaysSeconds = new int[2] { 1, 3 };
        KsefAgentJobTypes = new BackgroundJobType[3]
        {
            BackgroundJobType.VerifyContractor,
            BackgroundJobType.CategorizeKsefDocument,
            BackgroundJobType.QualifyKsefInvoice
        };
    }
}
