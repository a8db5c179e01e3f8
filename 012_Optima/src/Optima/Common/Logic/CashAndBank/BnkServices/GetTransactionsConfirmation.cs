/*
 * Fetches transaction confirmation reports from a bank service for payments in transfer batches,
 * and logs the result for each payment. The batch entry points read a batch's status and payment
 * count, check that the batch may be queried, then point SqlFilter at that batch. They then run
 * the same path as the form-selection entry point: Initialize, qualify payments, send one request,
 * log the responses, Dispose. Callers must set ExchangeFormatId and RegisterId first, because
 * Initialize loads the exchange format and the account register by those ids. The _log field is
 * overwritten by every public entry point, so helpers log to whichever log was passed last.
 */
using ADODB;
using CDNBase;
using OP_KASBOLib;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class GetTransactionsConfirmation : BnkServicesBase {
		
        private static readonly log4net.ILog _loger = log4net.LogManager.GetLogger(typeof(GetTransactionsConfirmation));
        
        #region Fields
        
        /// <summary>
        /// Id wymiany danych.
        /// </summary>
        public int ExchangeFormatId = 0;
        /// <summary>
        /// Dane formatu wymiany danych.
        /// </summary>
        private IBnkFormatWym _bnkFormatExchange = null;
        /// <summary>
        /// Id rejestru rozrachunkowego.
        /// </summary>
        public int RegisterId = 0;
        /// <summary>
        /// Rejestr rozrachunkowy.
        /// </summary>
        private IRachunek _bankAccountRegister = null;
        /// <summary>
        /// Filtr do zapytania SQL pobierającego płatności w paczce przelewów.
        /// </summary>
        public string SqlFilter = null;
        /// <summary>
        /// Wybrane płatności w paczce przelewów.
        /// </summary>
        public Recordset SelectedPaymentsRecordset = null;
        /// <summary>
        /// Format raportu z wynikami pobrania potwierdzenia transakcji.
        /// </summary>
        public BnkService.TransactionsConfirmationRaportFormat ReportFormat = BnkService.TransactionsConfirmationRaportFormat.PDF;
        /// <summary>
        /// Ścieżka do raportu z wynikami pobrania potwierdzenia transakcji.
        /// </summary>
        public string ReportPath;
        /// <summary>
        /// Bank.
        /// </summary>
        private BnkService.BnkServiceID _bnkServiceID;
        
        #endregion
        
        #region Kostruktor
        public GetTransactionsConfirmation(OptimaContext _context)
            : base(_context)
        {
         
        }
        #endregion
        
        #region Metody
        /// <summary>
        /// Resolves the bank service, its id and its dedicated tools, all from the one exchange
        /// format loaded here. That is why ExchangeFormatId must be valid before any entry point
        /// runs. Any failure is logged with the initialization message and rethrown, so the
        /// caller's finally still disposes.
        /// </summary>
        protected override void Initialize() { 
            try {
                
                base.Initialize();
                
                // The session is kept in the field; the exchange format and register objects below
                // are created through it and filtered by primary key, so a zero id selects the row
                // with id 0.
                _session = Context.OptimaAccess.CreateSession();
                _bnkFormatExchange  = (IBnkFormatWym                                      )_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ExchangeFormatId.ToString());
                _bankAccountRegister = (IRachunek                                          )_session.CreateObject("CDN.Rachunki"    , "BRa_BRaID=" + RegisterId        .ToString());
                
                // All three lookups take the same exchange format, so the service, its id and its
                // tools always describe the same bank.
                _bnkService                 = _bnkServicesCommonTools.GetBnkService          (_bnkFormatExchange);
                _bnkServiceID               = _bnkServicesCommonTools.GetBnkServiceID        (_bnkFormatExchange);
                _bnkServicesDedicatedTools  = _bnkServicesCommonTools.GetSerwisBnkNarzedzia  (_bnkFormatExchange);
                
            } catch (Exception exc) {

                // The bare throw rethrows with the original stack, so
                // GetTransactionConfirmationForPayments aborts and its finally runs Dispose.
                LogHelper.LogError(_loger, _log, string.Format(CashAndBankResources.cdcBnkGetPaymStatRepBladInicjalizacji, exc.Message), exc);
                throw;
                
            } 
        } 
		
        /// <summary>
        /// Pobranie raportów statusu transakcji dla wszystkich paczek o określonym filtrze
        /// </summary>
        /// <param name="bnkServicesHandlersGroup">Zastaw handlerów</param>
        /// <param name="_log">log operacji</param>
        public void GetTransactionConfirmationsForPaymentsBatches(Log.ILog _log, BnkServicesHandlersGroup bnkServicesHandlersGroup) {
            // Stored in the field so that CheckConditionsOfBatch and the other helpers, which use
            // _log rather than a parameter, write to this log.
            this._log = _log;
            // Batch ids come from SelectedPaymentsRecordset or SqlFilter as set by the caller; the
            // result may be null.
            List<int> batches = BnkServicesCommonTools.GetBatchIdentifiers(SelectedPaymentsRecordset, this.SqlFilter, this.Context, false);
            // With no batches the method only warns and returns, so no bank service is initialized
            // or called.
            if(batches == null || batches.Count == 0) {
                this._log?.Append(EventType.Warning, CashAndBankResources.brakPaczkiDoPobraniaPotwierdzenia);
                return;
            }
            foreach(int batchId in batches) {
                // One query per batch reads the bank identifier, the status and a subquery count
                // of the batch's elements. Rows[0] expects the header row to exist; if it is
                // missing, an exception leaves the loop and skips the remaining batches.
                DataRow aRecord = this.Context.Data.SqlUtils.GetSqlDataTable($"SELECT PcPN_BnkIdentyfikator, PcPN_Status, count = (SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {batchId}) FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = {batchId}", false).Rows[0];
                string batchName = Convert.ToString(aRecord["PcPN_BnkIdentyfikator"]);
                int status = Convert.ToInt32(aRecord["PcPN_Status"]);
                int numberOfPayments = Convert.ToInt32(aRecord["count"]);
                // Each batch gets its own log level, and the finally closes it even when the inner
                // call throws, so the levels of later batches stay nested correctly.
                this._log?.OpenLevel(string.Format(CashAndBankResources.paczkaONazwie, batchName));
                try {
                    GetTransactionConfirmationsForPaymentsBatchInner(batchId, status, numberOfPayments, _log, bnkServicesHandlersGroup);
                }
                finally {
                    this._log?.CloseLevel();
                }
            }
        }

        /// <summary>
        /// Pobranie raportów statusu transakcji dla wskazanej paczki
        /// </summary>
        /// <param name="paymentsBatch">Paczka, dla której ma zostać pobrane potwierdzenie</param>
        /// <param name="log">log operacji</param>
        /// <param name="handlers">Zastaw handlerów</param>
        public void GetTransactionConfirmationsForPaymentsBatch(PaczkaPrzelewow paymentsBatch, ILog log, BnkServicesHandlersGroup handlers) {
            // Takes status and element count from the loaded batch object instead of querying
            // them, then follows the same path as each batch in the multi-batch loop.
            GetTransactionConfirmationsForPaymentsBatchInner(paymentsBatch.ID, paymentsBatch.Status, paymentsBatch.Elementy.Count, log, handlers);
        }

        /// <summary>
        /// Rewrites the public SelectedPaymentsRecordset and SqlFilter, so after the call they
        /// describe this batch, not the caller's selection. Because it calls
        /// GetTransactionConfirmationForPayments, each batch gets its own Initialize, request and
        /// Dispose; three batches mean three service round trips.
        /// </summary>
        private void GetTransactionConfirmationsForPaymentsBatchInner(int paczkaId, int status, int numberOfPayments, ILog log, BnkServicesHandlersGroup handlers) {
            _log = log;
            if (!CheckConditionsOfBatch(status, numberOfPayments))
                return;

            // Clearing the recordset makes loading depend on the batch filter set next, not on
            // rows selected earlier in a form.
            SelectedPaymentsRecordset = null;
            SqlFilter = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczki(paczkaId);

            GetTransactionConfirmationForPayments(log, handlers);
        }

        /// <summary>
        /// Returns false after logging a warning. The status is checked first, so a batch that is
        /// neither sent nor non-empty reports only the status warning.
        /// </summary>
        private bool CheckConditionsOfBatch(int status, int number) {
            /*
             *  Pobranie potwierdzenia transakcji jest możliwe tylko gdy:
             *      - status paczki to 'Wysłana'
             *      - w paczce jest co najmniej jeden przelew
             */
            if (status != 2) {
                _log?.Append(EventType.Warning, CashAndBankResources.NieMoznaPobracPotwierdzeniaPrzelewu_PaczkaNieWyslana);
                return false;
            }
            if (number == 0) {
                _log?.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewow);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pobranie raportu statusu transakcji dla płatności zaznaczonych w formatce paczki płatności
        /// </summary>
        /// <param name="log">log operacji</param>
        /// <param name="handlers">Zastaw handlerów</param>
        public void GetTransactionConfirmationForPayments(ILog log, BnkServicesHandlersGroup handlers) {
            // Initialize runs inside the try, so Dispose runs even when Initialize rethrows. Each
            // call therefore starts from a fresh session and service.
            try {
                this._log = log;
                Initialize();
                // A null list means nothing qualified or loading was interrupted. In both cases
                // the reason has already been logged.
                List<ExtendedPaymentToGetTransactionsConfirmation> cdcExtendedPaymentToGetTransactionsConfirmation = GetPaymentsToGetTransactionsConfirmationToRequest();
                if( cdcExtendedPaymentToGetTransactionsConfirmation == null || cdcExtendedPaymentToGetTransactionsConfirmation.Count == 0 )
                    //gdy nie ma żadnego przelewu do wysłania to nic nie należy robić
                    //komunikat błędu został wyświetlony w momencie kwalifikacji płatności pod wysyłkę
                    return;
                else
                    GetTransactionsConfirmationFromBank(cdcExtendedPaymentToGetTransactionsConfirmation, handlers);
            } finally {
                Dispose();
            }
        } 
		
		/// <summary>
        /// Utworzenie listy przelewów do wysłania do banku
        /// </summary>
        /// <returns>Lista przelewów</returns>
        private List<ExtendedPaymentToGetTransactionsConfirmation> GetPaymentsToGetTransactionsConfirmationToRequest() {
             
            // Each entry pairs the bank request data with the wrapped payment it came from.
            // Responses are later traced back to payments through this pairing.
            List<ExtendedPaymentToGetTransactionsConfirmation> cdcExtendedPaymentToGetTransactionsConfirmationList = 
                new List<ExtendedPaymentToGetTransactionsConfirmation>();
            
            _log?.OpenLevel( CashAndBankResources.cdcBnkGetTransactionsConfirmationPrzygotowaniePrzelewow );
            
            DataTable dataTable = null;
            try {
                 
                // Loads the candidate payment rows from the recordset if one is set, otherwise
                // through SqlFilter.
                dataTable = BnkServicesCommonTools.WczytajPrzelewyDoPobraniaPotwierdzenia(this.SelectedPaymentsRecordset, this.SqlFilter, this.Context, this._log);

                if( dataTable == null || dataTable.Rows.Count == 0 ) {

                    _log?.Append(Log.EventType.Info, CashAndBankResources.cdcBnkGetTransactionsConfirmationBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                 // The description is declared outside the loop, so it keeps the last value
                 // assigned. It is reused in the error message of the next row's catch.
                 string paymentOpis = string.Empty;
                 int count = dataTable.Rows.Count;
                 // Each row is handled in its own try, so a failure on one payment is logged and
                 // the loop goes on to the next row.
                 for(int i = 0; i < count; ++i) {
                      
                    // This local shadows the session field set in Initialize. Each row opens and
                    // disposes its own session.
                    IAdoSession _session = null;
                    try {

                        DataRow dataRow = dataTable.Rows[i];
                        
                        int BZd_BZdID         = Convert.ToInt32 ( dataRow["BZd_BZdID"         ] );
                        int PcPN_PcPNID       = Convert.ToInt32 ( dataRow["PcPN_PcPNID"       ] );
                        string PcPN_BnkIdentyfikator = Convert.ToString( dataRow["PcPN_BnkIdentyfikator"] );
                        string PcPN_Nazwa            = Convert.ToString( dataRow["PcPN_Nazwa"           ] );
                        string PcPN_Podpisy          = Convert.ToString( dataRow["PcPN_Podpisy"         ] );
                        
                        _session = Context.OptimaAccess.CreateSession();
                        IZdarzenieKB zdarzenie     = (IZdarzenieKB)_session.CreateObject("CDN.ZdarzeniaKB", string.Format("BZd_BZdID={0}", BZd_BZdID));
                        
                        // This text, for example "Przelew [number]", is stored on the wrapped
                        // payment. It is the line logged later when the bank confirms that
                        // payment.
                        if( !string.IsNullOrEmpty( zdarzenie.NumerOpis ) )
                            paymentOpis = "Przelew [" + zdarzenie.NumerOpis + "]";
                        else
                            paymentOpis = "Przelew";

                        // A payment whose event has an empty CDCIdent gets a warning and is left
                        // out of the request.
                        if( string.IsNullOrEmpty( zdarzenie.CDCIdent ) ) {

                            _log?.Append( Log.EventType.Warning, string.Format( CashAndBankResources.cdcBnkGetTransactionsConfirmationBladKwalifikacjiNieWyslanyDoBanku, paymentOpis ) );
                            continue;
                        }
                        
                        AddPaymentToGetTransactionsConfirmation(PcPN_PcPNID, PcPN_BnkIdentyfikator, PcPN_Nazwa, PcPN_Podpisy, zdarzenie, paymentOpis, cdcExtendedPaymentToGetTransactionsConfirmationList);

                    } catch (Exception exc) {

                        LogHelper.LogError(_loger, _log, string.Format(CashAndBankResources.cdcBnkGetTransactionsConfirmationBladKwalifikacji, paymentOpis, exc.Message), exc);

                    } finally {
                        DisposableExtensions.DisposeIfNotNull(_session as IDisposable);
                    }

                    // Checked after each added or failed row. Rows skipped by continue do not
                    // reach this line, so a stop takes effect only at the next row that gets here.
                    if( _log != null && _log.StopRequested )
                        break;
                }
                
                // Every row was skipped or failed, so the caller receives null and sends nothing.
                if( cdcExtendedPaymentToGetTransactionsConfirmationList.Count == 0 ) {
                    
                    _log?.Append(Log.EventType.Warning, CashAndBankResources.cdcBnkGetTransactionsConfirmationBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }
				
				return cdcExtendedPaymentToGetTransactionsConfirmationList; 
            
            } catch (Exception exc) {
                
                // Covers failures outside the per-row handling, such as loading the table; they
                // are logged as an interruption and yield null.
                LogOperationInterruptionDueToError(exc);
                return null;
                
            } finally {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Przygotowanie przelewu do pobrania potwierdzenia i dodanie go do listy
        /// </summary>
        private void AddPaymentToGetTransactionsConfirmation(int PcPN_PcPNID, string PcPN_BnkIdentyfikator, string PcPN_Nazwa, string PcPN_Podpisy, IZdarzenieKB zdarzenie, string paymentOpis, List<ExtendedPaymentToGetTransactionsConfirmation> cdcExtendedPaymentToGetTransactionsConfirmationList) {

            // The batch fields and the event are copied into the wrapper. The description is set
            // afterwards, so it is the text used to match responses.
            WrappedPayment cdcWrappedPayment = new WrappedPayment();
            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref cdcWrappedPayment, PcPN_PcPNID, PcPN_BnkIdentyfikator, PcPN_Nazwa, PcPN_Podpisy, zdarzenie, false, PaymentsTransferDateType.Today, DateTime.Now, false);
            cdcWrappedPayment.opisPrzelewuBiezacego = paymentOpis;
            
            ExtendedPaymentToGetTransactionsConfirmation cdcExtendedPaymentToGetTransactionsConfirmation =
                new ExtendedPaymentToGetTransactionsConfirmation( ToRequestPaymentData( cdcWrappedPayment ), cdcWrappedPayment );
            cdcExtendedPaymentToGetTransactionsConfirmationList.Add( cdcExtendedPaymentToGetTransactionsConfirmation );
            
            _log?.Append( Log.EventType.Info, string.Format( CashAndBankResources.cdcBnkGetTransactionsConfirmationPrzygotowanoPrzelew, paymentOpis ) );
        }
        
        /// <summary>
        /// konwersja danych przelewu do struktur zrozumiałych  komunikacji z usługą banku
        /// </summary>
        /// <param name="pWrappedPayment">struktura przelewu</param>
        /// <returns>struktura komunikacji</returns>
        private BnkService.GetTransactionsConfirmationRequestPaymentData ToRequestPaymentData(WrappedPayment pWrappedPayment)
        {
            // Only four wrapper fields go to the bank. PaymentAppID is also the key by which
            // response payments are matched back to the list.
            BnkService.GetTransactionsConfirmationRequestPaymentData type = new BnkService.GetTransactionsConfirmationRequestPaymentData()
            {
                BatchIdentifier = pWrappedPayment.PaczkaIdBnk
            ,   PaymentAppID    = pWrappedPayment.ExpImpID
            ,   PaymentBnkID    = pWrappedPayment.LastPaymentBnkID
            ,   SendMsgID       = pWrappedPayment.LastMsgID
            };
            
            return type;
        }

        /// <summary>
        /// Pobranie potwierdzenia transakcji z banku
        /// </summary>
        /// <param name="paymentsList">lista przelewów</param>
        private void GetTransactionsConfirmationFromBank(List<ExtendedPaymentToGetTransactionsConfirmation> paymentsList, BnkServicesHandlersGroup handlers) {
            
            // Sends the whole list as one request and logs the result for each payment. The log
            // level opened here is closed in the finally on every path, including the early
            // returns.
            _log?.OpenLevel( CashAndBankResources.cdcBnkTransactionsConfirmationPobieraniePotwierdzeniaTransakcji );

            try {

                 // The two message formats are read once and reused for every response and payment
                 // error below.
                 string cdcBnkGetTransactionsConfirmationBladN = CashAndBankResources.cdcBnkGetTransactionsConfirmationBladN;
                 string cdcBnkGetTransactionsConfirmationBlad1 = CashAndBankResources.cdcBnkGetTransactionsConfirmationBlad1;
                
                BnkService.GetTransactionsConfirmationResponse response = null;
                try {
                        
                        BnkService.GetTransactionsConfirmationRequest request = CreateGetTransactionsConfirmationRequest(paymentsList, handlers);

                        // For CitiConnect, a valid token is obtained before sending, using the
                        // endpoint and the credentials just placed in the request.
                        if(this._bnkServiceID == BnkService.BnkServiceID.CitiConnect)
                            request.LoginData.Session.Token = CitiConnectTools.GetValidCitiToken(request.EndpointAddress, request.LoginData.ClientID, request.LoginData.Password);

                        BeforeSendAnyRequest(this._bnkServiceID, request);
                        response = SendGetTransactionsConfirmationRequest(request);
                        // After the call, a non-empty token returned by CitiConnect is stored with
                        // the request's endpoint and login data, so later calls can reuse it.
                        AfterSendAnyRequest(this._bnkServiceID, request, response.Session);
					
					if(this._bnkServiceID == BnkService.BnkServiceID.CitiConnect) {
						if(!string.IsNullOrEmpty(response.Session.Token)) {
							CitiConnectTools.AddOrUpdateCitiLogin(new CitiLoginData(request.EndpointAddress, request.LoginData, response.Session.Token));
						}
					}

                    // A failed request is logged once and ends processing, so no individual
                    // payment is reported.
                    if(!response.RequestSentOK) {

                        LogHelper.LogError(_loger, _log, string.Format(cdcBnkGetTransactionsConfirmationBladN, response.ErrorMessageDescription), null);
                        
                        return;
                    }
 
                    // Each message response is judged on its own; a failed one is logged and the
                    // others are still processed.
                    foreach(BnkService.GetTransactionsConfirmationOneMessageResponse oneMessageResponse in response.GetTransactionsConfirmationOneMessageResponses) {
                        
                        if(!oneMessageResponse.RequestSentOK) {
                    
                            LogHelper.LogError(_loger, _log, string.Format(cdcBnkGetTransactionsConfirmationBladN, oneMessageResponse.ErrorMessageDescription), null);
                            continue;
                        }
                            
                        bool atLeastOnePaymentSentOK = false;
                        
                        foreach( BnkService.GetTransactionsConfirmationResponsePaymentData payment in oneMessageResponse.Payments ) {

                            // nie ma chyba innej możliwości przypisania tego wpisu do wysłanego przelewu na liście
                            // trzeba byłoby siegnąć na dno piekieł i zmienić strukture GetTransactionsConfirmationRequestPaymentData o specyfikację opisu wiadomości

                            string opis = "";
                            // Linear search by PaymentAppID. If no sent payment matches, the
                            // description stays empty and an empty info line is logged for that
                            // payment.
                            for( int iii = 0; iii < paymentsList.Count; iii++ ) {

                                ExtendedPaymentToGetTransactionsConfirmation p = paymentsList[ iii ];

                                if( p.PaymentRequestData.PaymentAppID == payment.PaymentAppID ) {

                                    opis = p.WrappedPayment.opisPrzelewuBiezacego;
                                    break;
                               
                                }
                            }

                            // Example: with payments A and B sent, a response where B is OK and A
                            // is not logs B's description as info and logs A's combined errors.
                            // The report path is then logged because B succeeded.
                            if( payment.PaymentStatusOK ) {

                                _log?.Append( Log.EventType.Info, opis );
                                atLeastOnePaymentSentOK = true;

                            } else {

                                LogHelper.LogError(_loger, _log, string.Format(cdcBnkGetTransactionsConfirmationBlad1, this._bnkServicesCommonTools.GetTotalErrorMessage(payment.ErrorsMessageDescriptions)), null);
                            }
                        }
                        
                        // The saved report path is logged only when at least one payment in this
                        // message was confirmed.
                        if(atLeastOnePaymentSentOK) {
                    
                            _log?.Append(Log.EventType.Info, string.Format(CashAndBankResources.cdcBnkGetTransactionsConfirmationZapisanoPlik, oneMessageResponse.FileRaportPath));
                
                        }
                    }
                    
                } catch (Exception exc) {

                    // Exceptions from building, sending or reading the response end the method
                    // here after logging; the finally still closes the log level.
                    LogHelper.LogError(_loger, _log, string.Format(cdcBnkGetTransactionsConfirmationBladN, exc.Message), exc);
                    
                    return;
                
                }
            
            } finally {
                
                _log?.CloseLevel();
            }
        }
		
		/// <summary>
		/// Builds one request for the whole list. Service id, endpoint and login data come from the
		/// exchange format and register loaded in Initialize, so Initialize must have run first.
		/// </summary>
		private BnkService.GetTransactionsConfirmationRequest CreateGetTransactionsConfirmationRequest(List<ExtendedPaymentToGetTransactionsConfirmation> paymentsList, BnkServicesHandlersGroup handlers) {
			
			BnkService.GetTransactionsConfirmationRequest request     = new BnkService.GetTransactionsConfirmationRequest();
			
			request.BnkServiceID                 = this._bnkServicesCommonTools.GetBnkServiceID(this._bnkFormatExchange);
			
			request.EndpointAddress              = this._bnkServicesCommonTools.GetBnkServiceEndpointAddres(this._bnkFormatExchange);
			
			// Login data combines the register, endpoint, service id, handlers and the inherited
			// SessionToken.
			request.LoginData                    = SetBnkLoginData(this._bankAccountRegister, request.EndpointAddress, request.BnkServiceID, handlers, this.SessionToken);
			
			request.SaveExchangeFiles            = this._saveExchangeFilesMode;
			// Exchange files and log files are written to the same folder path.
			request.ExchangeFilesFolder          = this._sxchangeAndLogFilesFolderPath;
			request.SaveLogFiles                 = this._saveLogFilesMode;
			request.LogFilesFolder               = this._sxchangeAndLogFilesFolderPath;

			request.RaportFormat                 = this.ReportFormat;
			request.RaportPath                   = this.ReportPath;

			request.Payments                     = new List<BnkService.GetTransactionsConfirmationRequestPaymentData>();
			// Payments are added in list order, which is the order in which they were qualified.
			foreach(ExtendedPaymentToGetTransactionsConfirmation extendedPaymentToGetTransactionsConfirmation in paymentsList) 
				request.Payments.Add(extendedPaymentToGetTransactionsConfirmation.PaymentRequestData);
			
			return request;
		}
		
		private BnkService.GetTransactionsConfirmationResponse SendGetTransactionsConfirmationRequest(BnkService.GetTransactionsConfirmationRequest request) {
     
			BnkService.GetTransactionsConfirmationResponse response            		 = null;
			// The call passes the inherited RunOnRDPClient flag to the service. Whatever the
			// service returns is passed on to the caller as is.
			response                             = _bnkService.GetTransactionsConfirmation(request, RunOnRDPClient);

			return response;
        }	
        #endregion
    }
}
