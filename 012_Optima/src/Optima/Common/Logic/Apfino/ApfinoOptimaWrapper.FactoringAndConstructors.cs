/*
 * Links Optima sales documents to the Apfino factoring service: it checks whether a factoring
 * account exists, fetches the funding conditions for an invoice, submits the invoice for funding,
 * then saves the document and records the operation. Each private request method builds a new
 * ApfinoServiceWrapperFactoring from the shared secret, client ID, HTTP client and access token.
 * In finally it copies the client and token back into the fields, so the next wrapper reuses them.
 * The ApfinoStatFakt flag stops requests for invoices already rejected (2) or funded (1), and
 * service outcomes update that flag. Only SaveDocument writes the flags to the database.
 */
using ApfinoService.Errors;
using ApfinoService.Factoring;
using ApfinoService.Model;
using ApfinoService.Wrapper.Factoring;
using log4net;
using Optima.Common.Logic.Resources;
using System;

namespace Optima.Common.Logic.Apfino
{
    public partial class ApfinoOptimaWrapper
    {
        /// <summary>
        /// Chooses the access token that the first constructor installs: RealWork starts with an
        /// empty token, and NoAccount also leaves the secret and client ID empty.
        /// </summary>
        public enum MockAccountType { NoAccount, NoContracts, FactoringOnly, DebtcollectionOnly, FactoringAndDebtcollection, RealWork };

        public enum OptimaTransferType : int { TypeApfinoInvoice = 302 };


        public ApfinoService.Wrapper.Model.ApfinoServiceState GetFactoringServiceState(bool _showWaitWindow)
        {
            ApfinoService.Wrapper.Model.ApfinoServiceState result = null;

            if (_showWaitWindow)
            {
                // The work runs as a callback inside the wait window, so any exception is held
                // here and thrown again after the window closes. The caller then sees a failure
                // whether or not the window was shown.
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontaFaktoringuApfino,
                    () =>
                    {
                        try
                        {
                            result = FetchFactoringServiceState();
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                        }
                    }
                );
                if (exception != null)
                    throw exception;
            }
            else
                result = FetchFactoringServiceState();

            return result;
        }

        /// <summary>
        /// Reuses the shared client and token, and because tryRefreshExpiredTokens is false the
        /// wrapper is told not to refresh an expired token.
        /// </summary>
        private ApfinoService.Wrapper.Model.ApfinoServiceState FetchFactoringServiceState()
        {
            var wrapper = new ApfinoServiceWrapperFactoring(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, useCFCRestApiIdsIfSet: true, tryRefreshExpiredTokens: false);
            try
            {
                return wrapper.GetFactoringServiceState();
            }
            finally
            {
                // Runs even when the call throws, so a client or token the wrapper set up is kept
                // for later wrappers.
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// The out values default to OK and empty strings. The result is null whenever the status
        /// is not OK, and also when the service reports Success false.
        /// </summary>
        public FundingConditionsResponse GetFundingConditions(CDNHlmn.DokumentHaMag _dokumentHaMag, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, out string _pdfFile, out string _fileId, bool _showWaitWindow)
        {
            FundingConditionsResponse result = null;
            ApfinoInvoiceOperationStatus status = ApfinoInvoiceOperationStatus.OK;
            string pdfFile = "", fileId = "";

            if (_showWaitWindow)
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieWarunkowFinansowaniaFaktury,
                    () =>
                    {
                        try
                        {
                            result = RequestFundingConditions(_dokumentHaMag, out status, out pdfFile, out fileId);
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                        }
                    }
                );
                if (exception != null)
                    throw exception;
            }
            else
                result = RequestFundingConditions(_dokumentHaMag, out status, out pdfFile, out fileId);

            _apfinoInvoiceOperationStatus = status;
            _pdfFile = pdfFile;
            _fileId = fileId;
            return result;
        }

        private FundingConditionsResponse RequestFundingConditions(CDNHlmn.DokumentHaMag _dokumentHaMag, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, out string _pdfFile, out string _fileId)
        {
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
            _pdfFile = _fileId = "";
            // Flag 2 means rejected and 1 means already funded; in both cases the method returns
            // at once without contacting the service.
            if (_dokumentHaMag.ApfinoStatFakt == 2)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                return null;
            }
            else if (_dokumentHaMag.ApfinoStatFakt == 1)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                return null;
            }
            var wrapper = new ApfinoServiceWrapperFactoring(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, useCFCRestApiIdsIfSet: true, tryRefreshExpiredTokens: false);
            try
            {
                // Maps the document for a factoring action and sends its PDF as base64;
                // GetInvoicePdfBase64 fills _pdfFile.
                Invoice invInfo = MapInvoice(_dokumentHaMag, ActionType.Factoring);
                string pdf = GetInvoicePdfBase64(_dokumentHaMag, out _pdfFile);

                FundingConditionsResponse result = wrapper.GetFundingConditions(invInfo, pdf);
                // The file ID is read from the mapped invoice after the service call, and the
                // caller passes it on to FundInvoice.
                _fileId = invInfo.FileId;
                // A failed response yields null while the status stays OK, so callers must check
                // the result and not only the status.
                if (result.Success == false)
                    return null;
                return result;
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return null;
            }
            catch (ApfinoTimeoutException) //brak połączenia internetowego, serwer poza zasięgiem, błędne hosty w konfiguracji, błędny protokół (http)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return null;
            }
            catch (CfcFactoringFundingConditionsNoCounterpartyException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoCounterparty;
                return null;
            }
            catch (CfcFactoringFundingConditionsRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                // Marks the rejection on the document, so later requests stop before calling the
                // service once the document is saved.
                _dokumentHaMag.ApfinoStatFakt = 2;
                return null;
            }
            catch (CfcFactoringFundingConditionsFundedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                // The service reports the invoice as already funded, so the document gets the same
                // funded and sync flags that a successful FundInvoice sets.
                _dokumentHaMag.ApfinoStatFakt = 1;
                _dokumentHaMag.ApfinoStatSync = 1;
                return null;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Sends the amount and the file ID from GetFundingConditions. Status and exception
        /// handling follow the same wait-window pattern as GetFundingConditions.
        /// </summary>
        public bool FundInvoice(CDNHlmn.DokumentHaMag _dokumentHaMag, decimal _fundingAmount, string _fileId, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            bool result = false;
            ApfinoInvoiceOperationStatus status = ApfinoInvoiceOperationStatus.OK;

            if (_showWaitWindow)
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPrzekazywanieFakturyDoFinansowania,
                    () =>
                    {
                        try
                        {
                            result = RequestFunding(_dokumentHaMag, _fundingAmount, _fileId, out status);
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                        }
                    }
                );
                if (exception != null)
                    throw exception;
            }
            else
                result = RequestFunding(_dokumentHaMag, _fundingAmount, _fileId, out status);
            _apfinoInvoiceOperationStatus = status;
            return result;
        }

        private bool RequestFunding(CDNHlmn.DokumentHaMag _dokumentHaMag, decimal _fundingAmount, string _fileId, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
            // Repeats the flag check from RequestFundingConditions, so an invoice marked rejected
            // or funded is never submitted again.
            if (_dokumentHaMag.ApfinoStatFakt == 2)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                return false;
            }
            else if (_dokumentHaMag.ApfinoStatFakt == 1)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                return false;
            }
            var wrapper = new ApfinoServiceWrapperFactoring(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, useCFCRestApiIdsIfSet: true, tryRefreshExpiredTokens: false);
            try
            {
                FundingRequest data = new FundingRequest();
                // The service identifies the invoice by the document ID as text, for example ID
                // 1234 becomes "1234".
                data.InvoiceId = Convert.ToString(_dokumentHaMag.ID);
                data.FundingAmount = _fundingAmount;
                data.FileId = _fileId;
                bool result = wrapper.FundInvoice(data);
                // Flags change only on success; a false result with no exception leaves them
                // unchanged and the status OK.
                if (result)
                {
                    _dokumentHaMag.ApfinoStatFakt = 1;
                    _dokumentHaMag.ApfinoStatSync = 1;
                }
                return result;
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return false;
            }
            catch (ApfinoTimeoutException) //brak połączenia internetowego, serwer poza zasięgiem, błędne hosty w konfiguracji, błędny protokół (http)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return false;
            }
            catch (CfcFactoringFundingRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                _dokumentHaMag.ApfinoStatFakt = 2;
                return false;
            }
            catch (CfcFactoringFundingFundedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                _dokumentHaMag.ApfinoStatFakt = 1;
                _dokumentHaMag.ApfinoStatSync = 1;
                return false;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }


        /// <summary>
        /// Starts with empty credentials and token, then fills them according to the mock account
        /// type.
        /// </summary>
        public ApfinoOptimaWrapper(OptimaContext _optimaContext, MockAccountType _mockAccountType = MockAccountType.RealWork)
        {
            ApfinoSecret = string.Empty;
            ApfinoClientID = string.Empty;
            accessToken = string.Empty;
            optimaContext = _optimaContext;
            accountOfficeHelper = new AccountOfficeHelper(optimaContext);


            this.Tester = new Tester();

            // With NoAccount the credentials stay empty, so ExchangeKeyFilled returns false; every
            // other type loads the stored connection details.
            if (_mockAccountType == MockAccountType.NoAccount)
            {
                ApfinoSecret = @"";
                ApfinoClientID = @"";
            }
            else
            {
                LoadCurrentConnectionDetails();
            }

            // Non-RealWork types get a fixed token from GetMockAccountToken, and NoAccount maps to
            // an empty one.
            if (_mockAccountType == MockAccountType.RealWork)
            {
                accessToken = string.Empty;
            }
            else
            {
                accessToken = GetMockAccountToken(_mockAccountType);
            }
        }

        /// <summary>
        /// Takes the credentials directly instead of loading stored details, and always starts with
        /// an empty token.
        /// </summary>
        public ApfinoOptimaWrapper(OptimaContext _optimaContext, string _apfinoSecret, string _apfinoClientID)
        {
            ApfinoSecret = string.Empty;
            ApfinoClientID = string.Empty;
            accessToken = string.Empty;
            optimaContext = _optimaContext;
            accountOfficeHelper = new AccountOfficeHelper(optimaContext);

            this.ApfinoSecret = _apfinoSecret;
            this.ApfinoClientID = _apfinoClientID;

            accessToken = string.Empty;
        }

        /// <summary>
        /// Any type without its own case, RealWork included, falls to default and gets an empty
        /// token.
        /// </summary>
        private string GetMockAccountToken(MockAccountType mockAccountType)
        {
            switch (mockAccountType)
            {
                case MockAccountType.NoAccount:
                    return "";
                case MockAccountType.NoContracts:
                    return @"<NO_CONTRACTS_TEST_ACCESS_TOKEN>";
                case MockAccountType.FactoringOnly:
                    return @"<FACTORING_ONLY_TEST_ACCESS_TOKEN>";
                case MockAccountType.DebtcollectionOnly:
                    return @"<DEBTCOLLECTION_ONLY_TEST_ACCESS_TOKEN>";
                case MockAccountType.FactoringAndDebtcollection:
                    return @"<FACTORING_AND_DEBTCOLLECTION_TEST_ACCESS_TOKEN>";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Checks the key against the company NIP from the given context; the out values are
        /// cleared before the check.
        /// </summary>
        public static bool VerifyExchangeKey(string _exchangeKey, OptimaContext _optimaContext, out string _secret, out string _clientID)
        {
            _secret = _clientID = "";
            return ApfinoService.Wrapper.ApfinoServiceWrapperBase.VerifyExchangeKey(_exchangeKey, CompanyNip(_optimaContext), out _secret, out _clientID, useCFCRestApiIdsIfSet: true);
        }

        public static bool ApfinoVisible(OptimaContext _optimaContext)
        {
            // Hidden when the ConfigAccess.OOddzialowa setting is true.
            return !_optimaContext.ConfigAccess.OOddzialowa;
        }

        public static bool ApfinoEnabled(OptimaContext _optimaContext)
        {
            // Disabled when the user is logged in read-only mode.
            return !_optimaContext.LoginData.ReadOnlyMode;
        }

        /// <summary>
        /// Every exception, including one from a null state, goes to HandleApfinoException with the
        /// silent flag, and the method then returns false.
        /// </summary>
        public bool HasFactoringAccount(bool _silentMode = true)
        {
            bool hasAccount = false;
            try
            {
                var state = GetFactoringServiceState(false);
                hasAccount = state.accountExists;
            }
            catch (Exception ex)
            {
                HandleApfinoException(ex, optimaContext, _silentMode);
            }
            return hasAccount;
        }

        public bool ExchangeKeyFilled()
        {
            // Both the client ID and the secret must be non-empty.
            return !String.IsNullOrEmpty(ApfinoClientID) && !String.IsNullOrEmpty(ApfinoSecret);
        }

        /// <summary>
        /// Saves the document session, then writes an operation register entry labelled by the
        /// action type. Failures in either step are logged and not thrown.
        /// </summary>
        public void SaveDocument(CDNHlmn.DokumentHaMag _dokumentHaMag, ActionType _actionType)
        {
            bool saved = false;
            string alertStr = "";
            string errStr = "";

            // Action types other than these three leave both labels empty.
            if (_actionType == ActionType.Factoring)
            {
                alertStr = "faktoring";
                errStr = "faktoringu";
            }
            else if (_actionType == ActionType.Debtcollection)
            {
                alertStr = "windykacja";
                errStr = "windykacji";
            }
            if (_actionType == ActionType.TransferInvoices)
            {
                alertStr = "synchronizacja";
                errStr = "synchronizacji";
            }
            try
            {
                // When the session is null nothing is saved, yet saved still becomes true, so the
                // register entry is still written.
                _dokumentHaMag.Session?.Save();
                saved = true;
            }
            catch (Exception ex)
            {
                logger.Error("Błąd zapisu znacznika " + errStr + " faktury", ex);
            }
            if (saved)
            {
                try
                {
                    // Adds a register entry for type 302 with operation type 2, tied to the
                    // document row by TrN_TrNID. For example, factoring on document 55 gives the
                    // description 'Apfino - faktoring' and the filter TrN_TrNID = 55.
                    optimaContext.Data.SqlUtils.ExecuteSqlQuery("cdn.RejestrOperacjiDodajEx " +
                       string.Format(@" @ObiektTyp = {0}, @ObiektSubTyp = 0, @ObiektID = 'TrN_TrNID', @ObiektNazwa = 'TrN_NumerPelny', ", (int)OptimaTransferType.TypeApfinoInvoice) +
                       string.Format(@"@OperacjaTyp = 2, @Opis = '''Apfino - {0}''', @From = 'cdn.TraNag', @Where = 'TrN_TrNID = {1}'", alertStr, _dokumentHaMag.ID),
                    false
                    );
                }
                catch (Exception ex)
                {
                    logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru faktur w związku z operacją Apfino.", ex);
                }
            }
        }

    }
}
