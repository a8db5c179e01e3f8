/*
 * Fetches available and booked balances from bank web services for the registers selected in a
 * table and writes each outcome back into that table's rows. The caller fills
 * LoadedRegistersDataTable and SelectedRegistersIds, then calls GetAccountsBalances, which
 * initializes the base objects and walks the rows in order. For each selected row that uses
 * web-service exchange and has a non-zero bank service id, getAccounts opens the register and its
 * bank format and sends one request. The result methods then set CDCSaldoDost, CDCSaldoZaks,
 * CDCWaluta, CDCKomunikat and CDCPobrano, where 1 marks success and -1 failure. _registerTokens
 * lives for one run and is shared between rows through the login step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using BnkService;
using CDNConfig;
using OP_KASBOLib;
using CDNBase;
using CDNHlmn;
using ADODB;
using Optima.Common.Enums;
using Optima.Common.Logic.Log;


namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Each row is read through BRa_BRaID, CDCTypSerwisuBankowego, CDCBnkServiceID, BRa_RachunekNr
    /// and BRa_IBAN, so the loaded table must contain these columns.
    /// </summary>
    public class GetAccounts : BnkServicesBase
    {
        #region Fields

        /// <summary>
        /// Logger wykorzystywany do rejestrowania informacji o błędach.
        /// </summary>
        static readonly log4net.ILog _ExceptionLogger = log4net.LogManager.GetLogger(typeof(GetAccounts));

        /// <summary>
        /// Tabela z pobranymi rejestrami.
        /// </summary>
        public DataTable LoadedRegistersDataTable;

        /// <summary>
        /// Lista z id'kami zaznaczonych rejestrów w tabeli.
        /// </summary>
        public List<int> SelectedRegistersIds;

        /// <summary>
        /// Słownik z tokenami rejestrów używanymi w procesie.
        /// </summary>
        private Dictionary<int, string> _registerTokens;

        #endregion Fields

        #region constructor
        /// <summary> Konstruktor </summary>
        /// <param name="_context"></param>
        public GetAccounts(OptimaContext _context) : base(_context) { } 
        #endregion

        #region Public

        public void GetAccountsBalances(ILog log, BnkServicesHandlersGroup handlers)
        {
            try
            {
                // _log is set before Initialize so that an initialization failure can be written
                // to it.
                _log = log;
                //Inicjalizacja
                Initialize();
                // Counts all loaded rows, not only the selected ones. An empty table ends the run
                // with an info entry, and the outer finally still disposes.
                int rowsNumber = this.LoadedRegistersDataTable.Rows.Count;
                if (rowsNumber == 0)
                {
                    this._log?.Append(Optima.Common.Logic.Log.EventType.Info, Resources.CashAndBankResources.cdcBnkGetAccountsBrakZaznaczonychRejestrow);
                    return;
                }

                // A new dictionary is created on each run, so tokens from an earlier call are not
                // carried over; setGetAccountsRequest passes it by ref to the login step.
                _registerTokens = new Dictionary<int, string>();

                #region Get balances
                _log?.OpenLevel(Resources.CashAndBankResources.cdcBnkGetAccountsPobieranie);
                try
                {
                    // Rows are visited in table order, and Contains does a linear scan of the
                    // selected ids for each row.
                    for (int i = 0; i <= rowsNumber - 1; i++)
                    {
                        DataRow row = LoadedRegistersDataTable.Rows[i];
                        int registerId = Convert.ToInt32(row["BRa_BRaID"]);
                        if (SelectedRegistersIds.Contains(registerId))
                        {
                            // Only rows whose service type equals BnkWebservice are sent; other
                            // rows are skipped silently and keep their values.
                            bool isBnkExchange = Convert.ToInt32(row["CDCTypSerwisuBankowego"]) == (int) BnkExchangeFormatType.BnkWebservice;
                            if (!isBnkExchange)
                                continue;

                            //Definicja banku i danych bankowych
                            var bnkID = Convert.ToInt32(row["CDCBnkServiceID"]);
                            // A selected direct-exchange row with no bank service id is skipped,
                            // and the rows after it are still processed.
                            if (bnkID == 0)
                                continue;

                            // getAccounts catches its own errors and records them on the row, so
                            // one failing register does not stop the loop.
                            getAccounts(row, handlers);
                            // A stop request from the log is honoured only between registers,
                            // after the current one has finished.
                            if (_log != null && _log.StopRequested)
                                break;
                        }
                    }
                    return;
                }
                finally
                {
                    // Closes the level opened above on both the normal return and an exception.
                    _log?.CloseLevel();
                }
                #endregion Get balances
            }
            finally
            {
                // Runs on every path, including the early return for an empty table.
                Dispose();
            }
        }

        #endregion Public

        #region Overrited methods

        /// <summary>
        /// Inicjalizator
        /// </summary>
        protected override void Initialize()
        {
            // Only the base setup runs here. Failures are logged with the message and rethrown, so
            // GetAccountsBalances still disposes and the caller receives the exception.
            try
            {
                base.Initialize();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_ExceptionLogger, _log, string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsBladInicjalizacji, ex.Message), ex);
                throw;
            }
        }

        #endregion Overrited methods

       
        #region Private methods

        /// <summary>
        /// Handles one register row by opening its objects and sending one balance request. It
        /// records a failure on the row for cancellation, a failed call or an exception, and the
        /// result mapping decides the rest.
        /// </summary>
        private void getAccounts(DataRow row, BnkServicesHandlersGroup handlers)
        {
            #region Try initialize next bank
            int registerId = 0;
            IRachunek r = null;
            string registerName = "";
            IBnkFormatWym bnkFormaticnWszyst = null;
            BnkServiceID bnkServiceID = BnkServiceID.NONE;
            // Errors while opening the register, format or service are logged but not rethrown.
            // The steps below then run with whatever was assigned, and any exception there is
            // caught and recorded on the row.
            try
            {
                registerId = Convert.ToInt32(row["BRa_BRaID"]);
                r = (IRachunek)_session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + registerId.ToString());
                // registerName labels each log entry for this row and stays empty if the register
                // could not be opened.
                registerName = "Rejestr [" + r.Akronim + "]";
                // The exchange format comes from the register's bank, not from the row. The
                // service id taken from it drives the CitiConnect token handling, while the
                // request takes its own id from the row column.
                bnkFormaticnWszyst = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + r.Bank.Format.ToString());

                _bnkService = _bnkServicesCommonTools.GetBnkService(bnkFormaticnWszyst);
                bnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(bnkFormaticnWszyst);

                // _bnkServicesDedicatedTools is shared state that setGetAccountsRequest reads for
                // the PKO BP check, so it must be set before that call.
                _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(bnkFormaticnWszyst);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_ExceptionLogger, _log,
                    string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsBladPobieraniaSaldRejestru, registerName, ex.Message), ex);
            }
            #endregion Try initialize next bank

            // This level is closed in the finally at the end of the method on every path.
            _log?.OpenLevel(string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsPobieranieSaldaRejestru, registerName));
            string errorPoint = Resources.CashAndBankResources.cdcBnkGetAccountsPobieranieSaldaRejestruBlad;
            GetAccountsResponse getAccountsResponse = null;
            try
            {
                // przygotuj Requesta
                GetAccountsRequest getAccountsRequest = setGetAccountsRequest(row, r, bnkFormaticnWszyst, handlers);
                // Null means no login data was obtained; the row gets the cancel message and
                // status -1.
                if (getAccountsRequest == null)
                {
                    LogHelper.LogError(_ExceptionLogger, _log, string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsSaldaNieZostalyPobrane_Anulowanie, registerName), null);
                    row["CDCKomunikat"] = string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsCancel);
                    row["CDCPobrano"] = -1;
                    return;
                }

                //Restore tokena
                if (bnkServiceID == BnkServiceID.CITI_CONNECT)
                {
                    // For CitiConnect a valid token is fetched before sending; unlike the history
                    // download, there is no file-import case to exclude.
                    getAccountsRequest.LoginData.Session.Token = CitiConnectTools.GetValidCitiToken(getAccountsRequest.EndpointAddress, getAccountsRequest.LoginData.ClientID, getAccountsRequest.LoginData.Password);
                }

                //Request - Do przygotowania ewentualnych rzeczy przed wysłaniem requesta
                BeforeSendAnyRequest(bnkServiceID, getAccountsRequest);

                //Pobierz dane
                getAccountsResponse = requestGetAccounts(getAccountsRequest);

                //Response - Do zapis tokena i ewentualnych rzeczy po wysłaniu requesta
                AfterSendAnyRequest(bnkServiceID, getAccountsRequest, getAccountsResponse.Session);

                // A non-empty token returned by CitiConnect is stored together with the endpoint
                // and the login data.
                if (bnkServiceID == BnkServiceID.CITI_CONNECT)
                {
                    //Aktualizacja danych o tokenie
                    if (!string.IsNullOrEmpty(getAccountsResponse.Session.Token))
                    {
                        CitiConnectTools.AddOrUpdateCitiLogin(new CitiLoginData(getAccountsRequest.EndpointAddress,
                                                                                 getAccountsRequest.LoginData,
                                                                                 getAccountsResponse.Session.Token));
                    }
                }

                #region Analise response
                //Analizuj wynik
                if (getAccountsResponse.RequestSentOK == false)
                {
                    // A failure of the whole call is recorded on the row with the service
                    // description and ends the handling of this register.
                    string errorMessageDescription = getAccountsResponse.ErrorMessageDescription;
                    LogHelper.LogError(_ExceptionLogger, _log, string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsSaldaNieZostalyPobrane_Blad, registerName, errorMessageDescription), null);
                    row["CDCKomunikat"] = string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsBlad, errorMessageDescription);
                    row["CDCPobrano"] = -1;
                    return;
                }
                //Analizuj wyniki pochodzące od banku
                foreach (GetAccountsOneMessageResponse getAccountsOneMessageResponse in getAccountsResponse.GetAccountsOneMessageResponses)
                {
                    // Per-message failures are only logged here; przypisanieWynikuDoRejestru fills
                    // the row afterwards.
                    if (getAccountsOneMessageResponse.RequestSentOK == false)
                    {
                        string errorMessageDescription = getAccountsOneMessageResponse.ErrorMessageDescription;
                        LogHelper.LogError(_ExceptionLogger, _log, string.Format(errorPoint, errorMessageDescription), null);
                    }
                    if (string.IsNullOrEmpty(getAccountsOneMessageResponse.AdditionalMessage) == false)
                    {
                        // Additional bank text goes to the log4net logger, not to _log.
                        _ExceptionLogger.Info(getAccountsOneMessageResponse.AdditionalMessage);
                    }
                }
                #endregion Analise response

                // Przypisanie danych
                przypisanieWynikuDoRejestru(getAccountsResponse, r, registerName, row);
                return;
            }
            catch (Exception ex)
            {
                // Any exception while building, sending or reading the request stores its message
                // in the row with status -1 and is not rethrown.
                row["CDCKomunikat"] = string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsBlad, ex.Message);
                row["CDCPobrano"] = -1;
                LogHelper.LogError(_ExceptionLogger, _log, string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsSaldaNieZostalyPobrane_Blad, registerName, ex.Message), ex);
                return;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Uses only the first account of the first message, and only when that message succeeded
        /// and the account reports AccountGetOK; anything else goes to anyAccountBalancesSet.
        /// </summary>
        private void przypisanieWynikuDoRejestru(GetAccountsResponse getAccountsResponse, IRachunek r, string registerName, DataRow row)
        {
            if (getAccountsResponse.GetAccountsOneMessageResponses != null &&
                getAccountsResponse.GetAccountsOneMessageResponses.Count > 0 &&
                getAccountsResponse.GetAccountsOneMessageResponses[0].RequestSentOK &&
                getAccountsResponse.GetAccountsOneMessageResponses[0].Accounts != null &&
                getAccountsResponse.GetAccountsOneMessageResponses[0].Accounts.Count > 0 &&
                getAccountsResponse.GetAccountsOneMessageResponses[0].Accounts[0].AccountGetOK)
            {
                GetAccountsResponseAccountData product = getAccountsResponse.GetAccountsOneMessageResponses[0].Accounts[0];

                //Waluta rejestru
                if (string.IsNullOrEmpty(product.AccountCurrency))
                {
                    // An empty currency from the bank is replaced by the symbol of the register's
                    // own currency before it is written.
                    product.AccountCurrency = ((CDNHeal.IWaluta)r.Waluta).Symbol;
                }

                // The two flags choose among four outcomes: both balances, only the available one,
                // only the booked one, or neither. Only the last case marks the row -1, and a
                // balance that was not received leaves its column unchanged.
                if (product.AccountAvlbGetOK && product.AccountBookGetOK)
                {
                    row["CDCSaldoDost"] = product.AccountAvlb;
                    row["CDCSaldoZaks"] = product.AccountBook;
                    row["CDCWaluta"] = product.AccountCurrency;
                    row["CDCKomunikat"] = Resources.CashAndBankResources.cdcBnkGetAccountsPobranoObaSalda;
                    row["CDCPobrano"] = 1;
                    return;
                }
                else if (product.AccountAvlbGetOK && !product.AccountBookGetOK)
                {
                    row["CDCSaldoDost"] = product.AccountAvlb;
                    row["CDCWaluta"] = product.AccountCurrency;
                    row["CDCKomunikat"] = Resources.CashAndBankResources.cdcBnkGetAccountsPobranoTylkoSaldoDostepne;
                    row["CDCPobrano"] = 1;
                    return;
                }
                else if (!product.AccountAvlbGetOK && product.AccountBookGetOK)
                {
                    row["CDCSaldoZaks"] = product.AccountBook;
                    row["CDCWaluta"] = product.AccountCurrency;
                    row["CDCKomunikat"] = Resources.CashAndBankResources.cdcBnkGetAccountsPobranoTylkoSaldoZaksiegowane;
                    row["CDCPobrano"] = 1;
                    return;
                }
                else if (!product.AccountAvlbGetOK && !product.AccountBookGetOK)
                {
                    row["CDCKomunikat"] = Resources.CashAndBankResources.cdcBnkGetAccountsNiePobranoBrakWOdpowiedzi;
                    row["CDCPobrano"] = -1;
                    return;
                }

            }
            else
            {
                // This branch is also reached when the first message succeeded but has no usable
                // first account.
                anyAccountBalancesSet(getAccountsResponse, registerName, row);
            }
        }

        private void anyAccountBalancesSet(GetAccountsResponse getAccountsResponse, string registerName, DataRow row)
        {
            // Checks run in order: no reply, failed reply, no messages, then per-message errors.
            // Each of the first three marks the row failed.
            if (getAccountsResponse == null)
            {
                errorWithAccountBalances(registerName, row);
                return;
            }
            else if (getAccountsResponse.RequestSentOK == false)
            {
                errorWithAccountBalances(registerName, row, getAccountsResponse.ErrorMessageDescription);
                return;
            }
            else if (getAccountsResponse.GetAccountsOneMessageResponses == null ||
                getAccountsResponse.GetAccountsOneMessageResponses.Count == 0)
            {
                errorWithAccountBalances(registerName, row);
                return;
            }
            else if (getAccountsResponse.GetAccountsOneMessageResponses != null)
            {
                // Each message with errors overwrites CDCKomunikat, so the last such message
                // decides the row text. If no message yields an error, the row is left as it was.
                foreach (GetAccountsOneMessageResponse getAccountsOneMessageResponse in getAccountsResponse.GetAccountsOneMessageResponses)
                {
                    List<string> errors = errorsFromAccountBalances(getAccountsOneMessageResponse);
                    if (errors?.Count > 0)
                    {
                        if (errors.Count == 1)
                        {
                            //pojedynczy blad
                            errorWithAccountBalances(registerName, row, errors[0]);
                        }
                        else
                        {
                            //lista bledow
                            errorWithAccountBalancesFromListOfErrors(registerName, row, errors);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A failed message gives a one-item list with its description. Otherwise descriptions are
        /// collected, in account order, from every account that has at least one error code.
        /// </summary>
        private List<string> errorsFromAccountBalances(GetAccountsOneMessageResponse getAccountsOneMessageResponse)
        {
            if (getAccountsOneMessageResponse.RequestSentOK == false)
            {
                return new List<string> { getAccountsOneMessageResponse.ErrorMessageDescription };
            }
            else
            {
                List<string> listOfErrorDescriptions = new List<string>();
                foreach (GetAccountsResponseAccountData product in getAccountsOneMessageResponse.Accounts)
                {
                    if (product.ErrorsMessageCodes?.Count > 0)
                    {
                        var errorDescriptions = product.ErrorsMessageDescriptions;
                        // Loops over the number of descriptions, not codes, so an account with two
                        // codes and one description adds one entry.
                        for (int j = 0; j < errorDescriptions.Count; j++)
                        {
                            listOfErrorDescriptions.Add(errorDescriptions?[j]);
                        }
                    }
                }
                return listOfErrorDescriptions;
            }
        }

        /// <summary>
        /// error defaults to empty, so callers without a description still log and format the
        /// message, with an empty detail.
        /// </summary>
        private void errorWithAccountBalances(string registerName, DataRow row, string error ="")
        {
            LogHelper.LogError(_ExceptionLogger, _log, string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsSaldaNieZostalyPobrane_Blad, registerName, error), null);
            row["CDCKomunikat"] = string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsBlad, error);
            row["CDCPobrano"] = -1;
        }

        /// <summary>
        /// Logs each error inside its own nested level and joins them with spaces for the row, so
        /// ["E1", "E2"] gives "E1 E2".
        /// </summary>
        private void errorWithAccountBalancesFromListOfErrors(string registerName, DataRow row, List<string> errors)
        {
            string message = string.Empty;
            bool flg = true;
            try
            {
                _log?.OpenLevel(string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsSaldaNieZostalyPobraneListaBledow, registerName));
                foreach (string error in errors)
                {
                    LogHelper.LogError(_ExceptionLogger, _log, error, null);
                    if (flg)
                    {
                        message = error;
                        flg = false;
                    }
                    else
                    {
                        message = message + " " + error;
                    }
                }
                return;
            }
            finally 
            {
                // The row text and status -1 are written in finally, so they are set even if
                // logging throws.
                _log?.CloseLevel();
                row["CDCKomunikat"] = string.Format(Resources.CashAndBankResources.cdcBnkGetAccountsListaBledow, message);
                row["CDCPobrano"] = -1;
            }
        }

        /// <summary>
        /// Builds the balance request for one row and returns null only when login data cannot be
        /// obtained.
        /// </summary>
        private GetAccountsRequest setGetAccountsRequest(DataRow row, IRachunek r, IBnkFormatWym bnkFormat, BnkServicesHandlersGroup handlers)
        {
            GetAccountsRequest getAccountsRequest = new GetAccountsRequest();

            #region Basic params
            // The service id is read from the row's CDCBnkServiceID, which GetAccountsBalances has
            // already checked to be non-zero.
            getAccountsRequest.BnkServiceID = (BnkServiceID)Convert.ToInt32(row["CDCBnkServiceID"]);
            getAccountsRequest.EndpointAddress = _bnkServicesCommonTools.GetBnkServiceEndpointAddres(bnkFormat);
            // _registerTokens is passed by ref so the login step can read and add the tokens kept
            // for this run across rows.
            getAccountsRequest.LoginData = SetBnkLoginDataForGetAccounts(r, bnkFormat, getAccountsRequest.EndpointAddress, getAccountsRequest.BnkServiceID, handlers, ref _registerTokens, SessionToken);
            if (getAccountsRequest.LoginData == null)
                return null;

            // Exchange files and log files share one folder, each with its own saving mode.
            getAccountsRequest.SaveExchangeFiles = _saveExchangeFilesMode;
            getAccountsRequest.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
            getAccountsRequest.SaveLogFiles = _saveLogFilesMode;
            getAccountsRequest.LogFilesFolder = _sxchangeAndLogFilesFolderPath;
            #endregion Basic params

            getAccountsRequest.AccountNumbers = new List<AccountNumber>();

            #region RachunekNr
            // The account number and IBAN flag come from the row columns; PKO BP also needs the
            // country from the register's bank address.
            string accountNumber = Convert.ToString(row["BRa_RachunekNr"]);
            if (_bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.PKO_BP)
            {
                getAccountsRequest.AccountNumbers.Add(
                       PkoBpTools.CreateAccountNumber(accountNumber, ((CDNHeal.IAdres)r.Bank.Adres).Kraj, Context));
            }
            else
            {
                // A non-zero BRa_IBAN selects the IBAN format and zero selects NRB.
                bool isIBAN = Convert.ToInt32(row["BRa_IBAN"]) != 0;
                var accNo = new AccountNumber(accountNumber, isIBAN ? AccountNumberFormat.IBAN : AccountNumberFormat.NRB);
                getAccountsRequest.AccountNumbers.Add(accNo);
            }
            #endregion RachunekNr

            return getAccountsRequest;
        }

        /// <summary>
        /// Sends through the service that getAccounts chose for this row, passing RunOnRDPClient
        /// on.
        /// </summary>
        private GetAccountsResponse requestGetAccounts(GetAccountsRequest getAccountsRequest)
        {
            return _bnkService.GetAccounts(getAccountsRequest, RunOnRDPClient);
        }

        #endregion Private methods

    }
}
