/*
 * Wraps the KSeF services reached through the context's scoped service container so that forms and
 * serial operations can check, send and batch-send trade invoices, fetch UPO confirmations and
 * generate verification URLs synchronously. Each public operation opens its own scope, starts an
 * async service call and blocks until it finishes; some accept an action that is invoked every 100
 * ms while waiting, so a UI can keep processing events. Outcomes are turned into OptimaResult
 * messages, shown through the context's message shower, or appended to a caller-supplied ILog.
 * Sending is gated by the AktywujWymianeDanychZKSeF configuration value, the operator's KSeF
 * parameters, the document's KSeFTrybPracySystemu value and the service's eligibility and can-send
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CDNBase;
using CDNHlmn;
using KSeFConnector.Entity;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.Properties;
using Optima.Core.KSeF.Exports;
using Optima.Results;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Common.View
{
    public class KSeF2Sender
    {
        /// <summary>
        /// Source of configuration, operator login data, SQL helpers, service scopes and message
        /// display; members dereference it without a null check.
        /// </summary>
        private readonly OptimaContext _optimaContext;

        /// <summary>
        /// Shared by all instances; receives unexpected failures from batch sending and UPO
        /// retrieval, while configuration errors are only reported to the user.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(KSeF2Sender));

        public KSeF2Sender(OptimaContext context, IViewFactory viewFactory = null)
        {
            _optimaContext = context;
        }

        public bool UseKSeF2()
        {
            return _optimaContext.ConfigAccess.UseKsefv2;
        }

        public bool IsExportKsefConfigured
        {
            // Any nonzero value, for example 1 or 2, counts as configured.
            get { return _optimaContext.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 0; }
        }

        public bool ShouldExportKsefAfterConfirm
        {
            get
            {
                IParametryOperatora parametryOperatora = _optimaContext.OptimaAccess.LoginInfo.OperatorParam;
                // Automatic sending requires both operator flags to equal exactly 1; a value such
                // as 2 in either flag disables it.
                return parametryOperatora.WysylanieFakturDoKSeF == 1 && parametryOperatora.AutomatyczneWysylanieFakturDoKSeF == 1;
            }
        }

        /// <summary>
        /// Combines every validation error message and then ErrorMessage into msg, separated by
        /// spaces: errors "A" and "B" plus error message "C" give "A B C", and none give an empty
        /// string. The return value is IsValid alone, so msg may be non-empty while the result is
        /// true.
        /// </summary>
        public bool VerifySchema(DokumentHaMag invoice, out string msg)
        {
            using (var scope = _optimaContext.Services.CreateScope())
            {
                // Task.Run starts the async call on the thread pool, so blocking on Result from a
                // UI thread does not wait for a continuation that needs that same thread; failures
                // surface from Result wrapped in an AggregateException.
                var taks = System.Threading.Tasks.Task.Run(async () => await scope.KSeFExportService.ValidateInvoiceWithKsefSchema(invoice));

                var msgRet = new List<string>();
                if (taks.Result.ValidationErrors != null && taks.Result.ValidationErrors.Any())
                {
                    msgRet.AddRange(taks.Result.ValidationErrors.Select(e=>e.Message));
                }

                if (!string.IsNullOrEmpty(taks.Result.ErrorMessage))
                {
                    msgRet.Add(taks.Result.ErrorMessage);
                }

                msg = string.Join(" ", msgRet);
                return taks.Result.IsValid;
            }
        }

        /// <summary>
        /// The flag selects CheckBeforeConfirmDocument, otherwise None. msg becomes an empty string
        /// when the service returns no message list.
        /// </summary>
        public bool CanSendDocument(DokumentHaMag invoice, out string msg, bool checkBeforeConfirmDocument = false)
        {
            using (var scope = _optimaContext.Services.CreateScope())
            {
                var additionalOptions = (checkBeforeConfirmDocument) ? KsefCheckDocumentOptions.CheckBeforeConfirmDocument : KsefCheckDocumentOptions.None;
                var task = System.Threading.Tasks.Task.Run(async () => await scope.HaMagExportService.CanSendDocument(invoice, additionalOptions));
                msg = task.Result.Messages == null ? "" : string.Join(" ", task.Result.Messages.Select(e => e.Message));
                return task.Result.IsSuccess;
            }
        }

        /// <summary>
        /// Checks by document id with default options; SendBatchWithCheck and the public
        /// InvoiceVerificationUrl rely on this overload.
        /// </summary>
        public bool CanSendDocument(int invoiceId, out string msg)
        {
            using (var scope = _optimaContext.Services.CreateScope())
            {
                var task = System.Threading.Tasks.Task.Run(async () => await scope.HaMagExportService.CanSendDocument(invoiceId));
                msg = task.Result.Messages == null ? "" : string.Join(" ", task.Result.Messages.Select(e => e.Message));
                return task.Result.IsSuccess;
            }
        }

        /// <summary>
        /// Runs synchronously and discards the service's messages, returning only whether the check
        /// succeeded.
        /// </summary>
        public bool IsDocumentEligibleForKsef(DokumentHaMag invoice, bool checkBeforeConfirmDocument = false)
        {
            using (var scope = _optimaContext.Services.CreateScope())
            {
                var additionalOptions = (checkBeforeConfirmDocument) ? KsefCheckDocumentOptions.CheckBeforeConfirmDocument : KsefCheckDocumentOptions.None;
                var result = scope.HaMagExportService.IsDocumentEligibleForKsef(invoice, additionalOptions);
                return result.IsSuccess;
            }
        }

        /// <summary>
        /// Errors with a nonzero ExceptionCode are failures, and those with code 0 are
        /// informational. Any failure yields Fail, with each failure wrapped in the
        /// KSeF_ExportError message and followed by the informational texts. Otherwise the result
        /// is Ok, with a sent message carrying the document's full number plus the informational
        /// texts. Exceptions become a Fail result instead of propagating.
        /// </summary>
        public OptimaResult SendInvoice(int invoiceId, Action applicationDoEventsAction = null)
        {
            OptimaResult ret;
            
            try
            {
                using (var scope = _optimaContext.Services.CreateScope())
                {
                    var task = scope.KSeFService.SendInvoice(invoiceId).GetAwaiter();
                    if (applicationDoEventsAction != null)
                    {
                        // With an action supplied, the thread polls and runs the action every 100
                        // ms until the send completes; without one, GetResult simply blocks.
                        while (!task.IsCompleted)
                        {
                            applicationDoEventsAction();
                            Thread.Sleep(100);
                        }
                    }
                    var result = task.GetResult();
                    // When Errors is null both lists are null, and the send is treated as
                    // successful.
                    var errors = result.Errors?.Where(e => e.ExceptionCode != 0).ToList();
                    var infos = result.Errors?.Where(e => e.ExceptionCode == 0).ToList();

                    if (errors != null && errors.Count > 0)
                    {
                        ret = OptimaResult.Fail();
                        foreach (var error in errors)
                        {
                            var msg = new OptimaMessageException(OptimaMessageId.KSeF_ExportError, new[] { new MessageParameter(MessageParameters.Param1, error.ExceptionDescription) }).Message;

                            ret.AddMessages(new ErrorDto(msg));
                        }

                        if (infos != null)
                        {
                            foreach (var info in infos)
                            {
                                ret.AddMessages(new InformationDto(info.ExceptionDescription));
                            }
                        }
                    }
                    else
                    {
                        string sql = @"Select top 1 TrN_NumerPelny from CDN.TraNag where TrN_TrNID = @TrNId";
                        // The full document number read from CDN.TraNag is inserted into the
                        // KSeF_Wyslano text.
                        string documentNumer = _optimaContext.Data.SqlUtils.GetSqlString(sql, false, new System.Data.SqlClient.SqlParameter("@TrnId", invoiceId));
                        string info = string.Format(Properties.Resources.KSeF_Wyslano, documentNumer);
                        ret = OptimaResult.Ok();
                        ret.AddMessages(new InformationDto(info));

                        if (infos != null)
                        {
                            foreach (var infomsg in infos)
                            {
                                ret.AddMessages(new InformationDto(infomsg.ExceptionDescription));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = ProcessStatusWabisabiProcess(e);
            }

            return ret;
        }

        /// <summary>
        /// An empty list returns Ok with no messages. A single id goes through SendInvoice, but the
        /// returned result stays Ok and only carries SendInvoice's messages, so callers must read
        /// failures from the message types, as SendBatchWithCheck does.
        /// </summary>
        public OptimaResult SendBatchInvoices(List<int> invoicesId)
        {
            var messagesResult = OptimaResult.Ok();
            if (invoicesId.Count == 0)
            {
                return messagesResult;
            }

            try
            {
                if (invoicesId.Count == 1)
                {
                    var msgs = SendInvoice(invoicesId[0]).Messages;
                    messagesResult.AddMessages(msgs);
                    return messagesResult;
                }

                using (var scope = _optimaContext.Services.CreateScope())
                {
                    // The service splits the batch into offline and online parts; each part's
                    // general error becomes an ErrorDto and its per-invoice entries are collected
                    // for reporting.
                    var task = scope.KSeFExportService.SendBatchInvoices(invoicesId.ToArray());
                    var result = task.GetAwaiter().GetResult();

                    List<BatchSendInvoiceInfo> itemsCollection = new List<BatchSendInvoiceInfo>();

                    if (result.OfflineInvoicesResult != null)
                    {
                        var offlineErroMsg = result.OfflineInvoicesResult.GeneralError;
                        if (!string.IsNullOrWhiteSpace(offlineErroMsg))
                            messagesResult.AddMessages(new ErrorDto(offlineErroMsg));
                        
                        itemsCollection.AddRange(result.OfflineInvoicesResult.InvoiceInfos);
                    }

                    if (result.OnlineInvoicesResult != null)
                    {
                        var onlineErroMsg = result.OnlineInvoicesResult.GeneralError;
                        if (!string.IsNullOrWhiteSpace(onlineErroMsg))
                            messagesResult.AddMessages(new ErrorDto(onlineErroMsg));
                        
                        itemsCollection.AddRange(result.OnlineInvoicesResult.InvoiceInfos);
                    }

                    // Package-limit notices are added online first, then offline; a missing part
                    // or empty message adds nothing.
                    ProcessPackageLimit(messagesResult, result.OnlineInvoicesResult?.PackageLimitInfo);
                    ProcessPackageLimit(messagesResult, result.OfflineInvoicesResult?.PackageLimitInfo);

                    // An invoice counts as sent only when its File is present and non-empty; an
                    // entry with a null or zero-length File produces no message at all, neither
                    // success nor error.
                    foreach (var result2 in itemsCollection)
                    {
                        if (result2.File != null && result2.File.Length != 0)
                        {
                            var info = string.Format(Properties.Resources.KSeF_Wyslano, result2.InvoiceNumber);
                            messagesResult.AddMessages(new InformationDto(info));
                        }
                    }

                    return messagesResult;
                }
            }
            catch (Exception e)
            {
                // A configuration exception is replaced by the standard
                // KSeF_IncorrectConfiguration text and is not logged. Any other exception is
                // logged and its own message is shown. In both cases the Fail result replaces
                // every message gathered so far.
                var errorMsg = e.Message;
                if (e is IncorrectKsefConfigurationException)
                {
                    errorMsg = new OptimaMessageException(OptimaMessageId.KSeF_IncorrectConfiguration).Message;
                }
                else
                {
                    _log.Error("Błąd wysyłania faktur do ksef", e);
                }

                messagesResult = OptimaResult.Fail(new ErrorDto(errorMsg));
            }

            return messagesResult;
        }

        /// <summary>
        /// Maps a configuration exception to the standard configuration message; any other
        /// exception contributes its own Message. Nothing is logged here.
        /// </summary>
        private static OptimaResult ProcessStatusWabisabiProcess(Exception e)
        {
            var ex = e;
            if (e is IncorrectKsefConfigurationException)
            {
                ex = new OptimaMessageException(OptimaMessageId.KSeF_IncorrectConfiguration);
            }
            return OptimaResult.Fail(new ErrorDto(ex.Message));
        }

        /// <summary>
        /// Does nothing when the info object is null or its message is null or empty.
        /// </summary>
        private static void ProcessPackageLimit(OptimaResult operationResult, PackageLimitInfo packageLimitInfo)
        {
            if (string.IsNullOrEmpty(packageLimitInfo?.Message))
                return;

            operationResult.AddMessages(new InformationDto(packageLimitInfo.Message));
        }

        /// <summary>
        /// Returns false when exchange is not configured or the document is not eligible. With
        /// automatic sending on and KSeFTrybPracySystemu below 3, a failed can-send check generates
        /// verification URLs and returns false, and otherwise the invoice is sent and each failure
        /// message is shown. In every other eligible case only verification URLs are generated, and
        /// the method returns true. For example, mode 4 with automatic sending on takes the
        /// URL-only branch.
        /// </summary>
        public bool AutoSend_Form(DokumentHaMag invoice, Action applicationDoEventsAction)
        {
            if (IsExportKsefConfigured && IsDocumentEligibleForKsef(invoice))
            {
                if (ShouldExportKsefAfterConfirm && invoice.KSeFTrybPracySystemu < 3)
                {
                    if (!CanSendDocument(invoice, out string error))
                    {
                        // Inside this branch the mode is below 3, so the private overload
                        // generates URLs only for mode 2; modes 0 and 1 do nothing.
                        InvoiceVerificationUrl(invoice.ID, invoice.KSeFTrybPracySystemu, applicationDoEventsAction);
                        return false;
                    }

                    var result = SendInvoice(invoice.ID, applicationDoEventsAction);

                    if (result.IsFail)
                    {
                        foreach (var msg in result.Messages)
                        {
                            _optimaContext.MessageShower.ShowMessage(OptimaMessageId.KSeF_ExportError, msg.Message);
                        }

                        return false;
                    }

                    return true;
                }
                else
                {
                    InvoiceVerificationUrl(invoice.ID, invoice.KSeFTrybPracySystemu, applicationDoEventsAction);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the document may be sent now, so a serial caller can send it
        /// later; a can-send failure is appended to the log even if its text is empty. The URL-only
        /// branch runs without event pumping and returns false, so such documents are not sent.
        /// </summary>
        public bool PrepareSendSerial(DokumentHaMag invoice, ILog log)
        {
            if (IsExportKsefConfigured && IsDocumentEligibleForKsef(invoice))
            {
                if (ShouldExportKsefAfterConfirm && invoice.KSeFTrybPracySystemu < 3)
                {
                    if (!CanSendDocument(invoice, out string error))
                    {
                        log.Append(EventType.Error, error);
                        return false;
                    }
                    return true;
                }
                else
                {
                    InvoiceVerificationUrl(invoice.ID, invoice.KSeFTrybPracySystemu);
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// For each response, a session status other than Sukces logs its description. A present
        /// Result logs one KSeF_PobranoUPO line per document and skips the missing-UPO line;
        /// otherwise KSeF_BrakUPO is logged. A response with a failed status and no result
        /// therefore logs both lines. All output to log is skipped when log is null.
        /// </summary>
        public void GetUpo(List<int> documentsIds, ILog log = null)
        {
            using (var scope = _optimaContext.Services.CreateScope())
            {
                try
                {
                    var task = scope.KSeFExportService.GetUpo(documentsIds.ToArray()).GetAwaiter();
                    var responses = task.GetResult();

                    foreach (var response in responses)
                    {
                        if (response.SessionStatus != null && response.SessionStatus.StatusEnum != KSeFConnector.ApiKsef.Enums.SesjaStatusEnum.Sukces)
                        {
                            if (log != null)
                            {
                                log.Append(EventType.Error, response.SessionStatus.Description);
                            }
                        }

                        if (response.Result != null)
                        {
                            foreach (var document in response.Result.Dokument)
                            {
                                if (log != null)
                                    log.Append(EventType.Information, string.Format(Properties.Resources.KSeF_PobranoUPO, document.NumerFaktury));
                            }
                            continue;
                        }

                        if (log != null)
                            log.Append(EventType.Information, string.Format(Properties.Resources.KSeF_BrakUPO));
                    }
                }
                catch (Exception e)
                {
                    // MissingKSeFReferenceNumberException is swallowed without any logging. Other
                    // exceptions always go to the class logger with the original exception, while
                    // the caller's log receives the substituted configuration message when that
                    // applies.
                    if (!(e is MissingKSeFReferenceNumberException))
                    {
                        var developerMessage = e;
                        if (e is IncorrectKsefConfigurationException)
                        {
                            developerMessage = new OptimaMessageException(OptimaMessageId.KSeF_IncorrectConfiguration);
                        }

                        _log.Error("Błąd pobierania UPO", e);
                        if (log != null)
                            log.Append(EventType.Error, developerMessage.Message);
                    }
                }
            }
        }

        /// <summary>
        /// An AggregateException yields its direct inner messages joined by spaces, with no deeper
        /// unwrapping. Otherwise the deepest non-empty message up to two levels down wins: outer
        /// "A", inner "B", innermost "C" gives "C"; with innermost "" it gives "B"; with no inner
        /// exception it gives "A".
        /// </summary>
        public string GetUserMessage(Exception e)
        {
            if (e is AggregateException aggregateException)
            {
                var messages = aggregateException.InnerExceptions.Select(innerException => innerException.Message);
                return string.Join(" ", messages);
            }
            else
            {
                var message = e.Message;
                var innerMessage = string.Empty;
                if (e.InnerException != null)
                {
                    if (e.InnerException.Message != string.Empty)
                        innerMessage = e.InnerException.Message;
                    if (e.InnerException.InnerException != null
                        && e.InnerException.InnerException.Message != string.Empty)
                        innerMessage = e.InnerException.InnerException.Message;
                }
                if (innerMessage != string.Empty)
                    return innerMessage;
                return message;
            }
        }

        /// <summary>
        /// Checks each id separately first; ids that fail are excluded, and their error is logged
        /// only when non-empty. The remaining ids are sent as one batch, and its messages are
        /// logged as Information when their type is Information and as Error for every other type.
        /// If no id passes, the empty batch adds nothing to the log.
        /// </summary>
        public void SendBatchWithCheck(List<int> idList, ILog log)
        {
            var invoicesIdToOffShore = new List<int>();

            foreach (var i in idList)
            {
                if (!CanSendDocument(i, out string error))
                {
                    if (!string.IsNullOrEmpty(error))
                        log.Append(EventType.Error, error);
                }
                else
                {
                    invoicesIdToOffShore.Add(i);
                }
            }

            var messages = SendBatchInvoices(invoicesIdToOffShore).Messages;
            foreach (var msg in messages)
            {
                if (msg.Type == MessageType.Information)
                    log.Append(EventType.Information, msg.Message);
                else
                    log.Append(EventType.Error, msg.Message);
            }
        }

        /// <summary>
        /// Generates URLs only when the mode is above 1 and not 5 and the operator's
        /// WysylanieFakturDoKSeF equals 1. The configuration flag is not checked here, because
        /// callers reach this point only after IsExportKsefConfigured has passed.
        /// </summary>
        private void InvoiceVerificationUrl(int invoiceId, int ksefTrybPracySystemu, Action applicationDoEventsAction = null)
        {
            if (ksefTrybPracySystemu > 1 && ksefTrybPracySystemu != 5 &&
                 _optimaContext.OptimaAccess.LoginInfo.OperatorParam.WysylanieFakturDoKSeF == 1)
            {
                using (var scope = _optimaContext.Services.CreateScope())
                {
                    var task = scope.KSeFService.GenerateVerificationUrls(invoiceId).GetAwaiter();
                    if (applicationDoEventsAction != null)
                    {
                        while (!task.IsCompleted)
                        {
                            applicationDoEventsAction();
                            Thread.Sleep(100);
                        }
                    }

                    task.GetResult();
                }
            }
        }

        /// <summary>
        /// Requires the configuration flag and operator flag, then reads the mode and TrN_Bufor
        /// from CDN.TraNag. A missing row leaves both at 0, so it returns false. Returns true only
        /// after URL generation has finished for a document with TrN_Bufor 0, a mode above 1 other
        /// than 5, and a passing can-send check.
        /// </summary>
        public bool InvoiceVerificationUrl(int invoiceId, Action applicationDoEventsAction = null)
        {
            if (IsExportKsefConfigured &&
                 _optimaContext.OptimaAccess.LoginInfo.OperatorParam.WysylanieFakturDoKSeF == 1)
            {
                var query = @"Select top 1 TrN_KSeFTrybPracySystemu, TrN_Bufor from CDN.TraNag where TrN_TrNID = @TrNId";
                var table = _optimaContext.Data.SqlUtils.GetSqlDataTable(query, false, new System.Data.SqlClient.SqlParameter("@TrnId", invoiceId));

                int bufor = 0;
                int ksefTrybPracySystemu = 0;
                // The query returns at most one row; with no row the defaults of 0 remain.
                foreach (System.Data.DataRow row in table.Rows)
                {
                    ksefTrybPracySystemu = Convert.ToInt32(row["TrN_KSeFTrybPracySystemu"]);
                    bufor = Convert.ToInt32(row["TrN_Bufor"]);
                }

                if (bufor == 0 && ksefTrybPracySystemu > 1 && ksefTrybPracySystemu != 5)
                {
                    if (CanSendDocument(invoiceId, out string error))
                    {
                        using (var scope = _optimaContext.Services.CreateScope())
                        {
                            var task = scope.KSeFService.GenerateVerificationUrls(invoiceId).GetAwaiter();
                            if (applicationDoEventsAction != null)
                            {
                                while (!task.IsCompleted)
                                {
                                    applicationDoEventsAction();
                                    Thread.Sleep(100);
                                }
                            }

                            task.GetResult();
                            return true;
                        }
                    }
                    else return false;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the operator's WysylanieFakturDoKSeF is 1, the document's
        /// KSeFStatusId is 7, 8 or 9, and the operator row is missing or lacks the certificate or
        /// its key; in every other case it returns true.
        /// </summary>
        public bool VerifyOperatorOfflineCertificate(DokumentHaMag dokumentHaMag)
        {
            IParametryOperatora parametryOperatora = _optimaContext.OptimaAccess.LoginInfo.OperatorParam;

            if (parametryOperatora.WysylanieFakturDoKSeF == 1 && dokumentHaMag.KSeFStatusId.In(7, 8, 9))
            {
                var query = @"SELECT Ope_KSeFCertificateOffline as Certificate, Ope_KSeFCertificateOfflineKey as CertKey
              FROM CDN.Operatorzy
              WHERE Ope_OpeID = @operatorId";

                var table = _optimaContext.Data.SqlUtils.GetSqlDataTable(query, true, new System.Data.SqlClient.SqlParameter("@operatorId", _optimaContext.OptimaAccess.LoginInfo.OperatorID));

                // A database NULL converts to an empty string through ToString, so a NULL
                // certificate or key column counts as missing, just as an empty value does.
                if (table.Rows.Count == 0 || string.IsNullOrEmpty((table.Rows[0]["Certificate"]?.ToString())) || string.IsNullOrEmpty((table.Rows[0]["CertKey"]?.ToString())))
                {
                    return false;
                }
            }

            return true;
        }

    }
}
