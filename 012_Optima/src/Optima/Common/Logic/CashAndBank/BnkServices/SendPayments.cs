/*
 * Sends bank transfers recorded in Optima to an online bank service and writes the bank's answers
 * back onto each payment record. Callers set the public fields (register, exchange format, filter
 * or selected recordset, date and grouping options) and call SendPaymentsGo directly, or call
 * SendPaymentsBatches or SendPaymentsBatch, which check each batch, set the filter to that batch
 * and run SendPaymentsGo. SendPaymentsGo initializes the service objects, turns the selected rows
 * into single or collective payments, sorts them into signed-batch, unsigned-batch and batch-less
 * sets and sends each set. Every send builds one request, calls the bank service, then updates
 * each payment and the batch statuses, and Dispose runs when SendPaymentsGo ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ADODB;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using CDNBase;
using CDNHeal;
using OP_KASBOLib;
using BnkService;
using PaymentType = Optima.Common.Logic.CashAndBank.BnkServices.PaymentType;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Holds both the caller's settings (public fields) and the per-run state filled by Initialize
    /// (format, register, service flags, signing thumbprint). Because SendPaymentsGo calls Dispose
    /// in its finally block and Initialize at its start, one instance can be reused across several
    /// SendPaymentsGo calls, as SendPaymentsBatches does for each batch.
    /// </summary>
    public class SendPayments : BnkServicesBase
    {
        #region PROPERTIES

        /// <summary>
        /// When left at 0, Initialize loads no exchange format, so _bnkService, BnkServiceID and
        /// every _isService flag keep whatever they held before and no service-specific branch is
        /// taken.
        /// </summary>
        public int ExchangeFormatId;

        /// <summary>
        /// Loaded in Initialize from CDN.BnkFormatyWym by ExchangeFormatId; it drives the service
        /// lookup, the endpoint address in BnkPrepareRequest and the Santander wizard.
        /// </summary>
        private IBnkFormatWym _exchangeFormat;
        /// <summary>
        /// Service flags are set in Initialize by comparing the dedicated tools' service id; at
        /// most one of them can be true after that comparison, and they choose the signing and
        /// request-preparation path.
        /// </summary>
        private bool _isServiceIPKO;
        /// <summary>
        /// Set when the dedicated tools report the Santander service id;
        /// PreparePaymentsForSendingOrAcceptance also forces it to true for Santander acceptance
        /// runs, and that value stays on the instance.
        /// </summary>
        private bool _isServiceBPH;
        private bool _isServiceCiti;
        private bool _isServicePkoBP;
        /// <summary>
        /// Id of the register from which to send payments
        /// </summary>
        public int RegisterId;
        /// <summary>
        /// Loaded in Initialize by RegisterId; its bank's login methods supply the Santander
        /// signing thumbprint and its account number is passed to the sendability check and the
        /// request data.
        /// </summary>
        private IRachunek _register;

        /// <summary>
        /// Filter for payments to send
        /// </summary>
        public string SqlFilter;

        /// <summary>
        /// Order for payments to send
        /// </summary>
        public string SqlOrder;

        /// <summary>
        /// Recordset containing payments to send
        /// </summary>
        public Recordset SelectedPaymentsRecordset;

        /// <summary>
        /// Type of payments transfer date
        /// </summary>
        public PaymentsTransferDateType PaymentsTransferDateType;

        /// <summary>
        /// Payments transfer date
        /// </summary>
        public DateTime PaymentsTransferDate;

        /// <summary>
        /// Do payments description fields update before sending to the bank?
        /// </summary>
        public bool UpdateElixirODesctiptions;

        /// <summary>
        /// If true, the payments are grouped in a group payments ("related payments").
        /// </summary>
        public bool GroupPayments;

        /// <summary>
        /// If true, group payments are split by the transfer date.
        /// </summary>
        public bool GroupPaymentsByDate;

        /// <summary>
        /// If true, all description lines of the grouped payments are used in the group payment description.
        /// </summary>
        public bool GroupPaymentsAllElixirLines;

        /// <summary>
        /// If true, group payments are split when the description length limit is exceeded.
        /// </summary>
        public bool GroupPaymentsSplitPayments;

        /// <summary>
        /// If true, payments are sent together within one message.
        /// </summary>
        public bool SendPaymentsInOneMessage;

        /// <summary>
        /// This property defines when the payment can be accepted
        /// immidietly (WhenToAcceptPayments.Immedietly) 
        /// or after saving in bank-system (WhenToAcceptPayments.OnlyWhenInBank).
        /// </summary>
        public WhenToAcceptPayments WhenToAcceptPayments = WhenToAcceptPayments.OnlyWhenInBank;

        /// <summary>
        /// Options for sending again payments that have already been sent to the bank
        /// </summary>
        private PaymentResendOptions ResendIntervalBetweenPayments = PaymentResendOptions.Forbided;

        /// <summary>
        /// Sender name
        /// </summary>
        private string _bnkPrincipalName = string.Empty;

        /// <summary>
        /// Exchange session token
        /// </summary>
        public BnkServiceID BnkServiceID;

        /// <summary>
        /// Runtime state of signing certificate
        /// </summary>
        private string _bnkSigningCertificateThumbprint = "";

        /// <summary>
        /// Default beginning of the bank transfer description
        /// </summary>
        private string _defaultBeginningOfBankTransferDescription;

        /// <summary>
        /// Created fresh in SendPaymentsGo before any batch is sent; the batch-signing paths record
        /// each batch acceptance on it with AddBatchAcceptance.
        /// </summary>
        private AcceptPayments _bnkAcceptPaymentsService;
        /// <summary>
        /// Created lazily on the first Santander wizard call and then reused, with its export
        /// format refreshed before each wizard call.
        /// </summary>
        private AcceptPaymentsSantander _bnkAcceptPaymentsSantanderService;

        /// <summary>
        /// Static logger passed together with the run log _log to LogHelper, so errors reach both
        /// the log4net output and the user-facing log.
        /// </summary>
        private static readonly log4net.ILog _logStatic = log4net.LogManager.GetLogger(typeof(SendPayments));

        #endregion

        #region METHODS

        #region initialization methods

        /// <summary>
        /// Constructor. Use when payments Recordset (SelectedPaymentsRecordset) has beed selected by user 
        /// in "Przelewy do wysłania" window.
        /// </summary>
        /// <param name="_context">Optima context</param>
        public SendPayments(OptimaContext _context) : base(_context)
        {
            // The company name and the default description prefix are read once per instance; an
            // empty company name does not fail here but makes every later Initialize throw
            // WrongCompanyName.
            _bnkPrincipalName = _bnkServicesCommonTools.BnkNazwaFirmy();
            _defaultBeginningOfBankTransferDescription = Context.ConfigAccess.GetValue("DomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych");
        }

        /// <summary>
        /// Loads the exchange format and register, resolves the bank service and its flags, and for
        /// Santander picks the signing thumbprint; any failure is logged with the initialization
        /// message and rethrown to the caller.
        /// </summary>
        protected override void Initialize()
        {      
            // Checked before base.Initialize so a missing company name stops the run before any
            // session objects are created.
            if (string.IsNullOrEmpty(_bnkPrincipalName))
                throw new OptimaMessageException(OptimaMessageId.WrongCompanyName);

            try
            {
                base.Initialize();

                if (ExchangeFormatId != 0)
                    _exchangeFormat = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", string.Format("BFN_BFNID = {0}", ExchangeFormatId));

                // RegisterId is not checked for 0 here; the register object is created from
                // whatever id the caller set.
                _register = (IRachunek)_session.CreateObject("CDN.Rachunki", string.Format("BRa_BRaID = {0}", RegisterId));

                // na bazie wybranego w Optimie serwisu bankowego będą określane parametry do połączenia się z nim
                if (_exchangeFormat != null)
                {
                    // The service object, its id and the dedicated tools all come from the same
                    // exchange format, so they stay consistent with each other for the whole run.
                    _bnkService = _bnkServicesCommonTools.GetBnkService(_exchangeFormat);
                    BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_exchangeFormat);

                    _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(_exchangeFormat);
                    _isServiceIPKO = _bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.BankIPKO;
                    _isServiceCiti = _bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.CitiConnect;
                    _isServicePkoBP = _bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.BankPKOBP;
                    _isServiceBPH = _bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.Santander;

                    // The thumbprint is only looked up while it is still empty, so a value set
                    // earlier by the acceptance wizard (certificateID) survives a later Initialize
                    // on the same instance.
                    if (_isServiceBPH && string.IsNullOrEmpty(_bnkSigningCertificateThumbprint))
                    {
                        _bnkSigningCertificateThumbprint = "";
                        // Scans the bank's login methods and takes the login of the first one
                        // whose operator id equals the logged-in operator; if none matches the
                        // thumbprint stays empty.
                        foreach (BankSposobLogowania loginMethod in _register.Bank.SposobyLogowania)
                        {
                            if (((IOperator)loginMethod.Operator).ID == Context.LoginData.OperatorId)
                            {
                                _bnkSigningCertificateThumbprint = loginMethod.Login;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // The error is logged with the initialization resource text and then rethrown
                // unchanged, so callers still see the original exception.
                LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendBladInicjalizacji, _ex.Message), _ex);
                throw;
            }
        }

        #endregion

        #region methods for sending payments

        /// <summary>
        /// Send request to the bank to send all payments from all selected batches
        /// </summary>
        /// <param name="verifyAccountsNumbers">verify accounts numbers?</param>
        /// <param name="handlers">bank services handlers group</param>
        /// <param name="log">log writer</param>
        public void SendPaymentsBatches(bool verifyAccountsNumbers, BnkServicesHandlersGroup handlers, ILog log)
        {
            // Stores the log for this run; every later helper writes to _log, so this assignment
            // must come before any batch is processed.
            _log = log;

            // Batch ids are derived from the selected recordset or SqlFilter; a null or empty
            // result only logs a warning and sends nothing.
            var batchesIds = BnkServicesCommonTools.GetBatchIdentifiers(SelectedPaymentsRecordset, SqlFilter, Context, true);
            if (batchesIds == null || batchesIds.Count == 0)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.brakPaczkiDoWyslania);
                return;
            }

            foreach (int batchId in batchesIds)
            {
                // Reads the batch's bank identifier, status and element count in one query;
                // Rows[0] is read directly, so the batch id is expected to exist in the header
                // table.
                DataRow batchValues = Context.Data.SqlUtils.GetSqlDataTable(string.Format(@"SELECT PcPN_BnkIdentyfikator, PcPN_Status, "
                    + "count = (SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {0}) "
                    + "FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = {1}", batchId, batchId), false).Rows[0];
                string batchBnkId = Convert.ToString(batchValues["PcPN_BnkIdentyfikator"]);
                int batchStatus = Convert.ToInt32(batchValues["PcPN_Status"]);
                int batchCount = Convert.ToInt32(batchValues["count"]);

                // Each batch gets its own log level, closed in the finally block even when sending
                // that batch throws, so an exception still leaves the log levels balanced before
                // it propagates.
                _log?.OpenLevel(string.Format(CashAndBankResources.paczkaONazwie, batchBnkId));
                try
                {
                    SendPaymentsBatch(batchId, batchBnkId, batchStatus, batchCount, verifyAccountsNumbers, handlers, log);
                }
                finally
                {
                    _log?.CloseLevel();
                }
            }
        }

        /// <summary>
        /// Sends payments batch to the bank
        /// </summary>
        /// <param name="paymentsBatch">Payments batch</param>
        /// <param name="verifyAccountsNumbers">verify accounts numbers?</param>
        /// <param name="handlers">bank services handlers group</param>
        /// <param name="log">log writer</param>
        public void SendPaymentsBatch(PaczkaPrzelewow paymentsBatch, bool verifyAccountsNumbers, BnkServicesHandlersGroup handlers, ILog log)
        {
            // Public entry for one batch object; it only extracts id, bank id, status and element
            // count and hands them to the private overload.
            SendPaymentsBatch(paymentsBatch.ID, paymentsBatch.BnkIdentyfikator, paymentsBatch.Status, paymentsBatch.Elementy.Count,
                verifyAccountsNumbers, handlers, log);
        }

        /// <summary>
        /// Sends payments batch to the bank
        /// </summary>
        /// <param name="batchId">Payments batch id</param>
        /// <param name="batchBnkId">Payments batch bank id</param>
        /// <param name="batchStatus">Payments batch status</param>
        /// <param name="batchCount">Payments batch count</param>
        /// <param name="verifyAccountsNumbers">verify accounts numbers?</param>
        /// <param name="handlers">bank services handlers group</param>
        /// <param name="log">log writer</param>
        private void SendPaymentsBatch(int batchId, string batchBnkId, int batchStatus, int batchCount, bool verifyAccountsNumbers, 
            BnkServicesHandlersGroup handlers, ILog log)
        {
            // The private overload is also reached from SendPaymentsBatches, so the log is set
            // again here in case this path is entered directly.
            _log = log;

            // A batch that fails the status or count check is skipped with a warning and its
            // settings are left untouched.
            if (!BatchIsCorrectToSend(batchBnkId, batchStatus, batchCount))
                return;

            // czyszczenie ustawień dotyczących przelewów, które mogły być ustawione przy poprzednim wysyłaniu
            SelectedPaymentsRecordset = null;

            // With SelectedPaymentsRecordset cleared just above, payment loading falls back to
            // this filter, which limits the run to this batch's payments; without the clearing, a
            // recordset from an earlier run would take precedence.
            SqlFilter = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczki(batchId);

            SendPaymentsGo(verifyAccountsNumbers, handlers, log);
        }

        /// <summary>
        /// Checks in a fixed order: a batch still in the buffer, then an already sent batch, then
        /// an empty batch; the first failing check logs its own warning and returns false.
        /// </summary>
        private bool BatchIsCorrectToSend(string batchBnkId, int batchStatus, int batchCount)
        {
            if (batchStatus == (int)BuforPaczek.W_BUFORZE)
            {
                _log?.Append(EventType.Warning, string.Format(CashAndBankResources.NieMoznaWyslacPaczki_PaczkaWBuforze, batchBnkId));
                return false;
            }

            if (batchStatus == (int)BuforPaczek.WYSLANA)
            {
                _log?.Append(EventType.Warning, string.Format(CashAndBankResources.NieMoznaWyslacPaczki_PaczkaWyslana, batchBnkId));
                return false;
            }

            if (batchCount == 0)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewow);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Main send flow: Initialize, prepare payments, split them by batch state, then send
        /// signed batches, unsigned batches and batch-less payments in that order; Dispose always
        /// runs at the end, even on an exception.
        /// </summary>
        public void SendPaymentsGo(bool verifyAccountsNumbers, BnkServicesHandlersGroup handlers, ILog log)
        {
            _log = log;
            try
            {
                // Called unconditionally, so the format, register, service flags and thumbprint
                // are reloaded from the current public fields on every send.
                Initialize();

                Dictionary<int, Tuple<string, string>> batchesWithSkippedPayments;
                // Returns null when nothing qualifies, and an empty list when account verification
                // finds problems; both make the grouping check below return false so nothing is
                // sent.
                List<ExtendedPaymentToSend> preparedPayments = PreparePaymentsForSendingOrAcceptance(verifyAccountsNumbers,
                    false, out batchesWithSkippedPayments);

                // Stops the whole send if no payments were prepared or if any batch is only partly
                // selected, so a batch is never sent with some of its payments missing.
                if (!PaymentsWereGroupedCorrectlyInBatchesAndDoNotContainWarnings(preparedPayments,
                    out var signedBatchesPayments, out var unsignedBatchesPayments, out var paymentsWithoutBatch))
                {
                    return;
                }

                // Shared by the signed and batch-less paths, which register a batch acceptance on
                // it after a successful Santander signature.
                _bnkAcceptPaymentsService = new AcceptPayments(Context);

                // wysyłanie przelewów z podpisanych paczek
                PrepareAndSendEmptyAndFullyAcceptedBatches(signedBatchesPayments, batchesWithSkippedPayments, handlers);

                // wysyłanie przelewów z niepodpisanych paczek
                PrepareAndSendSignedByPaymentDataBatches(unsignedBatchesPayments, batchesWithSkippedPayments, handlers);

                // wysyłanie przelewów, które nie są w żadnej paczce
                if (paymentsWithoutBatch.Count > 0)
                    SendPaymentsWithoutBatch(paymentsWithoutBatch[0], handlers);
            }
            finally
            {
                // Dispose ends the run's base resources; a following SendPaymentsGo re-creates
                // them through Initialize.
                Dispose();
            }
        }

        /// <summary>
        /// Collects the payments of every signed batch that had no skipped payment into one list
        /// and sends them in a single request; a batch with a skipped payment is logged as not
        /// qualifying and left out entirely.
        /// </summary>
        private void PrepareAndSendEmptyAndFullyAcceptedBatches(Dictionary<int, List<ExtendedPaymentToSend>> acceptedPayments, 
            Dictionary<int, Tuple<string, string>> batchesWithSkippedPayments, BnkServicesHandlersGroup handlers)
        {
            if (acceptedPayments == null || acceptedPayments.Count == 0)
                return;

            List<ExtendedPaymentToSend> extendedPaymentsToSend = new List<ExtendedPaymentToSend>();            
            foreach (KeyValuePair<int, List<ExtendedPaymentToSend>> paymentsBatchAndPaymentsToSend in acceptedPayments)
            {
                int paymentsBatchId = paymentsBatchAndPaymentsToSend.Key;
                // batchesWithSkippedPayments is keyed by Optima batch id, so one rejected row
                // excludes its whole batch; the stored tuple supplies the bank batch id for the
                // error text.
                if (batchesWithSkippedPayments.ContainsKey(paymentsBatchId))
                {
                    string bnkBatchId = string.Empty;
                    if (batchesWithSkippedPayments.TryGetValue(paymentsBatchId, out Tuple<string, string> bnkIdAndName))
                        bnkBatchId = bnkIdAndName.Item1;

                    LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.paczkaZawieraPrzelewyNieKwalifikujaceSieDoWyslaniaDoBanku, bnkBatchId));
                }
                else
                {
                    // For Santander, export/import ids are generated per batch before the batch's
                    // payments join the combined list.
                    if (_isServiceBPH)
                        SantanderTools.GeneratePaymentsExpImpIDForSantander(paymentsBatchAndPaymentsToSend.Value);

                    foreach (ExtendedPaymentToSend extendedPaymentToSend in paymentsBatchAndPaymentsToSend.Value)
                        extendedPaymentsToSend.Add(extendedPaymentToSend);
                }

            }
            // Runs even when every batch was excluded; SendPaymentsWithAction returns at once for
            // an empty list.
            SendPaymentsWithAction(extendedPaymentsToSend, false, handlers);
        }

        /// <summary>
        /// Unsigned batches are sent one batch per request; for Santander each batch first goes
        /// through the acceptance wizard, and a send error in one batch is logged without stopping
        /// the next batch.
        /// </summary>
        private void PrepareAndSendSignedByPaymentDataBatches(Dictionary<int, List<ExtendedPaymentToSend>> acceptedPayments, 
            Dictionary<int, Tuple<string, string>> batchesWithSkippedPayments, BnkServicesHandlersGroup handlers)
        {
            if (acceptedPayments == null || acceptedPayments.Count == 0)
                return;

            foreach (KeyValuePair<int, List<ExtendedPaymentToSend>> paymentsBatchAndPaymentsToSend in acceptedPayments)
            {
                int paymentsBatchId = paymentsBatchAndPaymentsToSend.Key;
                List<ExtendedPaymentToSend> extendedPaymentsToSend = paymentsBatchAndPaymentsToSend.Value;

                if (batchesWithSkippedPayments.ContainsKey(paymentsBatchId))
                {
                    string bnkBatchId = string.Empty;
                    if (batchesWithSkippedPayments.TryGetValue(paymentsBatchId, out Tuple<string, string> bnkIdAndName))
                        bnkBatchId = bnkIdAndName.Item1;

                    LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.paczkaZawieraPrzelewyNieKwalifikujaceSieDoWyslaniaDoBanku, bnkBatchId));
                    continue;
                }

                if (_isServiceBPH)
                {
                    // Export/import ids are generated before the request data is collected, so the
                    // wizard sees the final payment ids.
                    SantanderTools.GeneratePaymentsExpImpIDForSantander(extendedPaymentsToSend);

                    List<SendPaymentsRequestPaymentData> prepaymentsRequestPaymentData = new List<SendPaymentsRequestPaymentData>();
                    // retrieving sending requests and add Signatures
                    foreach (ExtendedPaymentToSend item in extendedPaymentsToSend)
                        prepaymentsRequestPaymentData.Add(item.PaymentRequestData);

                    // If the wizard returns false the batch is neither signed nor sent, and the
                    // loop moves on to the next batch.
                    if (SendPaymentsDataDependingOnBankService(prepaymentsRequestPaymentData,
                        handlers?.AkceptujPaczkePrzelewowSantanderWizardHandler,
                        out string certificateID, out string signatureValue, out PaymentsAuthorizationType authorizationType, out string sessionToken))
                    {
                        // With a signature, the batch acceptance is registered and the signature
                        // is copied onto each payment wrapper (onto the inner payment for a
                        // collective one), so later steps treat the batch as signed; the wizard's
                        // certificate id becomes the thumbprint used in BnkPrepareRequest.
                        if (!string.IsNullOrEmpty(signatureValue))
                        {
                            _bnkAcceptPaymentsService.AddBatchAcceptance(paymentsBatchId, signatureValue, authorizationType,
                                sessionToken, null);
                            foreach (ExtendedPaymentToSend extendedPayment in extendedPaymentsToSend)
                            {
                                if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                                    (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane.PaczkaPodpisy = signatureValue;
                                else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                                    (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).PaczkaPodpisy = signatureValue;
                            }

                            _bnkSigningCertificateThumbprint = certificateID;
                        }

                        // wysyłanie przelewów
                        try
                        {
                            SendPaymentsWithAction(extendedPaymentsToSend, false, handlers);
                        }
                        catch (Exception _ex)
                        {
                            LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkBladWysylaniaPaczkiPrzelewow, _ex.Message), _ex);
                        }
                    }
                }
                else
                {
                    // wysyłanie przelewów
                    try
                    {
                        SendPaymentsWithAction(extendedPaymentsToSend, false, handlers);
                    }
                    catch (Exception _ex)
                    {
                        LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkBladWysylaniaPaczkiPrzelewow, _ex.Message), _ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sends payments that belong to no batch. For Santander they are first put into an
        /// automatically created batch, which is signed in the wizard and deleted again if signing
        /// is refused or nothing is sent; for other services the list is sent directly.
        /// </summary>
        private void SendPaymentsWithoutBatch(List<ExtendedPaymentToSend> extendedPaymentsToSend,
            BnkServicesHandlersGroup handlers)
        {
            if (extendedPaymentsToSend == null || extendedPaymentsToSend.Count == 0)
                return;

            string batchBnkId = null;
            string batchName = null;
            int batchId = 0;

            // Only Santander gets an automatic batch; for other services batchId stays 0, which
            // later tells SendPaymentsWithAction this is not an automatic batch.
            if (_isServiceBPH)
                batchId = TryCreateAutomaticBatchAndGetID(extendedPaymentsToSend, out batchBnkId, out batchName);

            // The new batch's Optima id, bank id and name are written onto each wrapper (both the
            // group and its inner payment) and onto the request data, so the response handling and
            // batch removal can find the batch.
            if (batchId != 0)
            {
                foreach (ExtendedPaymentToSend extendedPayment in extendedPaymentsToSend)
                {
                    if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                    {
                        WrappedPaymentsGroup paymentsGroup = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup;
                        paymentsGroup.PaczkaIdOpt = batchId;
                        paymentsGroup.PaczkaIdBnk = batchBnkId;
                        paymentsGroup.zdarzenieOpakowane.PaczkaIdOpt = batchId;
                        paymentsGroup.zdarzenieOpakowane.PaczkaIdBnk = batchBnkId;
                        paymentsGroup.zdarzenieOpakowane.PaczkaNazwa = batchName;
                    }
                    else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                    {
                        WrappedPayment wrappedPayment = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment;
                        wrappedPayment.PaczkaIdOpt = batchId;
                        wrappedPayment.PaczkaIdBnk = batchBnkId;
                        wrappedPayment.PaczkaNazwa = batchName;
                    }
                    extendedPayment.PaymentRequestData.BatchIdentifier = batchBnkId;
                }
            }

            // Ids are generated after the batch fields are set, so they are created with the
            // automatic batch already assigned.
            if (_isServiceBPH)
                SantanderTools.GeneratePaymentsExpImpIDForSantander(extendedPaymentsToSend);

            // For Santander a missing automatic batch (id 0) stops here, and the payments are not
            // sent at all.
            if (batchId == 0 && _isServiceBPH)
                return;

            if (_isServiceBPH)
            {
                List<SendPaymentsRequestPaymentData> paymentsRequestPaymentData = new List<SendPaymentsRequestPaymentData>();
                foreach (ExtendedPaymentToSend item in extendedPaymentsToSend)
                    paymentsRequestPaymentData.Add(item.PaymentRequestData);

                // The whole batch-less list is signed as one batch in the Santander wizard.
                if (SendPaymentsDataDependingOnBankService(paymentsRequestPaymentData,
                    handlers?.AkceptujPaczkePrzelewowSantanderWizardHandler,
                    out string certificateID, out string signatureValue, out PaymentsAuthorizationType authorizationType, out string sessionToken))
                {
                    // Only a non-empty signature registers the acceptance and is copied to each
                    // payment; the certificate id is kept for the request either way once the
                    // wizard returns true.
                    if (!string.IsNullOrEmpty(signatureValue))
                    {
                        _bnkAcceptPaymentsService.AddBatchAcceptance(batchId, signatureValue, authorizationType, sessionToken, null);
                        foreach (ExtendedPaymentToSend extendedPayment in extendedPaymentsToSend)
                        {
                            WrappedPayment wrappedPayment = null;
                            if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                                wrappedPayment = (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane;
                            else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                                wrappedPayment = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment;

                            if (wrappedPayment != null)
                                wrappedPayment.PaczkaPodpisy = signatureValue;
                        }
                    }
                    _bnkSigningCertificateThumbprint = certificateID;
                }
                else
                {
                    // If the wizard returns false, the automatic batch just created is deleted and
                    // nothing is sent.
                    BnkServicesCommonTools.UsunPaczkePrzelewow(batchId, batchBnkId, Context, _log, _logStatic, false);
                    return;
                }
            }

            bool sent = false;
            try
            {
                // automaticBatch is true exactly when a batch was created here, so
                // ProcessSentPayments removes unsent payments from it instead of updating batch
                // statuses.
                sent = SendPaymentsWithAction(extendedPaymentsToSend, batchId != 0, handlers);
            }
            catch (Exception _ex)
            {
                LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkBladWysylaniaPaczkiPrzelewow, _ex.Message), _ex);
            }
            finally
            {
                // The automatic batch is deleted when nothing was reported sent, whether the send
                // returned false or threw.
                if (!sent && batchId != 0)
                    BnkServicesCommonTools.UsunPaczkePrzelewow(batchId, batchBnkId, Context, _log, _logStatic, false);
            }
        }

        /// <summary>
        /// Sorts each prepared wrapper into signed-batch, unsigned-batch or batch-less dictionaries
        /// keyed by Optima batch id, then checks that every batch is selected in full. Returns
        /// false for a null or empty input or for any incomplete batch.
        /// </summary>
        private bool PaymentsWereGroupedCorrectlyInBatchesAndDoNotContainWarnings(List<ExtendedPaymentToSend> preparedPayments,
            out Dictionary<int, List<ExtendedPaymentToSend>> signedBatchesPayments, 
            out Dictionary<int, List<ExtendedPaymentToSend>> unsignedBatchesPayments, 
            out Dictionary<int, List<ExtendedPaymentToSend>> paymentsWithoutBatch)
        {
            signedBatchesPayments = new Dictionary<int, List<ExtendedPaymentToSend>>();
            unsignedBatchesPayments = new Dictionary<int, List<ExtendedPaymentToSend>>();
            paymentsWithoutBatch = new Dictionary<int, List<ExtendedPaymentToSend>>();

            // After sorting, both batch dictionaries must pass the completeness check; the first
            // incomplete batch logs an error and makes the whole method return false, so nothing
            // from any set is sent.
            if (preparedPayments != null && preparedPayments.Count > 0)
            {
                foreach (ExtendedPaymentToSend extendedPayment in preparedPayments)
                {
                    if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                    {
                        WrappedPaymentsGroup paymentsGroup = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup;

                        // For a collective payment the signed state comes from PaczkaPodpisana;
                        // for a single payment it comes from a non-empty PaczkaPodpisy. A batch id
                        // of 0 means the payment is in no batch.
                        if (paymentsGroup.PaczkaIdOpt != 0 && paymentsGroup.PaczkaPodpisana)
                            PrepareGroupPayment(extendedPayment, signedBatchesPayments);
                        else if (paymentsGroup.PaczkaIdOpt != 0)
                            PrepareGroupPayment(extendedPayment, unsignedBatchesPayments);
                        else
                            PrepareGroupPayment(extendedPayment, paymentsWithoutBatch);                      
                    }
                    else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                    {
                        WrappedPayment wrappedPayment = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment;
                        if (wrappedPayment.PaczkaIdOpt != 0 && !string.IsNullOrEmpty(wrappedPayment.PaczkaPodpisy))
                            PrepareGroupPayment(extendedPayment, signedBatchesPayments);
                        else if (wrappedPayment.PaczkaIdOpt != 0)
                            PrepareGroupPayment(extendedPayment, unsignedBatchesPayments);
                        else
                            PrepareGroupPayment(extendedPayment, paymentsWithoutBatch);                        
                    }
                }

                // if any payment has value in paczkaidopt from batch and not all payments in batch are selected
                if (!PaymentsInBatchAreConsistent(signedBatchesPayments) || !PaymentsInBatchAreConsistent(unsignedBatchesPayments)) 
                            return false;
            }
            else 
                return false;

            return true;
        }

        /// <summary>
        /// Adds a wrapper to the list for its Optima batch id, creating the list on first use. For
        /// a collective payment the id is read from the inner payment, so batch-less payments all
        /// land under key 0, which SendPaymentsGo reads back as paymentsWithoutBatch[0].
        /// </summary>
        private static void PrepareGroupPayment(ExtendedPaymentToSend extendedPayment, 
            Dictionary<int, List<ExtendedPaymentToSend>> paymentsDictionary)
        {
            int optimaBatchIdentifier = 0;
            if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                optimaBatchIdentifier = (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).PaczkaIdOpt;
            else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                optimaBatchIdentifier = (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane.PaczkaIdOpt;
            if (!paymentsDictionary.TryGetValue(optimaBatchIdentifier, out List<ExtendedPaymentToSend> payments))
            {
                payments = new List<ExtendedPaymentToSend>();
                payments.Add(extendedPayment);
                paymentsDictionary.Add(optimaBatchIdentifier, payments);
            }
            else
                payments.Add(extendedPayment);
        }

        /// <summary>
        /// For each batch compares the number of selected payments with the number of elements
        /// stored for it; a collective payment counts as its number of events. Example: batch 42
        /// holds 5 elements and the selection has one group of 3 plus one single, giving 4, so the
        /// batch is reported as not fully selected and false is returned.
        /// </summary>
        private bool PaymentsInBatchAreConsistent(Dictionary<int, List<ExtendedPaymentToSend>> dictionaryOfOptimaBatchIdentifiersAndPayments)
        {
            if (dictionaryOfOptimaBatchIdentifiersAndPayments.Count > 0)
            {
                foreach (KeyValuePair<int, List<ExtendedPaymentToSend>> foundBatchIdAndPayments in dictionaryOfOptimaBatchIdentifiersAndPayments)
                {
                    int optimaBatchIdentifier = foundBatchIdAndPayments.Key;

                    int sumOfPaymentsInBatch = 0;
                    foreach (ExtendedPaymentToSend extendedPayment in foundBatchIdAndPayments.Value)
                    {
                        if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                            sumOfPaymentsInBatch += (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).BZdIDs.Count;
                        else
                            sumOfPaymentsInBatch += 1;
                    }

                    if (Context.Data.SqlUtils.GetSqlInt(string.Format(@"SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {0}",
                        optimaBatchIdentifier)) != sumOfPaymentsInBatch)
                    {
                        // The batch name is taken from the first wrapper when one exists,
                        // otherwise read from the batch header by id, and is only used in the
                        // error message.
                        string batchName = "";
                        if (foundBatchIdAndPayments.Value.Count > 0)
                        {
                            if (foundBatchIdAndPayments.Value[0].PaymentOrPaymentGroupWrapper is WrappedPayment)
                                batchName = (foundBatchIdAndPayments.Value[0].PaymentOrPaymentGroupWrapper as WrappedPayment).PaczkaNazwa;
                            else if (foundBatchIdAndPayments.Value[0].PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                                batchName = (foundBatchIdAndPayments.Value[0].PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).PaczkaNazwa;
                        }
                        else
                        {
                            batchName = Context.Data.SqlUtils.GetSqlString(string.Format(@"SELECT PcPN_Nazwa FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = {0}",
                            optimaBatchIdentifier));
                        }
                        LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.wysylaniePrzelewowNieZaznaczonoCałychPaczek, batchName));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Flattens the wrappers into event ids, with a collective payment contributing each of its
        /// BZdIDs, and asks the common tools to create an automatic batch on the register; the
        /// result is the new batch id, or 0 when none was created.
        /// </summary>
        private int TryCreateAutomaticBatchAndGetID(List<ExtendedPaymentToSend> extendedPaymentsToSend, 
            out string batchBnkId, out string batchName)
        {
            List<int> paymentsDocumentRegisterMovementIds = new List<int>();
            foreach (ExtendedPaymentToSend extendedPayment in extendedPaymentsToSend)
            {
                if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                {
                    foreach (var item in (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).BZdIDs)
                        paymentsDocumentRegisterMovementIds.Add(item);
                }
                else
                    paymentsDocumentRegisterMovementIds.Add((extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).BZdID);
            }

            return BnkServicesCommonTools.UtworzAutomatycznaPaczkePrzelewow(paymentsDocumentRegisterMovementIds, _register, _isServiceBPH,
                Context, _log, _logStatic, out batchBnkId, out batchName);
        }
        #region methods for preparing payments for sending

        /// <summary>
        /// Sets up a list of prepared payments, and creates additional list of batches ids with skipped payments (payments that dont't qualify for sending)
        /// </summary>
        /// <param name="batchesWithSkippedPayments">List of batch ids with skipped payments</param>
        /// <remarks>Selected active payments may be sent as individual payments, or as batch payments.</remarks>
        public List<ExtendedPaymentToSend> PreparePaymentsForSendingOrAcceptance(bool verifyAccountNumbers, bool santanderAcceptance,
            out Dictionary<int, Tuple<string, string>> batchesWithSkippedPayments, ILog log = null)
        {
            // Reads the selected payment rows, validates each one and turns them into single or
            // collective payments with their bank request data. Rows that fail a check are skipped
            // and their batch is recorded in batchesWithSkippedPayments so the caller can exclude
            // the whole batch. Returns null when nothing qualifies.
            batchesWithSkippedPayments = new Dictionary<int, Tuple<string, string>>();

            // The passed log is used only when no log is set yet, so a log already stored by
            // SendPaymentsGo takes precedence.
            if (_log == null)
                _log = log;

            // Lets callers such as an acceptance run use this method without SendPaymentsGo; when
            // the base flag shows initialization already done, it is not repeated.
            if (!_initialized)
                Initialize();

            // An acceptance run treats the service as Santander and turns grouping off; both
            // fields keep these values on the instance after the method returns.
            if (santanderAcceptance)
            {
                _isServiceBPH = true;
                GroupPayments = false;
            }

            List<ExtendedPaymentToSend> result = new List<ExtendedPaymentToSend>();

            _log?.OpenLevel(santanderAcceptance ? CashAndBankResources.cdcBnkSendPrzygotowaniePrzelewowDoAkceptacji :
                CashAndBankResources.cdcBnkSendPrzygotowaniePrzelewowDoWyslania);

            DataTable selectedPaymentsTable = null;

            try
            {
                // The rows come from the selected recordset or SqlFilter and SqlOrder, with all
                // payment and split-payment types; the row order decides which neighbouring rows
                // can be grouped.
                selectedPaymentsTable = BnkServicesCommonTools.WczytajPrzelewyDoWyslania(GroupPayments, SelectedPaymentsRecordset, SqlFilter, SqlOrder,
                    PaymentType.All, PaymentsTransferDateType, SplitPayMode.All, Context, _log);

                if (selectedPaymentsTable == null || selectedPaymentsTable.Rows.Count == 0)
                {
                    _log?.Append(EventType.Warning, santanderAcceptance ? CashAndBankResources.cdcBnkSendBrakPrzelewowDoAkceptacji :
                        CashAndBankResources.cdcBnkSendBrakPrzelewowDoWyslania);
                    _log?.CloseLevel();
                    return null;
                }

                int paymentsCount = selectedPaymentsTable.Rows.Count;
                // When verification reports any problem, an empty list is returned, so no payment
                // of the run is prepared or sent.
                if (verifyAccountNumbers && paymentsCount > 0
                    && BnkServicesCommonTools.WeryfikujNumeryRachunkow(selectedPaymentsTable, Context, _session, WorkMode.Normal, _log).Count > 0)
                {
                    return result;
                }

                // Grouping with a single row would only wrap one payment, so it is turned off for
                // this run when exactly one row was read.
                bool isGroupPaymentsInThisRun = GroupPayments;
                if (paymentsCount == 1)
                    isGroupPaymentsInThisRun = false;

                // Grouping by date only applies when grouping is active and each payment has its
                // own or a one-day-period transfer date; otherwise the field is cleared and stays
                // cleared on the instance.
                if (!isGroupPaymentsInThisRun || (PaymentsTransferDateType != PaymentsTransferDateType.OneDayPeriod && PaymentsTransferDateType != PaymentsTransferDateType.EachPaymentHasItsTransferDate))
                    GroupPaymentsByDate = false;

                string numerOpis = string.Empty;
                // The current collective payment being filled; rows are appended to it until a
                // grouping key changes, and it is flushed into result at that point and again
                // after the loop.
                WrappedPaymentsGroup wpg = CreateEmptyWrappedPaymentsGroup();

                bool isGroupPayments = isGroupPaymentsInThisRun;
                DataRow currentRow;
                // Starts at -1 and is incremented at the top of each pass, so a continue moves on
                // to the next row and an assignment from a split-payment check can jump ahead.
                int phasePosition = -1;

                // The split-payment phase splits the rows into four kinds (split payment or not,
                // signatures or not); entering a new kind closes the current group so different
                // kinds are never merged.
                SplitPaySendPhase splitPayCurrentPhase = SplitPaySendPhase.NotSplitPayNoSignatures;
                bool splitPayCurrentPhaseHasBeenChanged = false;
                while (true)
                {
                    IAdoSession localSession = null;
                    try
                    {
                        phasePosition++;

                        if (phasePosition >= paymentsCount)
                            break;

                        currentRow = selectedPaymentsTable.Rows[phasePosition];

                        int zdarzenieKBId = Convert.ToInt32(currentRow["BZd_BZdID"]);
                        string paymentNumber = Convert.ToString(currentRow["NumerOpis"]);
                        // Batch fields are read from each row; a row with no batch is expected to
                        // carry a batch id of 0 here.
                        int paczkaIdOpt = Convert.ToInt32(currentRow["PcPN_PcPNID"]);
                        string paczkaIdBnk = Convert.ToString(currentRow["PcPN_BnkIdentyfikator"]);
                        string paczkaNazwa = Convert.ToString(currentRow["PcPN_Nazwa"]);
                        string paczkaPodpisy = Convert.ToString(currentRow["PcPN_Podpisy"]);
                        bool paczkaPodpisana = !string.IsNullOrEmpty(paczkaPodpisy);
                        // Payments in a signed batch are sent one by one, never merged, so
                        // grouping is switched off for that row and restored for the next unsigned
                        // row.
                        if (paczkaPodpisana) // nie będzie łączyć przelewów w paczce złożonej
                            isGroupPayments = false;
                        else
                            isGroupPayments = isGroupPaymentsInThisRun;

                        // numerOpis wraps the payment number in square brackets, for example
                        // "[FV/7]", or is empty when the row has no number; it labels the payment
                        // in log messages.
                        if (!string.IsNullOrEmpty(paymentNumber))
                            numerOpis = "[" + paymentNumber + "]";
                        else
                            numerOpis = "";

                        if (isGroupPaymentsInThisRun && !paczkaPodpisana)
                        {
                            if (wpg == null)
                                wpg = new WrappedPaymentsGroup
                                {
                                    zdarzenieOpakowane = new WrappedPayment(),
                                    BZdIDs = new List<int>(),
                                    OpisyPrzelewow = new List<string>()
                                };

                            // isSplitPay and hasSignatures come from the row's split-payment flag
                            // and its signature count; together they select the phase below.
                            bool isSplitPay = Convert.ToInt32(currentRow["BZd_SplitPay"]) != 0;
                            bool hasSignatures = Convert.ToInt32(currentRow["Podpisy"]) > 0;
                            splitPayCurrentPhaseHasBeenChanged = false;

                            // Rows with neither flag return to the plain phase without flushing
                            // the group or marking a phase change.
                            if (!isSplitPay && !hasSignatures)
                            {
                                splitPayCurrentPhase = SplitPaySendPhase.NotSplitPayNoSignatures;
                            }
                            else if (splitPayCurrentPhase != SplitPaySendPhase.NotSplitPayWithSignatures && !isSplitPay && hasSignatures)
                            {
                                // A non-split payment with signatures starts its own phase: any
                                // open group is flushed and these rows are sent individually.
                                if (isGroupPaymentsInThisRun && wpg.BZdIDs.Count > 0)
                                {
                                    AddExtendedPayment(wpg, result);
                                    wpg = new WrappedPaymentsGroup
                                    {
                                        zdarzenieOpakowane = new WrappedPayment(),
                                        BZdIDs = new List<int>(),
                                        OpisyPrzelewow = new List<string>()
                                    };
                                }
                                splitPayCurrentPhase = SplitPaySendPhase.NotSplitPayWithSignatures;
                                isGroupPayments = false;
                                splitPayCurrentPhaseHasBeenChanged = true;
                            }
                            else if (splitPayCurrentPhase != SplitPaySendPhase.SplitPayNoSignatures && isSplitPay && !hasSignatures)
                            {
                                // A split payment without signatures may still be grouped, but
                                // splitting by date and by description length is switched off, and
                                // these two fields stay off for the rest of the run.
                                if (isGroupPaymentsInThisRun && wpg.BZdIDs.Count > 0)
                                {
                                    AddExtendedPayment(wpg, result);
                                    wpg = new WrappedPaymentsGroup
                                    {
                                        zdarzenieOpakowane = new WrappedPayment(),
                                        BZdIDs = new List<int>(),
                                        OpisyPrzelewow = new List<string>()
                                    };
                                }
                                splitPayCurrentPhase = SplitPaySendPhase.SplitPayNoSignatures;
                                isGroupPayments = isGroupPaymentsInThisRun;
                                GroupPaymentsByDate = false;
                                GroupPaymentsSplitPayments = false;
                                splitPayCurrentPhaseHasBeenChanged = true;
                            }
                            else if (splitPayCurrentPhase != SplitPaySendPhase.SplitPayWithSignatures && isSplitPay && hasSignatures)
                            {
                                // A split payment with signatures starts its own phase: any open
                                // group is flushed and these rows are sent individually.
                                if (isGroupPaymentsInThisRun && wpg.BZdIDs.Count > 0)
                                {
                                    AddExtendedPayment(wpg, result);
                                    wpg = new WrappedPaymentsGroup
                                    {
                                        zdarzenieOpakowane = new WrappedPayment(),
                                        BZdIDs = new List<int>(),
                                        OpisyPrzelewow = new List<string>()
                                    };
                                }
                                splitPayCurrentPhase = SplitPaySendPhase.SplitPayWithSignatures;
                                isGroupPayments = false;
                                splitPayCurrentPhaseHasBeenChanged = true;
                            }
                        }

                        bool podmiotToUS, podmiotToUC, podmiotToZUS, typPodmiotuToZUS, podmiotToIC;

                        // A row that fails the checks is logged by the check itself and skipped;
                        // its batch id (0 for batch-less rows) is recorded once with its bank id
                        // and name.
                        if (!PaymentCanBeSent(currentRow, numerOpis, santanderAcceptance, out podmiotToUS, out podmiotToZUS, out typPodmiotuToZUS, out podmiotToUC, out podmiotToIC))
                        {
                            if (!batchesWithSkippedPayments.ContainsKey(paczkaIdOpt))
                                batchesWithSkippedPayments.Add(paczkaIdOpt, new Tuple<string, string>(paczkaIdBnk, paczkaNazwa));
                            continue;
                        }
                        // The split-payment check runs after the general one and excludes the
                        // row's batch in the same way.
                        if (!BnkServicesCommonTools.SprawdzPrzelewSplitPay(numerOpis, currentRow, santanderAcceptance, _log))
                        {
                            if (!batchesWithSkippedPayments.ContainsKey(paczkaIdOpt))
                                batchesWithSkippedPayments.Add(paczkaIdOpt, new Tuple<string, string>(paczkaIdBnk, paczkaNazwa));
                            continue;
                        }

                        // Each row's event is loaded in its own session, which the finally block
                        // disposes once the row is done.
                        localSession = Context.OptimaAccess.CreateSession();
                        ZdarzenieKB zdarzenieKB = (ZdarzenieKB)localSession.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + zdarzenieKBId.ToString());

                        if (isGroupPayments)
                        {
                            // The current event's description text is computed first, so its
                            // length can be tested against the group's 140-character limit below.
                            string elixirO1 = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(zdarzenieKB, GroupPaymentsAllElixirLines);

                            int l = BnkServicesCommonTools.ElixirOZbiorczy_ComputeElixirOBiezacyLengthToAdd(wpg.BZdIDs.Count > 0, elixirO1, GroupPaymentsSplitPayments, _defaultBeginningOfBankTransferDescription);

                            // The planned execution date is only compared when grouping by date;
                            // it comes from the chosen transfer date type and date.
                            DateTime plannedDataWyk = _bnkServicesCommonTools.ObliczDateZdarzenia(zdarzenieKB, PaymentsTransferDateType, PaymentsTransferDate);

                            // A new group starts when the phase changed or the batch, subject
                            // type, subject id, currency, account number or SEPA flag differs from
                            // the group. It also starts when grouping by date and the date
                            // differs, or when splitting on length and the text would exceed 140
                            // characters; for example, an existing description of 120 characters
                            // plus 1 separator plus 25 to add gives 146, so a new group opens.
                            if (splitPayCurrentPhaseHasBeenChanged
                                // lub zmiana stronny na którą zachodzi przelew
                                || paczkaIdOpt != wpg.PaczkaIdOpt
                                || zdarzenieKB.Podmiot.PodmiotTyp != wpg.PodmiotTyp
                                || zdarzenieKB.Podmiot.ID != wpg.PodmiotID
                                || zdarzenieKB.Waluta.Symbol != wpg.zdarzenieOpakowane.Waluta
                                || zdarzenieKB.RachunekNr != wpg.zdarzenieOpakowane.RachunekNr
                                || (zdarzenieKB.PrzelewSEPA != 0) != wpg.zdarzenieOpakowane.PrzelewSEPA
                                // lub zmiana daty realizacji gdy jest włączona opcja w przelewach zbiorczych - GroupPaymentsByDate
                                || (GroupPaymentsByDate && plannedDataWyk != wpg.zdarzenieOpakowane.Data)
                                // lub przekroczony limit znaków w Elixirze O gdy jest włączona opcja w przelewach zbiorczych - GroupPaymentsSplitPayments
                                || (GroupPaymentsSplitPayments && wpg.ElixirOZbiorczy.Length + 1 + l > 140)
                            )
                            {
                                // close current group and open new group

                                string nrDok = string.Empty;
                                int errorId;
                                // For an unsigned split payment the common tools decide whether
                                // the group can be closed; on refusal errorId becomes the new
                                // position, so the loop resumes at the row after errorId and the
                                // rows in between are not added.
                                if (splitPayCurrentPhase == SplitPaySendPhase.SplitPayNoSignatures
                                    && !BnkServicesCommonTools.SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay(Context, _log, selectedPaymentsTable,
                                        currentRow, phasePosition, zdarzenieKB, out errorId, out nrDok))
                                {
                                    phasePosition = errorId;
                                    continue;
                                }
                                else
                                {
                                    // Only a group that already has events is flushed; when the
                                    // group is still empty it is simply initialized from this row.
                                    // After a flush, this row's event is reloaded in a new session
                                    // before it starts the next group.
                                    if (wpg.BZdIDs.Count > 0)
                                    {
                                        AddExtendedPayment(wpg, result);
                                        wpg = new WrappedPaymentsGroup
                                        {
                                            zdarzenieOpakowane = new WrappedPayment(),
                                            BZdIDs = new List<int>(),
                                            OpisyPrzelewow = new List<string>()
                                        };
                                        (localSession as IDisposable).Dispose();
                                        localSession = Context.OptimaAccess.CreateSession();
                                        zdarzenieKB = (ZdarzenieKB)localSession.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + zdarzenieKBId.ToString());
                                    }

                                    InicjalizacjaPoczątkowaObiektuGrupowego(paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, zdarzenieKB, elixirO1, podmiotToUS, podmiotToZUS, typPodmiotuToZUS, podmiotToUC, podmiotToIC,
                                        numerOpis, out wpg);

                                    // The document number returned by the split-payment check is
                                    // kept on the new group.
                                    if (splitPayCurrentPhase == SplitPaySendPhase.SplitPayNoSignatures)
                                        wpg.SplitPayNrDok = nrDok;
                                }
                            }
                            else
                            {
                                // Otherwise the event is appended to the current group by the
                                // common tools, which also extend its description.
                                elixirO1 = _bnkServicesCommonTools.DodajZdarzenieKBDoZdarzeniaZbiorczego(wpg, paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, zdarzenieKB, numerOpis, PaymentsTransferDateType,
                                    PaymentsTransferDate, GroupPaymentsByDate, GroupPaymentsAllElixirLines, _defaultBeginningOfBankTransferDescription);
                            }
                        }
                        else
                        {
                            // Only an event without transfer signatures gets a new export/import
                            // id; for Santander it is cleared so the Santander tools can generate
                            // it later.
                            if (zdarzenieKB.PodpisyPrzelewu.Count == 0)
                            {
                                if (_isServiceBPH)
                                    zdarzenieKB.ExpImpID = "";
                                else
                                    zdarzenieKB.ExpImpID = zdarzenieKB.GenerujExpImpID();
                            }
                            AddWrappedPaymentAndExtendedPayment(paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, zdarzenieKB, podmiotToUS, podmiotToZUS, typPodmiotuToZUS, podmiotToIC, podmiotToUC, numerOpis, result);
                        }

                    }
                    catch (Exception _ex)
                    {
                        // Any error while handling a row is logged with that row's number, and the
                        // loop continues with the next row.
                        LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewNieZostanieWyslanyBlad, numerOpis, _ex.Message), _ex);
                    }
                    finally
                    {
                        (localSession as IDisposable).DisposeIfNotNull();
                    }

                    // The user's stop request is checked after each fully handled row; rows left
                    // by continue do not reach this check.
                    if (_log != null && _log.StopRequested)
                        break;
                }
                #endregion

                // dodaj ostatni przelew grupowy, jeżeli pętla nie zdążyła zamknąć ostatniej grupy
                if (isGroupPaymentsInThisRun && wpg.BZdIDs.Count > 0)
                    AddExtendedPayment(wpg, result);

                // If grouping and validation left nothing to send, the same no-payments warning as
                // for an empty table is logged and null is returned.
                if (result.Count == 0)
                {
                    _log?.Append(EventType.Warning, santanderAcceptance ? CashAndBankResources.cdcBnkSendBrakPrzelewowDoAkceptacji :
                        CashAndBankResources.cdcBnkSendBrakPrzelewowDoWyslania);
                    _log?.CloseLevel();
                    return null;
                }
                return result;
            }
            catch (Exception _ex)
            {
                // An error outside the per-row handling is logged as an interruption and the
                // method returns null, discarding any payments already prepared.
                LogOperationInterruptionDueToError(_ex);
                return null;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Returns true only when the bank answered and ProcessSentPayments marked at least one
        /// payment as sent; an empty list, a cancelled request or a failed request returns false.
        /// </summary>
        private bool SendPaymentsWithAction(List<ExtendedPaymentToSend> extendedPaymentsToSend, bool automaticBatch,
            BnkServicesHandlersGroup handlers)
        {
            if (extendedPaymentsToSend == null || extendedPaymentsToSend.Count == 0)
                return false;

            bool atLeastOnePaymentWaSent;
            SendPaymentsResponse response = BnkPrepareAndSendPayments(extendedPaymentsToSend, handlers, out atLeastOnePaymentWaSent);
            
            if (response == null)
                return false;

            // automaticBatch switches response handling between removing failed payments from an
            // automatic batch and updating the status of ordinary batches.
            return ProcessSentPayments(extendedPaymentsToSend, response, automaticBatch);
        }

        /// <summary>
        /// Calls the Santander acceptance wizard for the given request data, using the current
        /// format and register; returns the wizard's result and passes back the certificate id,
        /// signature, authorization type and session token.
        /// </summary>
        private bool SendPaymentsDataDependingOnBankService(List<SendPaymentsRequestPaymentData> sendPaymentsRequestPaymentDatas,
            AcceptPaymentsBatchDelegate acceptPaymentsBatchDelegate,
            out string signatureId, out string signatureValue, out PaymentsAuthorizationType authorizationType, out string sessionToken)
        {
            if (_bnkAcceptPaymentsSantanderService == null)
                _bnkAcceptPaymentsSantanderService = new AcceptPaymentsSantander(Context);
            _bnkAcceptPaymentsSantanderService.ExchangeFormatForExport = _exchangeFormat;
            return _bnkAcceptPaymentsSantanderService.ShowSantanderAcceptanceWizard(true,
                sendPaymentsRequestPaymentDatas, "", _exchangeFormat, _register, acceptPaymentsBatchDelegate,
                out signatureId, out signatureValue, out authorizationType, out sessionToken);
        }

        private static WrappedPaymentsGroup CreateEmptyWrappedPaymentsGroup()
        {
            return new WrappedPaymentsGroup
            {
                zdarzenieOpakowane = new WrappedPayment(),
                BZdIDs = new List<int>(),
                OpisyPrzelewow = new List<string>()
            };
        }

        /// <summary>
        /// Computes the subject-type flags for the row, runs the common sendability check, then
        /// refuses a payment already sent whose bank status is still active. Returns false with an
        /// error logged by the check that failed.
        /// </summary>
        private bool PaymentCanBeSent(DataRow currentRow, string numberOpis, bool santanderAcceptance, out bool podmiotToUS, out bool podmiotToZUS, 
            out bool typPodmiotuToZUS, out bool podmiotToUC, out bool podmiotToIC)
        {
            BnkServicesCommonTools.ObliczSzczegolowyTypPodmiotu(Context, currentRow, false, PaymentsTransferDateType, PaymentsTransferDate,
                out podmiotToUS, out podmiotToZUS, out typPodmiotuToZUS, out podmiotToUC, out podmiotToIC, out int _);

            // The register's account number is passed with null propagation, so a null _register
            // gives a null account number.
            if (!BnkServicesCommonTools.SprawdzMozliwoscWyslaniaPrzelewu(currentRow, PaymentType.NormalOrZUS, SplitPayMode.All, true, BnkFormatWym_XML_Rodzaj._Null, SendPaymentsInOneMessage, numberOpis, 
                santanderAcceptance,_register?.RachunekNr, _log))
            {
                return false;
            }

            // Sprawdzamy datę poprzedniej wysyłki przelewu do banku, kiedy wysyłka była wielokrotna.
            // Wyświetlamy komunikat tylko, jeżeli nie w banku nie statusu "Odrzucony"
            if (ResendIntervalBetweenPayments == PaymentResendOptions.Forbided && !Common.Helpers.CommonExtensions.IsNullOrDBNull(currentRow["BZd_CDCDataWyslania"]))
            {
                // ResendIntervalBetweenPayments is only set by its initializer in this class, so
                // the test runs for every row that has a send date; a previously sent payment is
                // refused when it has a send identifier and the service still reports its status
                // code as active.
                string cdcIdent = Convert.ToString(currentRow["BZd_CDCIdent"]);
                string cdcKodKomunikatu = Convert.ToString(currentRow["BZd_CDCKodKomunikatu"]);
                if (!string.IsNullOrEmpty(cdcIdent) && _bnkService.PaymentIsActive(cdcKodKomunikatu))
                {
                    LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_ZarejestrowanyWBnk, numberOpis));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new collective payment from its first event: batch data, subject, inner
        /// payment, amount, description text and split-payment fields. The group's number joins
        /// subject acronym, currency and account, plus "/SEPA" for SEPA transfers and the short
        /// date when grouping by date.
        /// </summary>
        private void InicjalizacjaPoczątkowaObiektuGrupowego(int paczkaIdOpt, string paczkaIdBnk, string paczkaNazwa, string paczkaPodpisy, ZdarzenieKB zdarzenieKB, string dodawaneEliOBiezacy, bool podmiotToUS, bool podmiotToZUS, bool typPodmiotuToZUS, bool podmiotToUC, bool podmiotToIC,
            string numerOpis, out WrappedPaymentsGroup wpg)
        {
            #region nowy obiekt złożony

            wpg = new WrappedPaymentsGroup();
            wpg.zdarzenieOpakowane = new WrappedPayment();
            wpg.BZdIDs = new List<int>();
            wpg.OpisyPrzelewow = new List<string>();

            wpg.PaczkaIdBnk = paczkaIdBnk;
            wpg.PaczkaIdOpt = paczkaIdOpt;
            wpg.PaczkaNazwa = paczkaNazwa;
            wpg.PaczkaPodpisy = paczkaPodpisy;

            wpg.PodmiotTyp = zdarzenieKB.Podmiot.PodmiotTyp;
            wpg.PodmiotID = zdarzenieKB.Podmiot.ID;
            wpg.PodmiotAkronim = zdarzenieKB.Podmiot.Akronim;
            // Only an event without transfer signatures gets a new export/import id; for Santander
            // it is cleared instead.
            if (zdarzenieKB.PodpisyPrzelewu.Count == 0)
            {
                if (_isServiceBPH)
                    zdarzenieKB.ExpImpID = "";
                else
                    zdarzenieKB.ExpImpID = zdarzenieKB.GenerujExpImpID();
            }

            // w pierwszym zdarzeniu jestem pewien, że żadne inne dane w obiekcie raportu nie są użyte, więc używam obiektu elementu
            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref wpg.zdarzenieOpakowane, paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy,
                zdarzenieKB, true, PaymentsTransferDateType, PaymentsTransferDate, GroupPaymentsByDate);

            wpg.zdarzenieOpakowane.opisPrzelewuBiezacego = numerOpis;
            wpg.zdarzenieOpakowane.podmiotToUS = podmiotToUS;
            wpg.zdarzenieOpakowane.podmiotToZUS = podmiotToZUS;
            wpg.zdarzenieOpakowane.typPodmiotuToZUS = typPodmiotuToZUS;
            wpg.zdarzenieOpakowane.podmiotToIC = podmiotToIC;
            wpg.zdarzenieOpakowane.podmiotToUC = podmiotToUC;

            // The group total starts as the event amount minus its settled amount, for example
            // 1000 minus 250 gives 750, and the inner payment carries the same total.
            wpg.Suma = zdarzenieKB.Kwota - zdarzenieKB.KwotaRoz;
            wpg.zdarzenieOpakowane.Kwota = wpg.Suma;
            // The inner payment is marked as having signatures when the first event has any
            // transfer signature.
            wpg.zdarzenieOpakowane.Podpisy = zdarzenieKB.PodpisyPrzelewu.Count > 0;

            // The collective description text starts as the first event's text, and the id and
            // description lists start with this event alone.
            wpg.ElixirOZbiorczy = dodawaneEliOBiezacy;
            wpg.BZdIDs.Clear();
            wpg.BZdIDs.Add(zdarzenieKB.ID);
            wpg.OpisyPrzelewow.Clear();
            wpg.OpisyPrzelewow.Add(numerOpis);

            wpg.numerPrzelewuZbiorczego = wpg.PodmiotAkronim + "/" + wpg.zdarzenieOpakowane.Waluta + "/" + wpg.zdarzenieOpakowane.RachunekNr + (zdarzenieKB.PrzelewSEPA != 0 ? "/SEPA" : "")
                + (GroupPaymentsByDate ? "/" + wpg.zdarzenieOpakowane.Data.ToShortDateString() : "");
            wpg.opisPrzelewuZbiorczego = string.Format(CashAndBankResources.cdcPrzelewZbiorczyNr, wpg.numerPrzelewuZbiorczego);

            // Split-payment data is taken from the first event only: the flag, its VAT amount and
            // its tax number field.
            wpg.SplitPay = zdarzenieKB.SplitPay != 0;
            wpg.SplitPaySumaKwotVAT = zdarzenieKB.SplitPayKwotaVAT;
            wpg.SplitPayNipE = zdarzenieKB.SplitPayNipE;

            #endregion
        }


        /// <summary>
        /// Wraps one event as a single payment, builds its bank request data and appends it to the
        /// list. Throws when the wrapper has no description text; the exception reaches the row
        /// loop, which logs it and skips the row.
        /// </summary>
        private void AddWrappedPaymentAndExtendedPayment(int paczkaIdOpt, string paczkaIdBnk, string paczkaNazwa, string paczkaPodpisy,
            ZdarzenieKB zdarzenieKB, bool podmiotToUS, bool podmiotToZUS, bool typPodmiotuToZUS, bool podmiotToIC, bool podmiotToUC, string numerOpis,
            List<ExtendedPaymentToSend> extendedPayments)
        {
            #region obiekt pojedynczy

            WrappedPayment wp = new WrappedPayment();

            PaymentsTransferDateType paymentsTransferDateType = PaymentsTransferDateType;
            // For the iPKO service, payments from a signed batch always use each payment's own
            // transfer date, whatever date type the caller chose.
            if (_isServiceIPKO && PaymentsTransferDateType != PaymentsTransferDateType.EachPaymentHasItsTransferDate
                // modyfikacja typu terminu realizacji przelewów - wymuszamy pobieranie zawsze "Daty z poszczególnych przelewów" (dostępne tylko w edytowalnych)
                && paczkaIdOpt != 0 && !string.IsNullOrEmpty(paczkaPodpisy))
            {
                paymentsTransferDateType = PaymentsTransferDateType.EachPaymentHasItsTransferDate;
            }

            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref wp, paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, zdarzenieKB, false, paymentsTransferDateType,
                PaymentsTransferDate, GroupPaymentsByDate);
            wp.podmiotToUS = podmiotToUS;
            wp.podmiotToZUS = podmiotToZUS;
            wp.typPodmiotuToZUS = typPodmiotuToZUS;
            wp.podmiotToIC = podmiotToIC;
            wp.podmiotToUC = podmiotToUC;
            wp.opisPrzelewuBiezacego = numerOpis;

            // All four description fields of the wrapper are joined and tested together, so at
            // least one of them must be non-empty.
            if (string.IsNullOrEmpty(wp.ElixirO1 + wp.ElixirO2 + wp.ElixirO3 + wp.ElixirO4))
                throw new OptimaMessageException(OptimaMessageId.CdcBnkSendPaymentFailed);

            // The request description joins the event's four description fields and is cut to 140
            // characters.
            var description = BnkServicesCommonTools.TruncStr(zdarzenieKB.ElixirO1 + zdarzenieKB.ElixirO2 + zdarzenieKB.ElixirO3 + zdarzenieKB.ElixirO4, 140);

            ExtendedPaymentToSend extendedPayment = new ExtendedPaymentToSend(SetBnkRequestPaymentData(null, ref wp, description), wp);
            extendedPayments.Add(extendedPayment);
            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcBnkSendPrzygotowanoPrzelew, numerOpis));

            #endregion
        }

        /// <summary>
        /// Turns a finished collective payment into request data and appends it. A group with an
        /// empty collective description is logged and dropped, so none of its events are sent in
        /// this run.
        /// </summary>
        private void AddExtendedPayment(WrappedPaymentsGroup wpg, List<ExtendedPaymentToSend> extendedPayments)
        {
            #region Przelew grupowy obiekt/obiekty
            try
            {
                if (string.IsNullOrEmpty(wpg.ElixirOZbiorczy))
                    throw new OptimaMessageException(OptimaMessageId.CdcBnkSendPaymentFailed);
            }
            catch (Exception _ex)
            {
                LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewNieZostanieWyslanyBlad, wpg.opisPrzelewuZbiorczego, _ex.Message), _ex);
                return;
            }

            // The inner payment is passed by ref, so the common tools can update it while building
            // the request data.
            ExtendedPaymentToSend extendedPayment = new ExtendedPaymentToSend(SetBnkRequestPaymentData(wpg, ref wpg.zdarzenieOpakowane, wpg.ElixirOZbiorczy), wpg);
            extendedPayments.Add(extendedPayment);
            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzygotowanoPrzelewZbiorczy, wpg.numerPrzelewuZbiorczego));
            #endregion
        }   

        /// <summary>
        /// Return BnkServices.SendPaymentsRequestPaymentData created for specified e-xchange format selected in Optima. 
        /// It fills all fields in BnkServices.SendPaymentsRequest and BnkServices.SendPaymentsRequestPaymentData objects 
        /// that are necessary for the bank services connector.
        /// </summary>
        public SendPaymentsRequestPaymentData SetBnkRequestPaymentData(WrappedPaymentsGroup wrappedPaymentsGroup, ref WrappedPayment wrappedPayment, string description)
        {
            // Lets outside callers use this public method before any send; Initialize runs only
            // when both the format and the register are still null.
            if (_exchangeFormat == null && _register == null)
                Initialize();
            // The result is built for the send-payments exchange type and depends on the Santander
            // flag.
            return _bnkServicesCommonTools.SetBnkRequestPaymentData(wrappedPaymentsGroup, ref wrappedPayment, description, _exchangeFormat,
                _register, BnkExchangeFormatType.SendPayments, _isServiceBPH);
        }

        /// <summary>
        /// Builds the request, sends it and logs every payment in the response, matched to the
        /// prepared payments by PaymentAppID. Returns null when the request cannot be built or the
        /// bank reports a request-level failure; after an exception it returns whatever response
        /// was received.
        /// </summary>
        private SendPaymentsResponse BnkPrepareAndSendPayments(List<ExtendedPaymentToSend> extendedPayments, BnkServicesHandlersGroup handlers, out bool atLeastOnePaymentWasSent)
        {
            _log?.OpenLevel(CashAndBankResources.cdcPrzesylaniePrzygotowanychPrzelewowDoSystemuBankowego);

            string badSendingErrorMsgTemplate = CashAndBankResources.cdcBnkSendBladWysylaniaPrzelewow;
            string badSendingPaymentErrorMsgTemplate = CashAndBankResources.cdcBnkSendBladWysylaniaPrzelewu;
            atLeastOnePaymentWasSent = false;

            SendPaymentsResponse response = null;
            try
            {
                // A null request means the login or signing preparation did not finish, and it is
                // logged as a cancellation.
                SendPaymentsRequest _request = BnkPrepareRequest(extendedPayments, handlers);
                if (_request == null)
                {
                    LogHelper.LogError(_logStatic, _log, CashAndBankResources.cdcBnkSendPayments_Anulowanie);
                    return null;
                }

                // For Citi a valid token is fetched before sending and put into the login session;
                // after a successful answer with a new token, the login data is stored again.
                if (BnkServiceID == BnkServiceID.CitiConnect)
                    // Force of new communication security (especial feature for Citi only)
                    _request.LoginData.Session.Token = CitiConnectTools.GetValidCitiToken(_request.EndpointAddress, _request.LoginData.ClientID, _request.LoginData.Password);
                // The hooks run around the call with the service id and the request, and the
                // after-hook also gets the response session.
                BeforeSendAnyRequest(BnkServiceID, _request);

                response = BnkSendRequestWithTimeoutCountdown(_request);

                AfterSendAnyRequest(BnkServiceID, _request, response.Session);

                if (BnkServiceID == BnkServiceID.CitiConnect && !string.IsNullOrEmpty(response.Session.Token))
                {
                    var citiLoginData = new CitiLoginData(_request.EndpointAddress, _request.LoginData, response.Session.Token);
                    CitiConnectTools.AddOrUpdateCitiLogin(citiLoginData);
                }

                // A request-level failure logs one error with the bank's description; the
                // per-payment results are not examined.
                if (!response.RequestSentOK)
                {
                    LogHelper.LogError(_logStatic, _log, string.Format(badSendingErrorMsgTemplate, response.ErrorMessageDescription));
                    return null;
                }

                // A failed message is also written to the static log; any additional message from
                // the bank is logged as information.
                foreach (var responseMessage in response.SendPaymentsOneMessageResponses)
                {
                    if (!responseMessage.RequestSentOK)
                    {
                        // Zapis do Log4Net aby się zapisał na dysk     
                        _logStatic.Error(string.Format(responseMessage.ErrorMessageDescription));
                    }
                    if (!string.IsNullOrEmpty(responseMessage.AdditionalMessage))
                    {
                        _logStatic.Info(responseMessage.AdditionalMessage);
                    }

                    foreach (var responsePayment in responseMessage.Payments)
                    {
                        bool requestSentOk = responseMessage.RequestSentOK;
                        // A payment counts as sent only when both its message and the payment
                        // itself report success.
                        bool paymentSentOk = requestSentOk && responsePayment.PaymentSentOK;
                        bool found = false;
                        string paymentOptimaDescription = string.Empty;
                        // The first prepared payment with the same PaymentAppID supplies the
                        // description used in the log: the payment label or the collective
                        // description.
                        foreach (ExtendedPaymentToSend paymentToSend in extendedPayments)
                        {
                            if (paymentToSend.PaymentRequestData.PaymentAppID == responsePayment.PaymentAppID)
                            {
                                found = true;
                                if (paymentToSend.PaymentOrPaymentGroupWrapper is WrappedPayment)
                                    paymentOptimaDescription = (paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPayment).opisPrzelewuBiezacego;
                                else if (paymentToSend.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                                    paymentOptimaDescription = (paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).opisPrzelewuZbiorczego;
                                break;
                            }
                        }
                        if (found)
                        {
                            if (requestSentOk)
                            {
                                if (paymentSentOk)
                                {
                                    _log?.Append(EventType.Info, paymentOptimaDescription);
                                    atLeastOnePaymentWasSent = true;
                                }
                                else
                                {
                                    LogHelper.LogError(_logStatic, _log, string.Format(badSendingPaymentErrorMsgTemplate, paymentOptimaDescription, _bnkServicesCommonTools.GetTotalErrorMessage(responsePayment.ErrorsMessageDescriptions)));
                                }
                            }
                            else
                            {
                                LogHelper.LogError(_logStatic, _log, string.Format(badSendingPaymentErrorMsgTemplate, paymentOptimaDescription, responseMessage.ErrorMessageDescription));
                            }
                        }
                        else
                        {
                            // A response payment with no matching prepared payment is logged with
                            // an empty description and the "data not found in response" text.
                            LogHelper.LogError(_logStatic, _log,
                                string.Format(badSendingPaymentErrorMsgTemplate, paymentOptimaDescription, CashAndBankResources.cdcBnkSendNieZnalezionoDanychPrzelewuWOdpowiedzi));
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                LogHelper.LogError(_logStatic, _log, string.Format(badSendingErrorMsgTemplate, _ex.Message), _ex);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return response;
        }

        /// <summary>
        /// Fills the request with the service id, endpoint, message mode, operation time, count,
        /// principal name, login data and signing settings, then adds each payment's request data.
        /// Returns null when login data is missing or the PKO BP preparation fails.
        /// </summary>
        private SendPaymentsRequest BnkPrepareRequest(List<ExtendedPaymentToSend> extendedPayments, BnkServicesHandlersGroup handlers)
        {
            _logStatic.Debug(string.Format("_extendedPayments.Count = {0}", extendedPayments.Count));
            SendPaymentsRequest request = new SendPaymentsRequest();
            request.BnkServiceID = BnkServiceID;
            request.EndpointAddress = _bnkServicesCommonTools.GetBnkServiceEndpointAddres(_exchangeFormat);
            // Sending in one message is the opposite of one payment per message, so the flag is
            // inverted here.
            request.OnePaymentInOneMessage = !SendPaymentsInOneMessage;
            request.CheckIfPaymentDataChangedSinceLastSigning = true;

            // put here the local time (after connecting to a bank the time will be converted to the server time of the bank)
            request.OperationDate = DateTime.Now;

            request.PaymentsCount = extendedPayments.Count;
            request.PrincipalName = _bnkPrincipalName;

            // The login data is built for the register, endpoint and service; a null result
            // cancels the whole send.
            request.LoginData = SetBnkLoginData(_register, request.EndpointAddress, request.BnkServiceID, handlers, SessionToken);
            if (request.LoginData == null)
                return null;

            // PKO BP has its own preparation, with the PIN handlers and the acceptance mode passed
            // in; other services except iPKO, Citi and Santander ask for a certificate each time.
            if (_isServicePkoBP)
            {
                if (!PkoBpTools.BnkPrepareSendPaymentsRequest(ref request, _bnkService, handlers?.GetPinHandler, handlers?.GetUserSignatureDeclarationAcceptancePinHandler,
                    WhenToAcceptPayments, _register, Context))
                {
                    return null;
                }
            }
            else if (!_isServiceIPKO && !_isServiceCiti && !_isServiceBPH)
            {
                // In another banks the user must select certificate every time the files are prepared for sending
                request.SigningCertificateThumbprint = ComponentsCommonTools.WybierzCertyfikatZMagazynu(Context, CashAndBankResources.cdcBnkSendWybierzCertDoPodpisywania,
                    handlers?.SelectCertificateThumbprintFromCertStoreHandler, out _);
                // The request is signed only when a certificate thumbprint was actually chosen.
                request.SignRequest = !string.IsNullOrEmpty(request.SigningCertificateThumbprint);
            }

            // Exchange files and log files both go to the same folder path taken from the base
            // settings.
            request.SaveExchangeFiles = _saveExchangeFilesMode;
            request.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;

            request.SaveLogFiles = _saveLogFilesMode;
            request.LogFilesFolder = _sxchangeAndLogFilesFolderPath;

            request.Payments = new List<SendPaymentsRequestPaymentData>();
            foreach (ExtendedPaymentToSend extendedPayment in extendedPayments)
            {
                // For iPKO each single payment carries its transfer signatures in the request
                // data.
                if (_isServiceIPKO)
                {
                    // IPKO supports more then one signature
                    SetExtendedPaymentSignatures(extendedPayment);
                }
                request.Payments.Add(extendedPayment.PaymentRequestData);
            }
            _logStatic.Debug(string.Format("request.Payments.Count = {0}", request.Payments.Count));

            // Santander finishes the request with the current signing thumbprint, which comes from
            // Initialize or the acceptance wizard.
            if (_bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.Santander)
                SantanderTools.BnkPrepareRequest(extendedPayments, _bnkSigningCertificateThumbprint, ref request);
            return request;
        }

        /// <summary>
        /// Resets the request data's signature list; collective payments keep it empty, and single
        /// payments get every stored transfer signature copied in order.
        /// </summary>
        private void SetExtendedPaymentSignatures(ExtendedPaymentToSend extendedPayment)
        {
            extendedPayment.PaymentRequestData.Signatures = new List<string>();
            if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
               return;           
            
            foreach (string signature in (extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).PodpisyPrzelewu)
            {
                extendedPayment.PaymentRequestData.Signatures.Add(signature);
            }
        }

        private SendPaymentsResponse BnkSendRequestWithTimeoutCountdown(SendPaymentsRequest request)
        {
            _logStatic.Debug($"Before bnkService.SendPayments(_request, this.RunOnRDPClient);: _request.Payments.Count = {request.Payments.Count}, this.RunOnRDPClient = {RunOnRDPClient}");

            // The bank service receives the request together with the RunOnRDPClient setting, and
            // its response is returned unchanged.
            var x = _bnkService.SendPayments(request, RunOnRDPClient);

            var endpoint = request.EndpointAddress;
            var login = request.LoginData;
            var token = x?.RequestSentOK == true ? x.Session.Token : request.LoginData.Session.Token;
            var citiLoginData = new CitiLoginData(endpoint, login, token);

            return x;
        }

        /// <summary>
        /// Applies the bank response to every prepared payment and then updates the status of the
        /// batches they came from. Returns true when at least one event was marked as sent.
        /// </summary>
        private bool ProcessSentPayments(List<ExtendedPaymentToSend> paymentsToSend,
            SendPaymentsResponse sendPaymentsResponse, bool automaticBatch)
        {
            bool atLeastOnePaymentWasSent = false;
            Dictionary<int, Tuple<string, string>> batchesToProcess = new Dictionary<int, Tuple<string, string>>();

            _log?.OpenLevel(CashAndBankResources.cdcBnkSendOznaczanieStatusuPrzelewow);

            try
            {
                foreach (SendPaymentsOneMessageResponse sendPaymentsOneMessageResponse in sendPaymentsResponse.SendPaymentsOneMessageResponses)
                {
                    // Santander batches that the bank reported as partly sent are handled first,
                    // using the batch identifier of the message's first payment.
                    if (sendPaymentsOneMessageResponse.Payments.Count > 0 && sendPaymentsOneMessageResponse.BatchPartiallySentError)
                    {
                        BnkServicesCommonTools.PoCzesciowymWyslaniuPaczkiSantander(sendPaymentsOneMessageResponse.Payments[0].BatchIdentifier, Context, _log, _logStatic);
                    }
                }

                foreach (ExtendedPaymentToSend extendedPayment in paymentsToSend)
                {
                    if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                    {
                        WrappedPayment wrappedPayment = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPayment;

                        int optimaBatchIdentifier = wrappedPayment.PaczkaIdOpt;
                        string batchBnkIdentifier = wrappedPayment.PaczkaIdBnk;
                        string batchName = wrappedPayment.PaczkaNazwa;

                        if (UpdatePaymentStatusAfterBankResponse(sendPaymentsResponse, wrappedPayment.BZdID, wrappedPayment.ExpImpID,
                            wrappedPayment.opisPrzelewuBiezacego, optimaBatchIdentifier, batchBnkIdentifier))
                        {
                            // In ordinary mode each batch of a sent payment is recorded once with
                            // its bank id and name; batch-less payments are recorded under id 0.
                            if (!automaticBatch && !batchesToProcess.ContainsKey(optimaBatchIdentifier))
                                batchesToProcess.Add(optimaBatchIdentifier, new Tuple<string, string>(batchBnkIdentifier, batchName));
                            atLeastOnePaymentWasSent = true;
                        }
                        else if (automaticBatch)
                            BnkServicesCommonTools.RemovePaymentFromBatch(optimaBatchIdentifier, batchBnkIdentifier, wrappedPayment.BZdID, wrappedPayment.opisPrzelewuBiezacego, Context, _log, _logStatic);
                    }
                    else if (extendedPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                    {
                        WrappedPaymentsGroup wpg = extendedPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup;

                        _log?.OpenLevel(string.Format(wpg.opisPrzelewuZbiorczego));
                        try
                        {
                            // A group's events share the inner payment's export/import id, so each
                            // event is matched to the same response entry; the iterator keeps the
                            // description list aligned with BZdIDs, for example ids 11, 12, 13
                            // pair with descriptions 0, 1, 2.
                            int podzbiorIterator = 0;

                            int optimaBatchIdentifier = wpg.zdarzenieOpakowane.PaczkaIdOpt;
                            string batchBnkIdentifier = wpg.zdarzenieOpakowane.PaczkaIdBnk;
                            string batchName = wpg.zdarzenieOpakowane.PaczkaNazwa;

                            foreach (int zdarzenieKBId in wpg.BZdIDs)
                            {
                                string opisPrzelewu = wpg.OpisyPrzelewow[podzbiorIterator];

                                if (UpdatePaymentStatusAfterBankResponse(sendPaymentsResponse, zdarzenieKBId, wpg.zdarzenieOpakowane.ExpImpID,
                                    opisPrzelewu, optimaBatchIdentifier, batchBnkIdentifier))
                                {
                                    atLeastOnePaymentWasSent = true;
                                    if (!automaticBatch && !batchesToProcess.ContainsKey(optimaBatchIdentifier))
                                        batchesToProcess.Add(optimaBatchIdentifier, new Tuple<string, string>(batchBnkIdentifier, batchName));
                                }
                                else if (automaticBatch)
                                    BnkServicesCommonTools.RemovePaymentFromBatch(optimaBatchIdentifier, batchBnkIdentifier, zdarzenieKBId, opisPrzelewu, Context, _log, _logStatic);
                                podzbiorIterator++;
                            }
                        }
                        finally
                        {
                            _log?.CloseLevel();
                        }
                    }
                }

                // Batch statuses are updated once, after all payments, and only when no automatic
                // batch was used.
                if (!automaticBatch && batchesToProcess.Count > 0)
                    BnkServicesCommonTools.AktualizujStatusWyslanejPaczkiPrzelewow(batchesToProcess, Context, _log, _logStatic);
            }
            finally
            {
                _log?.CloseLevel();
            }
            return atLeastOnePaymentWasSent;
        }

        /// <summary>
        /// Finds the response entry whose PaymentAppID equals the export/import id, writes the bank
        /// result onto the event record and saves it. Returns true when a matching entry reports
        /// the payment sent; errors are logged and give false.
        /// </summary>
        private bool UpdatePaymentStatusAfterBankResponse(SendPaymentsResponse sendPaymentsResponse, int zdarzenieKBId, string expImpId, string opisPrzelewu,
            int paczkaIdOpt, string batchBnkIdentifier)
        {
            bool result = false;
            bool found = false;

            try
            {
                // Modifying records in the engine
                foreach (SendPaymentsOneMessageResponse sendPaymentsOneMessageResponse in sendPaymentsResponse.SendPaymentsOneMessageResponses)
                {
                    foreach (SendPaymentsResponsePaymentData paymentResponse in sendPaymentsOneMessageResponse.Payments)
                    {
                        // Every message is scanned; the break further down ends only the scan of
                        // the current message's payments, not the scan of the remaining messages.
                        if (paymentResponse.PaymentAppID == expImpId)
                        {
                            found = true;

                            bool requestSentOk = sendPaymentsOneMessageResponse.RequestSentOK;
                            bool paymentSentOk = requestSentOk && paymentResponse.PaymentSentOK;
                            if (!result && paymentSentOk)
                                result = true;
                            bool zdarzenieRejected = false;

                            IAdoSession localSession = Context.OptimaAccess.CreateSession();
                            ZdarzenieKB zdarzenieKB = (ZdarzenieKB)localSession.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + zdarzenieKBId.ToString());
                            // The message date is always stored; the export/import id is cleared
                            // for a partly sent batch and otherwise set to the matched id.
                            zdarzenieKB.CDCDataKomunikatu = sendPaymentsOneMessageResponse.OperationDate;
                            if (sendPaymentsOneMessageResponse.BatchPartiallySentError) // paczka wysłana częściowo
                                zdarzenieKB.ExpImpID = "";
                            else
                                zdarzenieKB.ExpImpID = expImpId;

                            if (requestSentOk)
                            {
                                zdarzenieKB.CDCIdentPrzelewuBank = paymentResponse.PaymentBnkID;

                                // The bank status code, and the first additional message if any,
                                // are mapped to an Optima state; only accepted, verification and
                                // not-accepted states are written to the event.
                                StanZdarzenia CDCStan = _bnkService.GetStanZdarzeniaOptima(paymentResponse.StatusCode, paymentResponse.AdditionalMessages.Count > 0 ? paymentResponse.AdditionalMessages[0] : string.Empty);
                                if (CDCStan == StanZdarzenia.akceptowany || CDCStan == StanZdarzenia.weryfikacja || CDCStan == StanZdarzenia.nieakceptowany)
                                {
                                    // The verification id is only set when the state actually
                                    // changes to accepted or verification.
                                    if (zdarzenieKB.Stan != (int)CDCStan)
                                    {
                                        zdarzenieKB.Stan = (int)CDCStan;
                                        if (CDCStan == StanZdarzenia.akceptowany || CDCStan == StanZdarzenia.weryfikacja)
                                            zdarzenieKB.WeryfRach_UstawIdOdpytania();
                                    }

                                    if (_SaveOperationsHistory)
                                    {
                                        zdarzenieKB.Stempel.RejestrOperacjiDodaj(128, "Eksport przelewu WebService");
                                        zdarzenieKB.Stempel.NieRejestrujOperacjiStandardowych = 1;
                                    }
                                }

                                // The send date and operator are only stored when the bank state
                                // is accepted or verification.
                                if (CDCStan == StanZdarzenia.akceptowany || CDCStan == StanZdarzenia.weryfikacja)
                                {
                                    zdarzenieKB.CDCDataWyslania = sendPaymentsOneMessageResponse.OperationDate;
                                    zdarzenieKB.CDCOpeID = Context.LoginData.OperatorId;
                                }
                                zdarzenieKB.CDCKodKomunikatu = paymentResponse.StatusCode;
                                // For a successful payment the message-level identifiers are
                                // stored and the description is rebuilt from the status code and
                                // each additional message.
                                if (paymentResponse.PaymentSentOK)
                                {
                                    // A sent payment whose status code the service no longer
                                    // reports as active counts as rejected.
                                    zdarzenieRejected = !_bnkService.PaymentIsActive(paymentResponse.StatusCode);
                                    zdarzenieKB.CDCIdent = sendPaymentsOneMessageResponse.SendMsgId;
                                    zdarzenieKB.CDCSendPaymentsTaskID = sendPaymentsOneMessageResponse.TaskId;
                                    if (paymentResponse.AdditionalMessages.Count == 0)
                                    {
                                        zdarzenieKB.CDCKomunikat = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForSendPayments(paymentResponse.StatusCode, "", _bnkService);
                                    }
                                    else
                                    {
                                        // Descriptions that differ from the first one are appended
                                        // with a comma. Example: additional messages giving D1,
                                        // D2, D1 produce "D1, D2"; because each one is compared
                                        // only with the first, D1, D2, D2 produce "D1, D2, D2".
                                        string baseCdcKomunikat = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForSendPayments(paymentResponse.StatusCode, paymentResponse.AdditionalMessages[0], _bnkService);
                                        zdarzenieKB.CDCKomunikat = baseCdcKomunikat;
                                        foreach (string additionalPaymentMessage in paymentResponse.AdditionalMessages)
                                        {
                                            string CDCKomunikat_ = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForSendPayments(paymentResponse.StatusCode, additionalPaymentMessage, _bnkService);
                                            if (CDCKomunikat_ != baseCdcKomunikat)
                                                zdarzenieKB.CDCKomunikat += ", " + CDCKomunikat_;
                                        }
                                    }
                                    if (zdarzenieRejected)
                                    {
                                        // For Santander a rejected payment returns to the
                                        // not-accepted state and loses its send identifier.
                                        if (_isServiceBPH)
                                        {
                                            // wracanie do statusu "nie zaakceptowany" dla przelewu odrzuconego przez bank
                                            CDCStan = StanZdarzenia.nieakceptowany;
                                            if (zdarzenieKB.Stan != (int)CDCStan)
                                            {
                                                zdarzenieKB.Stan = (int)CDCStan;
                                            }
                                            zdarzenieKB.CDCIdent = "";
                                        }
                                        LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewOdrzuconyPrzezBank, opisPrzelewu, zdarzenieKB.CDCKomunikat));
                                        // A rejected payment is logged and removed from its batch
                                        // for every service, not only Santander.
                                        BnkServicesCommonTools.RemovePaymentFromBatch(paczkaIdOpt, batchBnkIdentifier, zdarzenieKBId, opisPrzelewu, Context, _log, _logStatic);
                                    }
                                }
                                else
                                {
                                    // A payment the bank did not accept stores the combined error
                                    // descriptions as its message.
                                    zdarzenieKB.CDCKomunikat = _bnkServicesCommonTools.GetTotalErrorMessage(paymentResponse.ErrorsMessageDescriptions);
                                }
                                zdarzenieKB.CDCSendPaymentsXMLRequest = sendPaymentsOneMessageResponse.BnkXmlRequest;
                            }
                            else
                            {
                                // When the whole message failed, the status code is cleared and
                                // the message-level error is stored instead.
                                zdarzenieKB.CDCKodKomunikatu = string.Empty;
                                zdarzenieKB.CDCKomunikat = sendPaymentsOneMessageResponse.ErrorMessageDescription;
                            }

                            try
                            {
                                // The history of the batch element is saved only after the event
                                // was saved and the payment was sent.
                                localSession.Save();
                                if (paymentSentOk)
                                    _log?.Append(EventType.Info, opisPrzelewu);
                                if (paymentSentOk)
                                    BnkServicesCommonTools.ZapiszHistoryczneDaneElementuPaczkiPrzelewow(zdarzenieKBId, Context, _log);
                            }
                            catch (Exception exception)
                            {
                                // A save failure is logged only for a sent payment, so the user
                                // learns it reached the bank but is not marked as sent in Optima.
                                if (paymentSentOk)
                                {
                                    //przelew wysłany, ale aktualizacja nie powiodła się
                                    LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewWyeksportowanyDoBankuAleNieOznaczonyWOptimie, opisPrzelewu, exception.Message), exception);
                                }
                            }

                            (localSession as IDisposable).DisposeIfNotNull();

                            break;
                        }
                    }
                }

                // An id missing from every message is logged with that id, and the method returns
                // false.
                if (!found)
                {
                    LogHelper.LogError(_logStatic, _log, string.Format(CashAndBankResources.cdcBnkSendWOdpowiedziNieZnalezionoPrzelewuOTakimID, expImpId));
                }
            }
            catch (Exception _ex)
            {
                LogHelper.LogError(_logStatic, _log, _ex.Message, _ex);
            }

            return result;
        }

        #endregion

        #endregion
    }
}
