/*
 * Asks the bank's web service for the current status of already-sent transfers and writes the
 * answers back onto the payment records and their transfer batches. UpdatePaymentsStates is the
 * main entry point. It initializes a session and the bank service from ExchangeFormatId and
 * RegisterId, builds one request entry per selected payment in PreparePayments, and sends them in
 * a single call in GetPaymentsStatuses. It then applies each matching answer in UpdatePayment and
 * UpdatePaymentState. The two batch entry points first check that a batch was sent and is not
 * empty. They then replace SelectedPaymentsRecordset and SqlFilter with a filter for that batch's
 * payments before calling UpdatePaymentsStates. The _log window, session and service fields are
 * shared state, so the caller must set the public fields before each call.
 */
using ADODB;
using BnkService;
using CDNBase;
using Newtonsoft.Json;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.CashAndBank.BnkServices.Enums;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Obsługa metody <see cref="IBnkService.GetPaymentsStatusReport(GetPaymentsStatusReportRequest, bool)"/>.
    /// Pobiera, od banku, informację dotyczącą wielu przelewów lub paczek.
    /// Udostępnia metodę <see cref="UpdatePaymentsStates"/>.
    /// Metoda <see cref="UpdatePaymentsStates"/>
    /// wymaga ustawienia pola <see cref="SelectedPaymentsRecordset"/>, <see cref="SqlFilter"/>, <see cref="RegisterId"/> i <see cref="ExchangeFormatId"/>.
    /// Identyfikatory paczek są pobierane na podstawie pola <see cref="SelectedPaymentsRecordset"/> lub <see cref="SqlFilter"/>.
    /// </summary>
    public class GetPaymentsStatusReport : BnkServicesBase
    {
        #region Pola

        /// <summary>
        /// Identyfikator formatu wymiany.
        /// </summary>
        public int ExchangeFormatId;

        /// <summary>
        /// Format wymiany.
        /// </summary>
        private IBnkFormatWym _exchangeFormat;

        /// <summary>
        /// Identyfikator rachunku bankowego.
        /// </summary>
        public int RegisterId;

        /// <summary>
        /// Filtr przelewów do sprawdzenia aktualności.
        /// </summary>
        public string SqlFilter;

        /// <summary>
        /// Pomocnicza flaga określająca, czy usługa bankowa wymaga dodatkowej obsługi paczek przelewów.
        /// </summary>
        private bool _cityBankT2TPaymStatusRequest;

        /// <summary>
        /// Zestaw danych zawierający przelewy dla których mają być pobrane informacje.
        /// </summary>
        public Recordset SelectedPaymentsRecordset;

        /// <summary>
        /// Rachunek, bankowy, dla którego pobierane są informacje.
        /// </summary>
        public IRachunek Register;

        /// <summary>
        /// Identyfikator usługi bankowej.
        /// </summary>
        private BnkServiceID _bnkServiceId;

        /// <summary>
        /// Static log4net logger; LogHelper.LogError writes each error both here and to the _log
        /// window.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(GetPaymentsStatusReport));

        #endregion

        #region Konstruktory
        /// <summary>
        /// Tworzy nową instancję obiektu <see cref="GetPaymentsStatusReport"/>.
        /// </summary>
        /// <param name="_context">Obiekt zawierający informacje o firmie, bazie oraz użytkowniku w kontekście którego uruchomiono operację.</param>
        public GetPaymentsStatusReport(OptimaContext _context) : base(_context) { }

        #endregion

        #region Operacje

        /// <summary>
        /// Metoda inicjalizacji wykonywanych operacji.
        /// </summary>
        protected override void Initialize()
        {
            // Any failure here is logged and rethrown; UpdatePaymentsStates still runs Dispose in
            // its finally block before the exception reaches the caller.
            try
            {
                base.Initialize();
                // A fresh session is created on every Initialize, so each UpdatePaymentsStates
                // call works on its own session and loaded objects.
                _session = Context.OptimaAccess.CreateSession();

                // The exchange format and register are loaded by id, so ExchangeFormatId and
                // RegisterId must be set before UpdatePaymentsStates runs.
                _exchangeFormat = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ExchangeFormatId.ToString());
                Register = (IRachunek)_session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + RegisterId.ToString());

                // The service, its id and the dedicated tools are all resolved from the same
                // exchange format, so they describe one bank service.
                _bnkService = _bnkServicesCommonTools.GetBnkService(_exchangeFormat);
                _bnkServiceId = _bnkServicesCommonTools.GetBnkServiceID(_exchangeFormat);
                _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(_exchangeFormat);

                // The flag is read later in AddPreparedPayment, where batch data is reloaded from
                // the database. UpdatePaymentState also reads it, to reset finished payments back
                // to the to-be-executed state.
                _cityBankT2TPaymStatusRequest = _bnkServicesDedicatedTools.BnkServiceID == BnkService.BnkServiceID.CityBankInteligo3;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladInicjalizacji, ex.Message), ex);
                throw;
            }
        }

        /// <summary>
        /// Metoda aktualizuje informację o paczkach znajdujących się w wybranym, przez użytkownika, przelewom.
        /// Metoda wymaga ustawienia pól <see cref="SelectedPaymentsRecordset"/>, <see cref="SqlFilter"/>, <see cref="RegisterId"/> i <see cref="ExchangeFormatId"/>.
        /// </summary>
        /// <param name="log">Okno logu, w którym zapisywane są komunikaty o zdarzeniach.</param>
        /// <param name="handlers">Grupa handlerów używanych do pobrania parametrów połączenia z bankiem.</param>
        public void UpdatePaymentsBatchesStatuses(ILog log, BnkServicesHandlersGroup handlers)
        {
            // The log is stored first so that the helper and warning calls below can write to the
            // same window.
            _log = log;

            List<int> batchIdentifiers = BnkServicesCommonTools.GetBatchIdentifiers(SelectedPaymentsRecordset, SqlFilter, Context, false);

            // A null or empty list only produces a warning; nothing is sent to the bank.
            if (batchIdentifiers == null || batchIdentifiers.Count == 0)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.brakPaczkiDoAktualizacjiStatusu);
                return;
            }

            foreach (int paymentsBatchId in batchIdentifiers)
            {
                // Reads the batch's bank identifier and status, plus a subquery count of its
                // elements. A batch with three element rows yields count = 3. Rows[0] expects the
                // header row to exist.
                DataRow sqlDataRow = Context.Data.SqlUtils.GetSqlDataTable($"SELECT PcPN_BnkIdentyfikator, PcPN_Status, count = (SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {paymentsBatchId}) FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = {paymentsBatchId}", false).Rows[0];
                string batchIdentifier = Convert.ToString(sqlDataRow["PcPN_BnkIdentyfikator"]);
                int status = Convert.ToInt32(sqlDataRow["PcPN_Status"]);
                int paymentsCount = Convert.ToInt32(sqlDataRow["count"]);
                // Each batch gets its own log level. The finally block closes it even when the
                // update throws, so the log nesting stays balanced while the exception propagates.
                _log?.OpenLevel(string.Format(CashAndBankResources.paczkaONazwie, batchIdentifier));

                try
                {
                    UpdateBatchPaymentsStates(paymentsBatchId, status, paymentsCount, log, handlers);
                }
                finally
                {
                    _log?.CloseLevel();
                }
            }
        }

        /// <summary>
        /// Metoda aktualizuje informację o paczkach znajdujących się w wybranym, przez użytkownika, przelewom.
        /// Wykorzystywana do obsługi kreatora wysyłania przelewu.
        /// </summary>
        /// <param name="paymentsBatch">Paczka przelewów dla której ma być pobrana informacja o przelewach.</param>
        /// <param name="log">Okno logu, w którym zapisywane są komunikaty o zdarzeniach.</param>
        /// <param name="handlers">Grupa handlerów używanych do pobrania parametrów połączenia z bankiem.</param>
        public void UpdatePaymentsBatchStatuses(PaczkaPrzelewow paymentsBatch, ILog log, BnkServicesHandlersGroup handlers)
        {
            // Wizard path: takes the id, status and element count from an already loaded batch
            // object instead of querying the database.
            UpdateBatchPaymentsStates(paymentsBatch.ID, paymentsBatch.Status, paymentsBatch.Elementy.Count, log, handlers);
        }

        /// <summary>
        /// Metoda aktualizuje informację o paczce znajdującej się w wybranym, przez użytkownika, przelewów.
        /// </summary>
        /// <param name="paymentsBatchId">Identyfikator paczki przelewów dla której ma być pobrana informacja o przelewach.</param>
        /// <param name="paymentsBatchStatus">Status paczki przelewów dla której ma być pobrana informacja o przelewach.</param>
        /// <param name="paymentsCount">Liczba przelewów w paczce przelewów dla której ma być pobrana informacja o przelewach.</param>
        /// <param name="log">Okno logu, w którym zapisywane są komunikaty o zdarzeniach.</param>
        /// <param name="handlers">Grupa handlerów używanych do pobrania parametrów połączenia z bankiem.</param>
        private void UpdateBatchPaymentsStates(int paymentsBatchId, int paymentsBatchStatus, int paymentsCount, ILog log, BnkServicesHandlersGroup handlers)
        {
            _log = log;

            // Batches that are not sent or have no transfers are skipped after a warning. No
            // session is created for them.
            if (!CanGetBatchStatus(paymentsBatchStatus, paymentsCount))
            {
                return;
            }

            // Clearing the recordset makes the selection come from SqlFilter alone. The filter
            // built from the batch id overwrites any value the caller set, so later calls see the
            // last batch's filter.
            SelectedPaymentsRecordset = null;
            SqlFilter = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczki(paymentsBatchId);
            UpdatePaymentsStates(log, handlers);
        }

        private bool CanGetBatchStatus(int paymentsBatchStatus, int paymentsCount)
        {
            // The status check comes first. A batch that is not sent and also has no transfers
            // logs only the not-sent warning.
            if (paymentsBatchStatus != (int)Optima.Common.Enums.StatusPaczkiPrzelewow.Wyslana)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.NieMoznaPobracStatusuPaczkiPrzelewow_PaczkaNieWyslana);
                return false;
            }

            if (paymentsCount == 0)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewow);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda aktualizuje informację o paczkach znajdujących się w wybranym, przez użytkownika, przelewom.
        /// Metoda wymaga ustawienia pól <see cref="SelectedPaymentsRecordset"/>, <see cref="SqlFilter"/>, <see cref="RegisterId"/> i <see cref="ExchangeFormatId"/>.
        /// </summary>
        /// <param name="log">Okno logu, w którym zapisywane są komunikaty o zdarzeniach.</param>
        /// <param name="handlers">Grupa handlerów używanych do pobrania parametrów połączenia z bankiem.</param>
        public void UpdatePaymentsStates(ILog log, BnkServicesHandlersGroup handlers)
        {
            try
            {
                _log = log;

                // Initialize is called again on every pass. When UpdatePaymentsBatchesStatuses
                // loops over several batches, each batch is handled with new session and service
                // objects.
                Initialize();

                List<ExtendedPaymentToGetStatus> paymentsToTransfer = PreparePayments();

                if (paymentsToTransfer == null || paymentsToTransfer.Count == 0)
                {
                    return;
                }

                // requestError comes back true only when at least one prepared payment was found
                // in the response with PaymentStatusGetOK set.
                GetPaymentsStatusReportResponse response = GetPaymentsStatuses(paymentsToTransfer, handlers, out bool requestError);

                // The update step runs only when the request was accepted and at least one payment
                // status was read. For example, if all three payments in a response report
                // failure, nothing is written to the records.
                if (response == null || !response.RequestSentOK || !requestError)
                {
                    return;
                }

                UpdatePayments(paymentsToTransfer, response);
            }
            finally
            {
                // Dispose runs on every path, including the early returns and exceptions, and
                // releases what Initialize created.
                Dispose();
            }
        }

        /// <summary>
        /// Przygotowuje listę przelewów, dla których mają być pobrane statusy.
        /// Lista używana jest przez metodę <see cref="GetPaymentsStatusReport.GetPaymentsStatuses"/>
        /// do uzupełnienia informacji na temat przelewów.
        /// </summary>
        /// <returns>
        /// Lista przygotowanych przelewów lub null, jeżeli nie udało się przygotować żadnego przelewu.
        /// </returns>
        private List<ExtendedPaymentToGetStatus> PreparePayments()
        {
            List<ExtendedPaymentToGetStatus> paymentsToTransfer = new List<ExtendedPaymentToGetStatus>();

            _log?.OpenLevel(CashAndBankResources.cdcBnkGetPaymStatRepPrzygotowaniePrzelewow);

            DataTable dt = null;

            try
            {
                // Payments are read either from the selected recordset or from SqlFilter. A null
                // or empty table ends preparation with an info message and a null result.
                dt = BnkServicesCommonTools.WczytajPrzelewyDoPobraniaStatusow(SelectedPaymentsRecordset, SqlFilter, Context, _log);

                if (dt == null || dt.Rows.Count == 0)
                {
                    _log?.Append(EventType.Info, CashAndBankResources.cdcBnkGetPaymStatRepBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                string infoPrzelewu = string.Empty;

                int liczbaPrzelewow = dt.Rows.Count;

                for (int i = 0; i < liczbaPrzelewow; i++)
                {
                    // Each row loads its payment in a separate session that the using block
                    // disposes. A failure on one row does not affect the sessions of the others.
                    using (IAdoSession sessionElement = Context.OptimaAccess.CreateSession())
                    {
                        try
                        {
                            DataRow dtRow = dt.Rows[i];

                            // The query behind the table must provide these payment and batch
                            // columns; Convert throws on a missing or non-numeric id, and the row
                            // catch below handles that.
                            int bzdId = Convert.ToInt32(dtRow["BZd_BZdID"]);
                            int paczkaIdOpt = Convert.ToInt32(dtRow["PcPN_PcPNID"]);
                            string paczkaIdBnk = Convert.ToString(dtRow["PcPN_BnkIdentyfikator"]);
                            string paczkaNazwa = Convert.ToString(dtRow["PcPN_Nazwa"]);
                            string paczkaPodpisy = Convert.ToString(dtRow["PcPN_Podpisy"]);

                            IZdarzenieKB netPayment = (IZdarzenieKB)sessionElement.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdId.ToString());

                            string nrOpisu = netPayment.NumerOpis;

                            // The description number in brackets becomes the text used to identify
                            // this payment in every later log line and in the request entry.
                            if (!string.IsNullOrEmpty(nrOpisu))
                            {
                                infoPrzelewu = "[" + nrOpisu + "]";
                            }
                            else
                            {
                                infoPrzelewu = "";
                            }

                            // A payment with no CDCIdent has never been sent to the bank, so it is
                            // skipped with a warning and not included in the request.
                            if (string.IsNullOrEmpty(netPayment.CDCIdent))
                            {
                                _log?.Append(EventType.Warning, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladKwalifikacjiNieWyslanyDoBanku, infoPrzelewu));
                                continue;
                            }
                            else
                            {
                                AddPreparedPayment(paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, netPayment, infoPrzelewu, paymentsToTransfer);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one row is logged and the loop moves on to the next
                            // payment.
                            LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladKwalifikacji, infoPrzelewu, ex.Message), ex);
                        }
                    }

                    // A stop requested in the log window ends the loop after the current row.
                    // Payments already prepared are still returned and sent.
                    if (_log != null && _log.StopRequested)
                    {
                        break;
                    }
                }

                // If every row was skipped or failed, the result is null, so UpdatePaymentsStates
                // returns without contacting the bank.
                if (paymentsToTransfer.Count == 0)
                {
                    _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkGetPaymStatRepBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                return paymentsToTransfer;
            }
            catch (Exception ex)
            {
                // An error outside the per-row handling, such as when reading the table, is logged
                // as an interruption and yields null.
                LogOperationInterruptionDueToError(ex);
                return null;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        private void AddPreparedPayment(int paczkaIdOpt, string paczkaIdBnk, string paczkaNazwa, string paczkaPodpisy, IZdarzenieKB przelew, string paymentInfo, List<ExtendedPaymentToGetStatus> preparedPayments)
        {
            WrappedPayment wrappedPayment = new WrappedPayment();

            // Builds the wrapped payment from the payment object and the batch columns of the
            // current row. The remaining arguments are fixed: false,
            // PaymentsTransferDateType.Other, the current time and false.
            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref wrappedPayment, paczkaIdOpt, paczkaIdBnk, paczkaNazwa, paczkaPodpisy, przelew, false, PaymentsTransferDateType.Other, DateTime.Now, false);
            wrappedPayment.opisPrzelewuBiezacego = paymentInfo;

            if (_cityBankT2TPaymStatusRequest)
            {
                // For the CityBankInteligo3 service, the batch id, bank identifier and name are
                // reread by joining the payment to its batch element and header. The first row
                // found overrides the values passed in; if there is no row, the passed values
                // remain.
                string sqlCommand = $"SELECT PcPN_PcPNID, PcPN_BnkIdentyfikator, PcPN_Nazwa FROM cdn.BnkZdarzenia INNER JOIN cdn.PaczkiPrzelewowElem ON PcPE_BZdID = BZd_BZdID INNER JOIN cdn.PaczkiPrzelewowNag ON PcPN_PcPNID = PcPE_PcPNID WHERE BZd_BZdID = {przelew.ID}";
                DataTable dt = Context.Data.SqlUtils.GetSqlDataTable(sqlCommand, false);

                if (dt.Rows.Count > 0)
                {
                    wrappedPayment.PaczkaIdOpt = Convert.ToInt32(dt.Rows[0]["PcPN_PcPNID"]);
                    wrappedPayment.PaczkaIdBnk = Convert.ToString(dt.Rows[0]["PcPN_BnkIdentyfikator"]);
                    wrappedPayment.PaczkaNazwa = Convert.ToString(dt.Rows[0]["PcPN_Nazwa"]);
                }
            }

            // The prepared entry keeps the request data and the wrapped payment together.
            // UpdatePayments later reads the batch and payment ids for each response from this
            // pairing.
            ExtendedPaymentToGetStatus preparedPayment = new ExtendedPaymentToGetStatus(CreatePaymentRequestData(ref wrappedPayment, BnkServicesCommonTools.TruncStr(przelew.ElixirO1 + przelew.ElixirO2 + przelew.ElixirO3 + przelew.ElixirO4, 140)), wrappedPayment);
            preparedPayments.Add(preparedPayment);

            // A line is logged only after the payment was added, so the log shows which payments
            // went into the request.
            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepPrzygotowanoPrzelew, paymentInfo));
        }

        /// <summary>
        /// PaymentAppID is taken from ExpImpID. That value is the key used to find the payment in
        /// the response, both in GetPaymentsStatuses and in UpdatePayment.
        /// </summary>
        private GetPaymentsStatusReportRequestPaymentData CreatePaymentRequestData(ref WrappedPayment wrappedPayment, string elixirOpis)
        {
            return new GetPaymentsStatusReportRequestPaymentData()
            {
                PaymentAppID = wrappedPayment.ExpImpID,
                PaymentBnkID = wrappedPayment.LastPaymentBnkID,
                SendMsgID = wrappedPayment.MsgID,
                BatchIdentifier = wrappedPayment.PaczkaIdBnk,
                TaskId = wrappedPayment.SendPaymentsTaskID
            };
        }

        /// <summary>
        /// Sends a single request and logs the outcome for every prepared payment. It returns the
        /// response, or null when the bank rejects the whole request.
        /// </summary>
        private GetPaymentsStatusReportResponse GetPaymentsStatuses(List<ExtendedPaymentToGetStatus> preparedPayments, BnkServicesHandlersGroup handlery, out bool requestError)
        {
            _log?.OpenLevel(CashAndBankResources.cdcBnkGetPaymStatRepPobieranieStatusuPrzelewow);

            string cNieUdanaOperacjaSBl = CashAndBankResources.cdcBnkGetPaymStatRepBladN;
            string cNieUdanaOperacjaDlaPrzelewuSBl = CashAndBankResources.cdcBnkGetPaymStatRepBlad1;

            // The flag starts false and becomes true only when a matched payment reports a
            // successfully read status.
            requestError = false;
            GetPaymentsStatusReportResponse response = null;

            try
            {
                GetPaymentsStatusReportRequest request = CreateRequest(preparedPayments, handlery);

                // For Citi Handlowy, a valid token is fetched before sending. Any new token
                // returned in the response is stored again afterwards.
                if (_bnkServiceId == BnkService.BnkServiceID.CitiHandlowy)
                {
                    request.LoginData.Session.Token = CitiConnectTools.GetValidCitiToken(request.EndpointAddress, request.LoginData.ClientID, request.LoginData.Password);
                }

                // The hooks run around the send for the same service id. The after-hook receives
                // the session returned by the bank.
                BeforeSendAnyRequest(_bnkServiceId, request);

                response = SendRequest(request);

                AfterSendAnyRequest(_bnkServiceId, request, response.Session);

                if (_bnkServiceId == BnkService.BnkServiceID.CitiHandlowy && !string.IsNullOrEmpty(response.Session.Token))
                {
                    CitiConnectTools.AddOrUpdateCitiLogin(new CitiLoginData(request.EndpointAddress, request.LoginData, response.Session.Token));
                }

                // A failure of the whole request is logged and null is returned. requestError
                // stays false, so no payment is updated.
                if (!response.RequestSentOK)
                {
                    LogHelper.LogError(_logger, _log, string.Format(cNieUdanaOperacjaSBl, response.ErrorMessageDescription), null);
                    return null;
                }

                // Failed individual messages are only logged here. Their payments are still
                // searched for below, and UpdatePaymentState records the message error for each of
                // them.
                foreach (GetPaymentsStatusReportOneMessageResponse oneMessageResponse in response.GetPaymentsStatusOneMessageResponses)
                {
                    if (!oneMessageResponse.RequestSentOK)
                    {
                        LogHelper.LogError(_logger, _log, string.Format(cNieUdanaOperacjaSBl, oneMessageResponse.ErrorMessageDescription), null);
                    }
                }

                // For each prepared payment, the first response entry with the same PaymentAppID
                // decides the outcome. The inner break and the check on paymentFoundInResponse
                // stop the search across all messages.
                foreach (ExtendedPaymentToGetStatus preparedPayment in preparedPayments)
                {
                    bool paymentFoundInResponse = false;

                    foreach (GetPaymentsStatusReportOneMessageResponse oneMessageResponse in response.GetPaymentsStatusOneMessageResponses)
                    {
                        foreach (GetPaymentsStatusReportResponsePaymentData paymentData in oneMessageResponse.Payments)
                        {
                            if (paymentData.PaymentAppID == preparedPayment.PaymentRequestData.PaymentAppID)
                            {
                                paymentFoundInResponse = true;

                                if (paymentData.PaymentStatusGetOK)
                                {
                                    _log?.Append(EventType.Info, preparedPayment.WrappedPayment.opisPrzelewuBiezacego);
                                    // One successfully read payment is enough to allow
                                    // UpdatePayments to run for the whole list.
                                    requestError = true;
                                    break;
                                }
                                else
                                {
                                    LogHelper.LogError(_logger, _log, string.Format(cNieUdanaOperacjaDlaPrzelewuSBl, preparedPayment.WrappedPayment.opisPrzelewuBiezacego, _bnkServicesCommonTools.GetTotalErrorMessage(paymentData.ErrorsMessageDescriptions)), null);
                                    break;
                                }
                            }
                        }

                        if (paymentFoundInResponse)
                        {
                            break;
                        }
                    }

                    // A payment missing from every message is logged as an error; the other
                    // payments are not affected.
                    if (!paymentFoundInResponse)
                    {
                        LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepPaymentNotFoundInResponse, preparedPayment.WrappedPayment.opisPrzelewuBiezacego), null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here is logged, and the method still returns whatever response it
                // has. That is null if the failure happened before or during the send, and
                // requestError keeps its last value.
                LogHelper.LogError(_logger, _log, string.Format(cNieUdanaOperacjaSBl, ex.Message), ex);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return response;
        }

        /// <summary>
        /// Builds the request from the exchange format and register, plus the base class
        /// file-saving settings. Exchange files and log files share the same folder.
        /// </summary>
        private GetPaymentsStatusReportRequest CreateRequest(List<ExtendedPaymentToGetStatus> preparedPayments, BnkServicesHandlersGroup handlery)
        {
            GetPaymentsStatusReportRequest request = new GetPaymentsStatusReportRequest();
            request.BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_exchangeFormat);
            request.EndpointAddress = _bnkServicesCommonTools.GetBnkServiceEndpointAddres(_exchangeFormat);
            // Login data is built from the register, the endpoint, the service id, the caller's
            // handlers and the base SessionToken.
            request.LoginData = SetBnkLoginData(Register, request.EndpointAddress, request.BnkServiceID, handlery, SessionToken);
            request.SaveExchangeFiles = _saveExchangeFilesMode;
            request.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
            request.SaveLogFiles = _saveLogFilesMode;
            request.LogFilesFolder = _sxchangeAndLogFilesFolderPath;
            request.Payments = new List<GetPaymentsStatusReportRequestPaymentData>();

            // The Payments list keeps the order of preparedPayments; responses are matched by
            // PaymentAppID, not by position.
            foreach (var preparedPayment in preparedPayments)
            {
                request.Payments.Add(preparedPayment.PaymentRequestData);
            }

            return request;
        }

        private GetPaymentsStatusReportResponse SendRequest(GetPaymentsStatusReportRequest request)
        {
            // RunOnRDPClient from the base class is passed through to the service call.
            return _bnkService.GetPaymentsStatusReport(request, RunOnRDPClient);
        }

        /// <summary>
        /// Every prepared payment goes through UpdatePayment, including those whose status could
        /// not be read. UpdatePaymentState then records their error message.
        /// </summary>
        private void UpdatePayments(List<ExtendedPaymentToGetStatus> preparedPayments, GetPaymentsStatusReportResponse response)
        {
            _log?.OpenLevel(CashAndBankResources.cdcBnkGetPaymStatRepAktualizacjaWOptimie);

            try
            {
                foreach (ExtendedPaymentToGetStatus payment in preparedPayments)
                {
                    UpdatePayment(response, payment.WrappedPayment.PaczkaIdOpt, payment.WrappedPayment.PaczkaIdBnk, payment.WrappedPayment.BZdID, payment.WrappedPayment.ExpImpID, payment.WrappedPayment.opisPrzelewuBiezacego);
                }
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Applies the response to a single payment matched by expImpID. The break leaves only the
        /// inner loop, so a match in each of several messages triggers its own update.
        /// </summary>
        private void UpdatePayment(GetPaymentsStatusReportResponse response, int paczkaIDOpt, string paczkaIDBnk, int bzdID, string expImpID, string paymentInfo)
        {
            bool paymentFoundInResponse = false;
            string currentPaymentInfo = paymentInfo;

            try
            {
                foreach (GetPaymentsStatusReportOneMessageResponse oneMessageResponse in response.GetPaymentsStatusOneMessageResponses)
                {
                    foreach (GetPaymentsStatusReportResponsePaymentData paymentData in oneMessageResponse.Payments)
                    {
                        if (paymentData.PaymentAppID == expImpID)
                        {
                            paymentFoundInResponse = true;

                            // statusGetOK requires both the message and the payment entry to be
                            // OK. In UpdatePaymentState it controls only the success line and the
                            // save-error logging.
                            bool statusGetOK = oneMessageResponse.RequestSentOK && paymentData.PaymentStatusGetOK;
                            UpdatePaymentState(paczkaIDOpt, paczkaIDBnk, bzdID, currentPaymentInfo, oneMessageResponse, paymentData, statusGetOK);

                            break;
                        }
                    }
                }

                // A payment not found in any message gets an error that shows both its description
                // and the id that was searched for.
                if (!paymentFoundInResponse)
                {
                    _log?.Append(EventType.Error, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladWOdpowiedziNieZnalezionoPrzelewuOTakimID, currentPaymentInfo, expImpID));
                }
            }
            catch (Exception ex)
            {
                // An exception while applying one payment is logged, and UpdatePayments moves on
                // to the next payment.
                LogHelper.LogError(_logger, _log, ex.Message, ex);
            }
        }

        private void UpdatePaymentState(int paczkaIDOpt, string paczkaIDBnk, int bzdID, string currentPaymentInfo, GetPaymentsStatusReportOneMessageResponse oneMessageResponse, GetPaymentsStatusReportResponsePaymentData paymentData, bool statusGetOK)
        {
            bool message = oneMessageResponse.RequestSentOK;
            bool paymentOrBatchIsDeleted = false;

            // The payment is loaded in its own session, which is saved and then disposed at the
            // end of the method.
            IAdoSession sessionElement = Context.OptimaAccess.CreateSession();
            IZdarzenieKB payment = (IZdarzenieKB)sessionElement.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdID.ToString());

            // The bank's operation date is stored on every path, whether or not the message was
            // accepted.
            payment.CDCDataKomunikatu = oneMessageResponse.OperationDate;

            if (message)
            {
                #region komunikat o usunięciu paczki

                // When the bank reports the batch as deleted, this payment is returned to the
                // to-be-executed state and its bank identifier is cleared. The helper then handles
                // the other transfers of the batch, using this payment's new message.
                if (oneMessageResponse.IsBatchDeleted)
                {
                    if ((int)payment.Stan != (int)StanZdarzenia.DoRealizacji)
                    {
                        payment.Stan = (int)StanZdarzenia.DoRealizacji;
                    }

                    payment.CDCIdent = "";

                    SetPaymentStatusMessage(paymentData, payment);

                    paymentOrBatchIsDeleted = false;

                    BnkServicesCommonTools.UsunPozostalePrzelewyZPaczkiICofnijDoRealizacji(paczkaIDOpt, paczkaIDBnk, bzdID,
                                                                                           payment.CDCKomunikat, Context, _log, _logger);
                }
                #endregion

                else
                {
                    // The bank status code and the first additional message, or an empty string if
                    // there is none, are mapped to an Optima state. Only confirmed, cancelled or
                    // to-be-executed results change Stan; any other mapped state leaves it as it
                    // is.
                    StanZdarzenia newPaymentState = _bnkService.GetStanZdarzeniaOptima(paymentData.StatusCode, (paymentData.AdditionalMessages.Count > 0) ? paymentData.AdditionalMessages[0] : string.Empty);
                    if ((int)payment.Stan != (int)newPaymentState)
                    {
                        if (newPaymentState == Optima.Common.Enums.StanZdarzenia.PotwierdzonePrzezBank ||
                            newPaymentState == Optima.Common.Enums.StanZdarzenia.Anulowana ||
                            newPaymentState == Optima.Common.Enums.StanZdarzenia.DoRealizacji)
                        {
                            payment.Stan = (int)newPaymentState;
                        }
                    }

                    payment.CDCKodKomunikatu = paymentData.StatusCode;

                    if (paymentData.PaymentStatusGetOK)
                    {
                        // The flag is true when the service reports the status code as not active.
                        // Together with the deleted check, it decides whether the payment leaves
                        // its batch.
                        bool paymentOrBatchIsActive = !_bnkService.PaymentIsActive(paymentData.StatusCode);
                        paymentOrBatchIsDeleted = _bnkService.PaymentOrBatchIsDeleted(paymentData.StatusCode);
                        SetPaymentStatusMessage(paymentData, payment);

                        if (paymentOrBatchIsActive || paymentOrBatchIsDeleted)
                        {
                            // For CityBankInteligo3, a finished or deleted payment is also reset
                            // to to-be-executed and its bank identifier is cleared before it is
                            // removed from the batch.
                            if (_cityBankT2TPaymStatusRequest)
                            {
                                newPaymentState = Optima.Common.Enums.StanZdarzenia.DoRealizacji;
                                if ((int)payment.Stan != (int)newPaymentState)
                                {
                                    payment.Stan = (int)newPaymentState;
                                }
                                payment.CDCIdent = "";
                            }
                            BnkServicesCommonTools.RemovePaymentFromBatch(paczkaIDOpt, paczkaIDBnk, bzdID, currentPaymentInfo, Context, _log, _logger);
                        }
                    }
                    else
                    {
                        // If the status could not be read, the payment's message is built from the
                        // bank's error descriptions and its state is left as mapped above.
                        payment.CDCKomunikat = _bnkServicesCommonTools.GetTotalErrorMessage(paymentData.ErrorsMessageDescriptions);
                    }
                }
            }
            else
            {
                // If the message carrying this payment failed, the status code is cleared and the
                // message-level error text is stored instead.
                payment.CDCKodKomunikatu = string.Empty;
                payment.CDCKomunikat = oneMessageResponse.ErrorMessageDescription;
            }

            // The task id from the response is copied on every path.
            payment.CDCSendPaymentsTaskID = paymentData.TaskId;

            try
            {
                // When operation history is on, an entry with code 2 is added and standard
                // operation logging is turned off for this save.
                if (_SaveOperationsHistory)
                {
                    payment.Stempel.RejestrOperacjiDodaj(2, "Aktualizacja stanu przelewu");
                    payment.Stempel.NieRejestrujOperacjiStandardowych = 1;
                }

                // The batch element's message is updated only after the payment has been saved, so
                // it copies the text that was just stored.
                sessionElement.Save();

                if (statusGetOK)
                {
                    _log?.Append(EventType.Info, currentPaymentInfo);
                }

                BnkServicesCommonTools.AktualizujKomunikatNaElemenciePaczki(paczkaIDOpt, paczkaIDBnk, bzdID, currentPaymentInfo,
                                                                            payment.CDCKomunikat, Context, _log, _logger);
            }
            catch (Exception ex)
            {
                // Save errors are logged only for payments whose status was read successfully; for
                // the others the exception is swallowed. In both cases the session is disposed
                // below.
                if (statusGetOK)
                {
                    LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladPrzyZapisieZmian, currentPaymentInfo, ex.Message), ex);
                }
            }
            ((IDisposable)sessionElement).Dispose();
        }

        /// <summary>
        /// Builds the payment message from the bank's additional messages. With none, it uses the
        /// status code with an empty text. For Citi Handlowy, all messages are joined into one
        /// text. Otherwise each message is described on its own and the results are joined with a
        /// comma. For example, messages A and B give desc(AB) for Citi and desc(A), desc(B) for
        /// other banks.
        /// </summary>
        private void SetPaymentStatusMessage(GetPaymentsStatusReportResponsePaymentData paymentInfo, IZdarzenieKB payment)
        {
            #region Gdy komunikat z banku jest pusty

            if (paymentInfo.AdditionalMessages.Count == 0)
            {
                payment.CDCKomunikat = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForGetPaymentsStatusReport(paymentInfo.StatusCode, string.Empty, _bnkService);
                return;
            }
            #endregion

            #region Dla Citi Handlowy komunikaty z banku są łączone

            if (_bnkServiceId == BnkService.BnkServiceID.CitiHandlowy)
            {
                string fullAdditionalInfo = paymentInfo.AdditionalMessages[0];

                for (int i = 1; i < paymentInfo.AdditionalMessages.Count; i++)
                {
                    fullAdditionalInfo += paymentInfo.AdditionalMessages[i];
                }
                payment.CDCKomunikat = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForGetPaymentsStatusReport(paymentInfo.StatusCode, fullAdditionalInfo, _bnkService);
                return;
            }
            #endregion

            #region pozostałe

            payment.CDCKomunikat = _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForGetPaymentsStatusReport(paymentInfo.StatusCode, paymentInfo.AdditionalMessages[0], _bnkService);

            for (int i = 1; i < paymentInfo.AdditionalMessages.Count; i++)
            {
                payment.CDCKomunikat += ", " + _bnkServicesDedicatedTools.GetPaymentStatusDescriptionForGetPaymentsStatusReport(paymentInfo.StatusCode, paymentInfo.AdditionalMessages[i], _bnkService);
            }
            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Pairs the data sent to the bank for one payment with its wrapped payment, which carries the
    /// ids and description used when applying the answer.
    /// </summary>
    public class ExtendedPaymentToGetStatus
    {
        public GetPaymentsStatusReportRequestPaymentData PaymentRequestData;
        public WrappedPayment WrappedPayment;

        public ExtendedPaymentToGetStatus(GetPaymentsStatusReportRequestPaymentData paymentRequestData, WrappedPayment wrappedPayment)
        {
            PaymentRequestData = paymentRequestData;
            WrappedPayment = wrappedPayment;
        }
    }
}
