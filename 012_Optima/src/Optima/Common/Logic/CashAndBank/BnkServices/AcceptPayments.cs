/*
 * Accepts payment batches at the bank for the logged operator: a batch is taken either as the
 * batch IDs selected by the recordset and filter, or as a single batch object. Each batch is first
 * checked by CanAcceptBatch, then Initialize loads the bank exchange format and register and
 * detects the Santander service. SendPayments prepares the batch's payments, and
 * AcceptBatchPayments runs the Santander acceptance wizard and records the acceptance together
 * with its signature. The fields _log, bnkFormat, rachunek, isSantander and operatorLogin are
 * shared state across these steps, and Initialize must run before AcceptBatchPayments because it
 * sets isSantander. Dispose runs after every batch.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using ADODB;
    using BnkService;
    using OP_KASBOLib;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using Optima.Common;
    using Optima.Common.Enums;
    using Optima.Common.Logic.Log;
    using Optima.Common.Logic.Resources;
    using System.Data;

    /// <summary>
    /// Akceptacja wszystkich płatności na paczkach płatności w buforze
    /// </summary>
    public partial class AcceptPayments : BnkServicesBase
    {
        #region Constructors
        /// <summary>
        /// operatorLogin starts empty so that the first Santander initialization looks up the
        /// operator's bank login.
        /// </summary>
        public AcceptPayments(OptimaContext _context) : base(_context) { operatorLogin = ""; }
        #endregion Constructors


        #region Properties

        /// <summary>
        /// Identyfikator formatu wymiany banku, w którym akceptowane są płatności
        /// </summary>
        public int AcceptationExchangeFormatId;
        /// <summary>
        /// Stays null when AcceptationRegisterId is 0 at Initialize, and then no bank service or
        /// dedicated tools are chosen.
        /// </summary>
        private IBnkFormatWym bnkFormat = null;
        /// <summary>
        /// Set by Initialize; AcceptBatchPayments does its work only when this is true, so batches
        /// for other bank services are checked and prepared but get no acceptance recorded.
        /// </summary>
        private bool isSantander = false;

        /// <summary>
        /// Identyfikator rachunku, na którym akceptowane są płatności
        /// </summary>
        public int AcceptationRegisterId;
        /// <summary>
        /// Loaded together with bnkFormat and passed to the Santander wizard; its bank's login
        /// methods supply operatorLogin.
        /// </summary>
        private IRachunek rachunek;

        /// <summary>
        /// SqlFilter and SelectedPaymentsRecordset are only read by AcceptPaymentsBatches, to pick
        /// the batch IDs to accept.
        /// </summary>
        public string SqlFilter;
        public string SqlOrder;
        public ADODB.Recordset SelectedPaymentsRecordset;

        public global::BnkService.BnkServiceID BnkServiceID;
        /// <summary>
        /// Filled from the bank's login methods by Initialize and later replaced by the login
        /// returned from the Santander wizard, and it persists across batches of this instance.
        /// </summary>
        private string operatorLogin;

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(AcceptPayments));
        /// <summary>
        /// Created on first use by ShowSantanderAcceptanceWizard and reused for later batches.
        /// </summary>
        private AcceptPaymentsSantander santanderAcceptance;


        #endregion Properties


        #region Protected methods

        /// <summary>
        /// Runs again for each batch; exceptions are logged with the initialization message and
        /// rethrown unchanged.
        /// </summary>
        protected override void Initialize()
        {
            try
            {
                base.Initialize();
                // The format and register objects are loaded only when a register ID is set, and
                // the format is looked up by AcceptationExchangeFormatId as it stands.
                if (AcceptationRegisterId != 0)
                {
                    bnkFormat = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", string.Format("BFN_BFNID = {0}", AcceptationExchangeFormatId));
                    rachunek = (IRachunek)_session.CreateObject("CDN.Rachunki", string.Format("BRa_BRaID = {0}", AcceptationRegisterId));
                }
                if (bnkFormat != null)
                {
                    _bnkService = _bnkServicesCommonTools.GetBnkService(bnkFormat);
                    BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(bnkFormat);
                    _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(bnkFormat);
                    // Santander is recognised by the dedicated tools' service ID, and this flag
                    // alone decides the acceptance path later.
                    isSantander = _bnkServicesDedicatedTools.BnkServiceID == global::BnkService.BnkServiceID.bsSantana;
                    // The login lookup is skipped once a login is known, so it happens at most
                    // once per instance unless the wizard's result is empty.
                    if (isSantander && string.IsNullOrEmpty(operatorLogin))
                    {
                        operatorLogin = "";
                        // The first login method whose operator matches the logged operator wins;
                        // if none matches, operatorLogin stays empty.
                        foreach (IBankSposobLogowania sposobLogowania in rachunek.Bank.SposobyLogowania)
                        {
                            if (((CDNHeal.IOperator)sposobLogowania.Operator).ID == Context.LoginData.OperatorId)
                            {
                                operatorLogin = sposobLogowania.Login;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(logger, _log, string.Format(CashAndBankResources.cdcBnkSendBladInicjalizacji, ex.Message));
                // Rethrowing keeps the original exception and stack for the caller after the error
                // has been logged.
                throw;
            }
        }

        #endregion Protected methods


        #region Public methods

        /// <summary>
        /// Akceptuje wszystkie paczki płatności w buforze
        /// </summary>
        /// <param name="acceptPaymentsBatchHandler">Obsługa akceptacji paczki</param>
        /// <param name="log">Obiekt do logowania</param>
        public void AcceptPaymentsBatches(AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler, ILog log = null)
        {
            // The log is replaced on each call, and later methods of this instance write to
            // whatever was passed last.
            _log = log;
            List<int> paczkiDoAkceptowania = BnkServicesCommonTools.GetBatchIdentifiers(SelectedPaymentsRecordset, SqlFilter, Context, false);
            // A null or empty selection only logs a warning and accepts nothing.
            if (paczkiDoAkceptowania == null || paczkiDoAkceptowania.Count == 0)
            {
                if (_log != null)
                    _log.Append(EventType.Warning, CashAndBankResources.brakPaczkiDoAkceptacji);
                return;
            }

            foreach (int pId in paczkiDoAkceptowania)
            {
                // One query reads the batch header's bank identifier and status, plus the number
                // of its elements from a subquery, and the first row is used.
                DataRow paczkaRow = Context.Data.SqlUtils.GetSqlDataTable(
                    string.Format(
                        "SELECT PcPN_BnkIdentyfikator, PcPN_Status, count = (SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {0}) FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = {1}"
                        , pId, pId), false).Rows[0];

                string paczkaBnkIdentyfikator = Convert.ToString(paczkaRow["PcPN_BnkIdentyfikator"]);
                int paczkaStatus = Convert.ToInt32(paczkaRow["PcPN_Status"]);
                int liczbaElementow = Convert.ToInt32(paczkaRow["count"]);
                // Each batch gets its own log level, closed in finally so later batches are not
                // nested inside it even if acceptance throws.
                if (_log != null) _log.OpenLevel(string.Format(CashAndBankResources.paczkaONazwie, paczkaBnkIdentyfikator));
                try
                {
                    // Passing no batch object makes CanAcceptBatch check an earlier acceptance by
                    // the operator with an SQL query instead of the object's Akceptacje.
                    AcceptPaymentsBatch(null, pId, paczkaStatus, liczbaElementow, acceptPaymentsBatchHandler, log);
                }
                finally
                {
                    if (_log != null)
                        _log.CloseLevel();
                }
            }
        }


        /// <summary>
        /// Akceptuje przekazaną paczkę płatności
        /// </summary>
        /// <param name="paymentsBatch">Paczka płatności</param>
        /// <param name="acceptPaymentsBatchHandler">Obsługa akceptacji paczki</param>
        /// <param name="log">Obiekt do logowania</param>
        public void AcceptPaymentsBatch(IPaczkaPrzelewow paymentsBatch, AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler, ILog log)
        {
            // The register and format are taken from the batch's register only when the caller
            // left them at 0; once set, they are kept for later calls on the same instance.
            if (AcceptationRegisterId == 0)
            {
                AcceptationRegisterId = ((IRachunek)paymentsBatch.Rachunek).ID;
            }
            if (AcceptationExchangeFormatId == 0)
            {
                AcceptationExchangeFormatId = ((IRachunek)paymentsBatch.Rachunek).Bank.Format;
            }

            AcceptPaymentsBatch(paymentsBatch, paymentsBatch.ID, paymentsBatch.Status, paymentsBatch.Elementy.Count, acceptPaymentsBatchHandler, log);
        }

        /// <summary>
        /// Akceptuje paczkę płatności na podstawie identyfikatora nagłówka paczki w buforze
        /// </summary>
        /// <param name="_paczkaPrzelewow">Paczka płatności lub null</param>
        /// <param name="_paczkaID">Identyfikator nagłówka paczki</param>
        /// <param name="_status">Status nagłówka paczki</param>
        /// <param name="_liczbaElementow">Informacja ile jest elementów w paczce</param>
        /// <param name="acceptPaymentsBatchHandler">Obsługa akceptacji paczki</param>
        /// <param name="log">Obiekt do logowania</param>
        public void AcceptPaymentsBatch(IPaczkaPrzelewow _paczkaPrzelewow, int _paczkaID, int _status, int _liczbaElementow, AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler, ILog log = null)
        {
            _log = log;
            // Checks run before Initialize, so a rejected batch loads no format or register
            // objects and does not reach Dispose.
            if (!CanAcceptBatch(_paczkaPrzelewow, _paczkaID, _status, _liczbaElementow))
                return;
            try
            {
                Initialize();
                SendPayments sendPayments = new SendPayments(Context);
                sendPayments.ExchangeFormatId = this.AcceptationExchangeFormatId;
                sendPayments.RegisterId = this.AcceptationRegisterId;
                sendPayments.SelectedPaymentsRecordset = null;
                // Limits preparation to this batch's payments; grouping is off so each payment
                // stays a separate entry.
                sendPayments.SqlFilter = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczki(_paczkaID);
                sendPayments.GroupPayments = false;
                Dictionary<int, Tuple<string, string>> kvBrakUprawnienDoKontrahenta;
                List<ExtendedPaymentToSend> paymentsToSend = sendPayments.PreparePaymentsForSendingOrAcceptance(false, true, out kvBrakUprawnienDoKontrahenta, _log);
                // A null list makes this comparison false and falls into the else branch, where
                // AcceptBatchPayments returns early for a null list.
                if (paymentsToSend?.Count == 0)
                {
                    if (_log != null)
                        _log.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewowDoAkceptacji);

                    return;
                }
                else
                {
                    // A single payment whose counterparty the operator may not access aborts the
                    // whole batch; only the first entry's number is reported in the error.
                    if (kvBrakUprawnienDoKontrahenta.Count > 0)
                    {
                        KeyValuePair<int, Tuple<string, string>> paczkaBrakKontrahenta = kvBrakUprawnienDoKontrahenta.First();
                        string paczkaNumer = paczkaBrakKontrahenta.Value.Item1;
                        Log.LogHelper.LogError(logger, _log, string.Format(CashAndBankResources.paczkaZawieraPrzelewyNieKwalifikujaceSieDoWyslaniaDoBanku, paczkaNumer));
                        return;
                    }
                    AcceptBatchPayments(_paczkaPrzelewow, _paczkaID, paymentsToSend, acceptPaymentsBatchHandler);
                }
            }
            finally
            {
                // Dispose runs whether acceptance finished, returned early or threw.
                Dispose();
            }
        }

        /// <summary>
        /// Records the logged operator's acceptance of the batch (cdn.PaczkiPrzelewowAkceptacje) and keeps the acceptance's
        /// signature as the batch's signatures (PcPN_Podpisy), which the senders compare; the given payments carry it too.
        /// </summary>
        public void AddBatchAcceptance(IPaczkaPrzelewow _paczkaPrzelewow, string _podpisy, PaymentsAuthorizationType _authorizationType,
            string _keyInfo, List<ExtendedPaymentToSend> _payments)
        {
            AddBatchAcceptance(_paczkaPrzelewow.ID, _podpisy, _authorizationType, _keyInfo, _payments);
        }

        public void AddBatchAcceptance(int _paczkaID, string _podpisy, PaymentsAuthorizationType _authorizationType,
            string _keyInfo, List<ExtendedPaymentToSend> _payments)
        {
            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@PaczkaID", SqlDbType.Int);
            parameters[0].Value = _paczkaID;
            parameters[1] = new SqlParameter("@OpeID", SqlDbType.Int);
            parameters[1].Value = Context.LoginData.OperatorId;
            parameters[2] = new SqlParameter("@Podpisy", SqlDbType.NVarChar);
            parameters[2].Value = _podpisy;
            Context.Data.SqlUtils.ExecuteSqlQuery("INSERT INTO cdn.PaczkiPrzelewowAkceptacje (PcPA_PcPNID, PcPA_OpeID) VALUES (@PaczkaID, @OpeID); " +
                "UPDATE cdn.PaczkiPrzelewowNag SET PcPN_Podpisy = @Podpisy WHERE PcPN_PcPNID = @PaczkaID", false, parameters);
            // Without payments, only the database is updated.
            if (_payments == null)
                return;
            foreach (ExtendedPaymentToSend payment in _payments)
            {
                // For a payment group the signature is stored on the wrapped event, otherwise on
                // the wrapped payment; wrappers of any other type are left unchanged.
                if (payment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                    (payment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane.PaczkaPodpisy = _podpisy;
                else if (payment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                    (payment.PaymentOrPaymentGroupWrapper as WrappedPayment).PaczkaPodpisy = _podpisy;
            }
        }

        #endregion Public methods


        #region Private methods

        /// <summary>
        /// Rejects a batch with status 0 or 2, with no elements, or already accepted by the logged
        /// operator, logging a warning for each case; any other status passes. For example, status
        /// 1 with 3 elements and no acceptance by this operator returns true.
        /// </summary>
        private bool CanAcceptBatch(IPaczkaPrzelewow _paczkaPrzelewow, int _paczkaID, int _paczkaStatus, int _liczbaElementow)
        {
            if (_paczkaStatus == 0)
            {
                if (_log != null)
                    _log.Append(EventType.Warning, CashAndBankResources.NieMoznaAkceptowacPaczki_PaczkaWBuforze);
                return false;
            }
            if (_paczkaStatus == 2)
            {
                if (_log != null)
                    _log.Append(EventType.Warning, CashAndBankResources.NieMoznaAkceptowacPaczki_PaczkaWyslana);
                return false;
            }
            if (_liczbaElementow == 0)
            {
                if (_log != null)
                    _log.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewow);
                return false;
            }
            // A loaded batch object is checked through its acceptances collection, while a bare ID
            // is checked in the database.
            if (_paczkaPrzelewow != null)
            {
                bool byloAcceptowane = false;
                foreach (IPaczkaPrzelewowAkceptacja iAkc in _paczkaPrzelewow.Akceptacje)
                {
                    if (((CDNHeal.IOperator)iAkc.Operator).ID == Context.LoginData.OperatorId)
                    {
                        byloAcceptowane = true;
                        break;
                    }
                }
                if (byloAcceptowane == true)
                {
                    if (_log != null)
                        _log.Append(EventType.Warning, CashAndBankResources.NieMoznaAkceptowacPaczki_PaczkaZaakceptowana);
                    return false;
                }
            }
            else
            {
                // The query yields 1 when this operator already has an acceptance row for the
                // batch, otherwise 0.
                int existAcceptOpe = Context.Data.SqlUtils.GetSqlInt(string.Format("IF EXISTS (SELECT * FROM cdn.PaczkiPrzelewowAkceptacje WHERE PcPA_PcPNID = {0} AND PcPA_OpeID = {1}) SELECT 1 ELSE SELECT 0", _paczkaID, Context.LoginData.OperatorId));
                if (existAcceptOpe == 1)
                {
                    if (_log != null)
                        _log.Append(EventType.Warning, CashAndBankResources.NieMoznaAkceptowacPaczki_PaczkaZaakceptowana);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the Santander path does anything here; for other services the prepared payments are
        /// left as they are.
        /// </summary>
        private void AcceptBatchPayments(IPaczkaPrzelewow _paczkaPrzelewow, int _paczkaID, List<ExtendedPaymentToSend> _paramListaPrzelewow, AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler)
        {
            if (_paramListaPrzelewow == null || _paramListaPrzelewow.Count == 0)
                return;
            List<ExtendedPaymentToSend> paymentsToSend = _paramListaPrzelewow;
            if (isSantander)
            {
                // External IDs are generated before the request data is collected, so the wizard
                // receives payments that already carry them.
                SantanderTools.GeneratePaymentsExpImpIDForSantander(paymentsToSend);
                List<SendPaymentsRequestPaymentData> paymentsRequestData = new List<SendPaymentsRequestPaymentData>();
                string ifCDNChceAkceptowacI_index, decisionFingerprint, context_KeyInfoStr;
                PaymentsAuthorizationType paymentsAuthorizationType;
                foreach (var extPayment in paymentsToSend)
                    paymentsRequestData.Add(extPayment.PaymentRequestData);
                // The batch's current signature is read from the first payment's wrapper and later
                // compared with the wizard's result.
                string paczkaHashPodpisy = (paymentsToSend[0].PaymentOrPaymentGroupWrapper as WrappedPayment).PaczkaPodpisy;
                // An acceptance is recorded only when the wizard returns true with a non-empty
                // fingerprint that differs from the current signature; an unchanged fingerprint
                // records nothing.
                if (ShowSantanderAcceptanceWizard(false, paymentsRequestData, paczkaHashPodpisy, acceptPaymentsBatchHandler
                    , out ifCDNChceAkceptowacI_index, out decisionFingerprint, out paymentsAuthorizationType, out context_KeyInfoStr)
                    && !string.IsNullOrEmpty(decisionFingerprint) && decisionFingerprint != paczkaHashPodpisy)
                {
                    if (_paczkaPrzelewow != null)
                        AddBatchAcceptance(_paczkaPrzelewow, decisionFingerprint, paymentsAuthorizationType, context_KeyInfoStr, paymentsToSend);
                    else
                        AddBatchAcceptance(_paczkaID, decisionFingerprint, paymentsAuthorizationType, context_KeyInfoStr, paymentsToSend);
                    // The login returned by the wizard replaces the stored one for later batches
                    // of this instance.
                    operatorLogin = ifCDNChceAkceptowacI_index;
                }
            }
        }

        /// <summary>
        /// For each batch element, finds the prepared payment with the same BZdID, from the group's
        /// event or the single payment, and copies its ExpImpID onto a cash-bank event loaded
        /// through the batch's session. Elements without a matching payment are skipped.
        /// </summary>
        private void SetBatchElementsExpImpID(IPaczkaPrzelewow _paczkaPrzelewow, List<ExtendedPaymentToSend> _paramListaPrzelewow)
        {
            foreach (PaczkaPrzelewowElement elementPaczki in _paczkaPrzelewow.Elementy)
            {
                ExtendedPaymentToSend findPayment = _paramListaPrzelewow.Find(x =>
                    x.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup
                        ? (x.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane.BZdID == elementPaczki.BZdID
                        : (x.PaymentOrPaymentGroupWrapper as WrappedPayment).BZdID == elementPaczki.BZdID);
                if (findPayment != null)
                {
                    IZdarzenieKB bzd = _paczkaPrzelewow.Session.CreateObject("CDN.ZdarzeniaKB", string.Format("BZd_BZdID = {0}", elementPaczki.BZdID)) as ZdarzenieKB;
                    bzd.ExpImpID = findPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup ? (findPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).zdarzenieOpakowane.ExpImpID : (findPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).ExpImpID;
                }
            }
        }

        /// <summary>
        /// Passes the bnkFormat and rachunek loaded by Initialize to the shared
        /// AcceptPaymentsSantander instance, which returns the decision through the out parameters.
        /// </summary>
        private bool ShowSantanderAcceptanceWizard(bool _tryb, List<SendPaymentsRequestPaymentData> paymentsRequestData, string paczkaHashPodpisy, AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler
            , out string ifCDNChceAkceptowacI_index, out string decisionFingerprint, out PaymentsAuthorizationType paymentsAuthorizationType, out string context_KeyInfoStr)
        {
            if (santanderAcceptance == null)
                santanderAcceptance = new AcceptPaymentsSantander(Context);
            return santanderAcceptance.ShowSantanderAcceptanceWizard(_tryb, paymentsRequestData, paczkaHashPodpisy, bnkFormat, rachunek
                , acceptPaymentsBatchHandler, out ifCDNChceAkceptowacI_index, out decisionFingerprint, out paymentsAuthorizationType, out context_KeyInfoStr);
        }

        #endregion Private methods
    }
}
