/*
 * Downloads the operation history of one bank register for a date range and turns it into a
 * recordset of statement lines for a cash-and-bank report. The caller sets ExchangeFormatId,
 * RegisterId, ReportId, DateFrom, DateTo and, for file import, ResponseFilePath, then calls
 * FetchAccountHistory. FetchAccountHistory initializes the shared objects, builds and sends the
 * request, then converts the reply. Initialize loads the exchange format, register and report by
 * id and picks the bank service; the request builder and the conversion step then read those
 * fields. Each transaction is mapped by prepareValueS1 and passed through the date filter before
 * the kept list is handed on to build the recordset.
 */
using ADODB;
using CDN;
using CDNBase;
using CDNHealExtr;
using Optima.Common;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using System;
using System.Collections.Generic;
using BnkService;
using OP_KASBOLib;
using CDNHeal;
using _Recordset = ADODB.Recordset;
using static Optima.Common.Logic.Log.LogHelper;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Klasa realizujaca zadanie pobrania zestawienia operacji z konta.
    /// </summary>
    public class GetAccountHistory : BnkServicesBase
    {
        #region Private fields

        /// <summary>
        /// Logger wykorzystywany do rejestrowania informacji o błędach.
        /// </summary>
        static readonly log4net.ILog _ExceptionLogger = log4net.LogManager.GetLogger(typeof(GetAccountHistory));

        /// <summary>
        /// Id formatu wymiany.
        /// </summary>
        public int ExchangeFormatId = 0;

        /// <summary>
        /// Obiekt formatu wymiany.
        /// </summary>
        private IBnkFormatWym _exchangeFormat = null; 

        /// <summary>
        /// Id rejestru.
        /// </summary>
        public Int32 RegisterId = 0;

        /// <summary>
        /// Obiekt rejestru.
        /// </summary>
        private IRachunek _register = null;

        /// <summary>
        /// Id raportu.
        /// </summary>
        public Int32 ReportId = 0;

        /// <summary>
        /// Obiekt raportu.
        /// </summary>
        private IRaportKB _report = null;

        /// <summary>
        /// Dzień od, z którego mają być pobrane historie operacji.
        /// </summary>
        public DateTime DateFrom = DateTime.MinValue;

        /// <summary>
        /// Dzień do, z którego mają być pobrane historie operacji.
        /// </summary>
        public DateTime DateTo = DateTime.MinValue;

        /// <summary>
        /// Id typu serwisu bankowego
        /// </summary>
        BnkServiceID _BnkServiceID = BnkServiceID.NONE;

        /// <summary>
        /// Zmienna określająca, czy ma być przekazywany do metod API token sesji.
        /// Token sesji jest przekazywany do metod API tylko dla połączenia CitiConnect.
        /// </summary>
        private bool _passSessionToken;

        /// <summary>
        /// Ścieżka do pliku z odpowiedzią serwera, gdy format CDN = Z pliku
        /// </summary>
        public string ResponseFilePath = null;
        /// <summary>
        /// True when the exchange format has CDC equal to zero and XML non-zero. Initialize sets
        /// it, and it makes the request read the bank reply from ResponseFilePath instead of
        /// calling an endpoint, with no login data, no saved exchange files and no session token.
        /// </summary>
        bool _CDN2ImportZPliku = false;

        #endregion Private fields

        #region Constructor

        /// <summary> Konstruktor </summary>
        /// <param name="_context"></param>
        public GetAccountHistory(OptimaContext _context) : base(_context) { _passSessionToken = true; }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Metoda pobierająca zestawienie z wyciągu.
        /// </summary>
        /// <param name="session">Sesja ADO.</param>
        /// <param name="log">Obiekt loga.</param>
        /// <returns></returns>
        public Recordset FetchAccountHistory(IAdoSession session, ILog log, BnkServicesHandlersGroup handlers)
        {
            // Returns null when the report check fails, the request is cancelled or the service
            // reports failure; otherwise it returns the recordset built from the reply, which may
            // itself stay null.
            try
            {
                // _log and _session must be set before Initialize, which creates every business
                // object through _session.
                _log = log;
                _session = session;

                Initialize();

                // handlerAccountHistory already logs each failure, so here a null or failed reply
                // just ends the run with null.
                GetAccountsHistoryResponse getAccountsHistoryResponse = handlerAccountHistory(handlers);
                if (getAccountsHistoryResponse == null || getAccountsHistoryResponse.RequestSentOK == false)
                {
                    return null;
                }

                return recordEStWy(getAccountsHistoryResponse);
            }
            finally
            {
                // Runs on every exit, including an exception rethrown by Initialize, so base
                // resources are released once per call.
                Dispose();
            }
        }

        #endregion Public methods

        #region Overrided methods

        /// <summary>
        /// Inicjalizator
        /// </summary>
        protected override void Initialize()
        {
            // Failures are logged with the exception message and rethrown, so FetchAccountHistory
            // stops and its finally still disposes.
            try
            {
                base.Initialize();

                // The format is loaded first because the file-import flag, the service object and
                // the service id all derive from it.
                _exchangeFormat = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ExchangeFormatId.ToString());
                // Example: CDC = 0 and XML = 1 give true; CDC = 1 gives false whatever XML holds.
                _CDN2ImportZPliku = _exchangeFormat.CDC == 0 && _exchangeFormat.XML != 0; //Format CDN, importuj z pliku
                // Replaces the true set by the constructor, so in file-import mode no CitiConnect
                // token is read or stored.
                _passSessionToken = _CDN2ImportZPliku == false;
                
                // The register supplies the account number and IBAN flag for the request; the
                // report is checked before any download.
                _register = (IRachunek)_session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + RegisterId.ToString());
                _report = (IRaportKB)_session.CreateObject("CDN.RaportyKB", "BRp_BRpID=" + ReportId.ToString());

                // _bnkService is the object called in requestGetAccountsHistory; _BnkServiceID
                // later chooses token handling and which date each transaction gets.
                _bnkService = _bnkServicesCommonTools.GetBnkService(_exchangeFormat);
                _BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_exchangeFormat);
            }
            catch (Exception ex)
            {
                LogError(_ExceptionLogger, _log, string.Format(CashAndBankResources.cdcBnkGetAccHistBladInicjalizacji, ex.Message), ex);
                throw;
            }
        }

        #endregion Overrided methods

        #region Private methods

        /// <summary> Wywolanie API w serwisie, zapis logu i plików wymiany. </summary>
        private GetAccountsHistoryResponse handlerAccountHistory(BnkServicesHandlersGroup handlersGroup)
        {
            #region check

            // Returns before any log level is opened, so there is no CloseLevel to match.
            if (BnkServicesCommonTools.CheckReportForImport(_report, false, _log) == false)
                return null;

            #endregion check

            // The level opened here is closed in the finally below on every path after this point.
            _log?.OpenLevel(CashAndBankResources.cdcBnkGetAccHistPobieranie);

            string errorPoint = CashAndBankResources.cdcBnkGetAccHistPobieranieBlad;

            // Declared outside the try so a reply already received is still returned after an
            // exception.
            GetAccountsHistoryResponse getAccountsHistoryResponse = null;
            try
            {               
                //Przygotowanie danych do wywolania serwisu
                GetAccountsHistoryRequest getAccountsHistoryRequest = setGetAccountsHistoryRequest(handlersGroup);
                // Null means login data could not be obtained in web-service mode; the run is
                // logged as cancelled.
                if (getAccountsHistoryRequest == null)
                {
                    LogError(_ExceptionLogger, _log, CashAndBankResources.cdcBnkImport_Anulowanie, null);
                    return null;
                }

                //Restore tokena
                if (_passSessionToken && _BnkServiceID == BnkServiceID.CITI_CONNECT)
                {
                    // For CitiConnect over the network, a valid token for this endpoint and client
                    // is put into the request before it is sent.
                    getAccountsHistoryRequest.LoginData.Session.Token = CitiConnectTools.GetValidCitiToken(getAccountsHistoryRequest.EndpointAddress, getAccountsHistoryRequest.LoginData.ClientID, getAccountsHistoryRequest.LoginData.Password);
                }

                //Request - Do przygotowania ewentualnych rzeczy przed wysłaniem requesta
                BeforeSendAnyRequest(_BnkServiceID, getAccountsHistoryRequest);

                //Metoda API: Pobieranie
                getAccountsHistoryResponse = requestGetAccountsHistory(getAccountsHistoryRequest);

                //Response - Do zapis tokena i ewentualnych rzeczy po wysłaniu requesta
                AfterSendAnyRequest(_BnkServiceID, getAccountsHistoryRequest, getAccountsHistoryResponse.Session);

                // After the call, a non-empty token returned by CitiConnect is stored together
                // with the endpoint and the login data.
                if (_passSessionToken && _BnkServiceID == BnkServiceID.CITI_CONNECT)
                {
                    //Aktualizacja danych o tokenie
                    if (!string.IsNullOrEmpty(getAccountsHistoryResponse.Session.Token))
                    {
                        CitiConnectTools.AddOrUpdateCitiLogin(new CitiLoginData(getAccountsHistoryRequest.EndpointAddress,
                                                                                 getAccountsHistoryRequest.LoginData,
                                                                                 getAccountsHistoryResponse.Session.Token));
                    }
                }

                //Analizuj wynik
                if (getAccountsHistoryResponse.RequestSentOK == false)
                {
                    // A failure of the whole call is logged with the service's description and the
                    // method returns null.
                    string errorMessageDescription = getAccountsHistoryResponse.ErrorMessageDescription;
                    LogError(_ExceptionLogger, _log, string.Format(errorPoint, errorMessageDescription), null);
                    return null;
                }
                //Analizuj wyniki pochodzące od banku
                foreach (GetAccountsHistoryOneMessageResponse getAccountsHistoryOneMessageResponse in getAccountsHistoryResponse.GetAccountsHistoryOneMessageResponses)
                {
                    // Failures of single bank messages are only logged; the reply is still
                    // returned and converted afterwards.
                    if (getAccountsHistoryOneMessageResponse.RequestSentOK == false)
                    {
                        string errorMessageDescription = getAccountsHistoryOneMessageResponse.ErrorMessageDescription;
                        LogError(_ExceptionLogger, _log, string.Format(errorPoint, errorMessageDescription), null);
                    }
                    if (string.IsNullOrEmpty(getAccountsHistoryOneMessageResponse.AdditionalMessage) == false)
                    {
                        // Additional bank text goes to the log4net logger only, not to _log.
                        _ExceptionLogger.Info(getAccountsHistoryOneMessageResponse.AdditionalMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed; the method then returns null if the reply
                // had not been assigned yet, or the reply already received.
                LogError(_ExceptionLogger, _log, string.Format(errorPoint, ex.Message), null);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return getAccountsHistoryResponse;
        }

        /// <summary>
        /// Builds the request from the fields set by Initialize and returns null only when
        /// web-service login data is missing. It also sets _bnkServicesDedicatedTools, which the
        /// account-number step below reads.
        /// </summary>
        private GetAccountsHistoryRequest setGetAccountsHistoryRequest(BnkServicesHandlersGroup handlersGroup)
        {
            _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(_exchangeFormat);

            GetAccountsHistoryRequest getAccountsHistoryRequest = new GetAccountsHistoryRequest();


            #region Basic params
            getAccountsHistoryRequest.BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_exchangeFormat);

            // File-import mode fills only the file source and turns off exchange-file saving; the
            // endpoint and login data stay unset.
            if (_CDN2ImportZPliku)
            {
                getAccountsHistoryRequest.SaveExchangeFiles = ExchangeFilesSavingMode.DoNotSave;
                getAccountsHistoryRequest.ExchangeFilesFolder = "";
                getAccountsHistoryRequest.GetResponseFromFile = true;
                getAccountsHistoryRequest.ResponseFile = ResponseFilePath;
            }
            else
            {
                getAccountsHistoryRequest.EndpointAddress = _bnkServicesCommonTools.GetBnkServiceEndpointAddres(_exchangeFormat);
                // SessionToken comes from the base class, and handlersGroup is passed on to the
                // login step.
                getAccountsHistoryRequest.LoginData = SetBnkLoginData(_register, getAccountsHistoryRequest.EndpointAddress, getAccountsHistoryRequest.BnkServiceID, handlersGroup, SessionToken);
                if (getAccountsHistoryRequest.LoginData == null)
                    return null;

                // Exchange files and log files share one folder, each with its own saving mode.
                getAccountsHistoryRequest.SaveExchangeFiles = _saveExchangeFilesMode;
                getAccountsHistoryRequest.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
                getAccountsHistoryRequest.SaveLogFiles = _saveLogFilesMode;
                getAccountsHistoryRequest.LogFilesFolder = _sxchangeAndLogFilesFolderPath;
            }
            #endregion Basic params


            // The dates are sent unchanged, and recordEStWy filters the returned items by them
            // again.
            getAccountsHistoryRequest.DateFrom = this.DateFrom;
            getAccountsHistoryRequest.DateTo = this.DateTo;

            getAccountsHistoryRequest.AccountNumbers = new List<AccountNumber>();

            #region RachunekNr

            // Exactly one account number is sent, the number of this register.
            string accountNumber = _register.RachunekNr;

            // PKO BP numbers are built by PkoBpTools with the country of the register's bank
            // address. Other banks use the register's IBAN flag, where non-zero means IBAN and
            // zero means NRB.
            if (_bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.PKO_BP)
            {
                getAccountsHistoryRequest.AccountNumbers.Add(
                    PkoBpTools.CreateAccountNumber(accountNumber, ((IAdres)_register.Bank.Adres).Kraj, Context));
            }
            else
            {
                bool isIBAN = _register.IBAN != 0;
                var accNo = new AccountNumber(accountNumber, isIBAN ? AccountNumberFormat.IBAN : AccountNumberFormat.NRB);
                getAccountsHistoryRequest.AccountNumbers.Add(accNo);
            }
            #endregion RachunekNr


            return getAccountsHistoryRequest;
        }

        /// <summary>
        /// Protected and virtual, so a derived class can supply the reply another way; the base
        /// version passes RunOnRDPClient through to the service.
        /// </summary>
        protected virtual GetAccountsHistoryResponse requestGetAccountsHistory(GetAccountsHistoryRequest getAccountsHistoryRequest)
        {
            return _bnkService.GetAccountsHistory(getAccountsHistoryRequest, RunOnRDPClient);
        }

        /// <summary>
        /// Reads only the history items of the first message response and returns the recordset
        /// filled by DodajZeSprawdzeniemDuplikatow, or null if that call leaves it unset.
        /// </summary>
        private Recordset recordEStWy(GetAccountsHistoryResponse getAccountsHistoryResponse)
        {
            Recordset rsExch = null;
            try
            {
                List<StatementDataForRecordset> wyciagi = new List<StatementDataForRecordset>();
                int lineNumber = 0;
                foreach (GetAccountsHistoryResponseHistoryItemData transactionData in getAccountsHistoryResponse.GetAccountsHistoryOneMessageResponses[0].HistoryItems)
                {
                    lineNumber++;

                    StatementDataForRecordset wyciag = new StatementDataForRecordset();
                    wyciag = prepareValueS1(transactionData);

                    // An item is kept when its document date, without time, is not before DateFrom
                    // and not after DateTo. A DateTo with a year below 1900, such as the default
                    // MinValue, means no upper limit.
                    if (wyciag.dataDok.Date >= DateFrom)
                    {
                        if (wyciag.dataDok.Date <= DateTo || DateTo.Year < 1900)
                        {
                            wyciagi.Add(wyciag);

                            // Each kept item is logged with the description built by
                            // ImpPrzel_OpisPrzelewu.
                            _log?.Append(Optima.Common.Logic.Log.EventType.Info, BnkServicesCommonTools.ImpPrzel_OpisPrzelewu(wyciag));
                        }
                    }
                }
                              

                // The kept list is passed on with the register id, the report id and the format's
                // CDC variant, and rsExch is filled through ref.
                BnkServicesCommonTools.DodajZeSprawdzeniemDuplikatow(wyciagi, RegisterId, ReportId, (CDCWariant)_exchangeFormat.CDCWariant, Context, _log, ref rsExch);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return rsExch;
        }

        /// <summary>
        /// Maps one bank transaction onto a statement line; each text field is turned from null
        /// into empty, and the three SEPA structures keep their default values.
        /// </summary>
        private StatementDataForRecordset prepareValueS1(GetAccountsHistoryResponseHistoryItemData transactionData)
        {
            var wyciag = new StatementDataForRecordset();
            string podmiotNazwa1 = string.Empty;
            string podmiotNazwa2 = string.Empty;
            string podmiotNazwa3 = string.Empty;
            string dataDokStr = string.Empty;
            string rachunekNr = string.Empty;
            bool IBAN = false;
            string waluta = string.Empty;
            decimal przychod = 0M;
            decimal rozchod = 0M;
            string opis = string.Empty;
            BZpCDCSEPAInfoStruct CDCSEPAInfoZlec = default(BZpCDCSEPAInfoStruct);
            BZpCDCSEPAInfoStruct CDCSEPAInfoPierwZlec = default(BZpCDCSEPAInfoStruct);
            BZpCDCSEPAInfoStruct CDCSEPAInfoFinalOdb = default(BZpCDCSEPAInfoStruct);

            string CDCIdentPrzelewuBank = string.Empty;
            string ExpImpID = string.Empty;

            decimal kwota = transactionData.Amount;

            // The signed amount becomes income or expense: 12.50 gives przychod 12.50 and rozchod
            // 0, while -7.30 gives przychod 0 and rozchod 7.30. A zero amount counts as income 0.
            if (kwota >= 0.0M)
            {
                przychod = kwota;
                rozchod = 0M;
            }
            else
            {
                przychod = 0M;
                rozchod = -kwota;
            }

            waluta = transactionData.CurrencySymbol;

            // With no counterparty account, rachunekNr stays empty and IBAN stays false; otherwise
            // the flag comes from the KasaBank number check.
            if (transactionData.CustomerAccountNumber != null)
            {
                rachunekNr = transactionData.CustomerAccountNumber.Number;
                IBAN = Context.KasaBank.CzyNumerRachunkuIBANOK_bool(rachunekNr, false, false);
            }

            // The customer name is split into up to three parts. Only for Raiffeisen is the
            // customer address used when the name is empty.
            if (!string.IsNullOrEmpty(transactionData.CustomerName))
            {
                splitNazwa(transactionData.CustomerName, out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
            }
            else if (_BnkServiceID == BnkServiceID.RAIFFEISEN && !string.IsNullOrEmpty(transactionData.CustomerAddress))
            {
                splitNazwa(transactionData.CustomerAddress, out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
            }

            // Toyota Bank, CitiConnect and Raiffeisen take the booking date and every other
            // service takes the operation date; the same date feeds the range filter in
            // recordEStWy.
            var transactionDate = (_BnkServiceID == BnkServiceID.TOYOTA_BANK || _BnkServiceID == BnkServiceID.CITI_CONNECT || _BnkServiceID == BnkServiceID.RAIFFEISEN) ? transactionData.BookDate : transactionData.OperationDate;
            // Builds a year-month-day text by hand: month 3 and day 7 become 03 and 07, while the
            // year is written without padding.
            dataDokStr = transactionDate.Year.ToString() + "-" + transactionDate.Month.ToString("00") + "-" + transactionDate.Day.ToString("00");


            // Lines are joined with single spaces, and an empty first line is replaced by the next
            // one, so ["", "A", "B"] gives "A B".
            foreach (string descriptionLine in transactionData.DescriptionLines)
            {
                if (string.IsNullOrEmpty(opis))
                {
                    opis = descriptionLine;
                }
                else
                {
                    opis = opis + " " + descriptionLine;
                }
            }

            CDCIdentPrzelewuBank = transactionData.PaymentBnkID;
            ExpImpID = transactionData.PaymentAppID;

            wyciag.podmiotNazwa1 = (podmiotNazwa1 == null) ? string.Empty : podmiotNazwa1;
            wyciag.podmiotNazwa2 = (podmiotNazwa2 == null) ? string.Empty : podmiotNazwa2;
            wyciag.podmiotNazwa3 = (podmiotNazwa3 == null) ? string.Empty : podmiotNazwa3;
            wyciag.dataDok = transactionDate;
            wyciag.dataDokStr = (dataDokStr == null) ? string.Empty : dataDokStr;
            wyciag.rachunekNr = (rachunekNr == null) ? string.Empty : rachunekNr;
            wyciag.IBAN = IBAN;
            wyciag.waluta = (waluta == null) ? string.Empty : waluta;
            wyciag.przychod = przychod;
            wyciag.rozchod = rozchod;
            // opis is copied as built, while CDCOpis gets the same text with null turned into
            // empty.
            wyciag.opis = opis;
            // Every line built here is flagged as coming from the bank service and is never marked
            // as split payment.
            wyciag.CDC = true;
            wyciag.CDCIdentPrzelewuBank = (CDCIdentPrzelewuBank == null) ? string.Empty : CDCIdentPrzelewuBank;
            wyciag.CDCOpis = (opis == null) ? string.Empty : opis;
            wyciag.CDCSEPAInfoZlec = CDCSEPAInfoZlec;
            wyciag.CDCSEPAInfoPierwZlec = CDCSEPAInfoPierwZlec;
            wyciag.CDCSEPAInfoFinalOdb = CDCSEPAInfoFinalOdb;

            wyciag.ExpImpID = (ExpImpID == null) ? string.Empty : ExpImpID;
            wyciag.splitPay = false;
            wyciag.splitPayZapisVAT = false;

            return wyciag;
        }

        /// <summary>
        /// Dzieli nazwe(tekst) na nazwa1, nazwa2, nazwa3 bez przecinania slow, tj. szuka ostatniej spacji.
        /// </summary>
        /// <param name="nazwa"></param>
        /// <param name="nazwa1"></param>
        /// <param name="nazwa2"></param>
        /// <param name="nazwa3"></param>
        private void splitNazwa(string nazwa, out string nazwa1, out string nazwa2, out string nazwa3)
        {
            // All three outputs start empty, so an empty input yields three empty strings. Only
            // text longer than 50 characters spreads into nazwa2, and only a remainder longer than
            // 50 spreads into nazwa3. Sub is called with offsets 0, 50 and 100 and with length 50.
            nazwa1 = nazwa2 = nazwa3 = string.Empty;

            if (!string.IsNullOrEmpty(nazwa))
            {
                nazwa1 = nazwa;
                if (nazwa1.Length > 50)
                {
                    nazwa1 = nazwa1.Sub(0, 50);
                    nazwa2 = nazwa.Sub(50);
                    if (nazwa2.Length > 50)
                    {
                        nazwa2 = nazwa2.Sub(0, 50);
                        nazwa3 = nazwa.Sub(100, 50);
                    }
                }
            }
        }

        #endregion Private methods
    }
}
