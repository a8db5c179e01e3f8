/*
 * Sends outgoing bank payments to a bank service's token authorization call, then records each
 * payment the bank accepted as an authorization on that payment. AuthorizePayments handles a batch
 * read through SelectedPaymentsRecordset, SqlFilter and SqlOrder, and it needs ExchangeFormatId
 * and RegisterId to be set first. AutoryzujPrzelew handles one payment and derives those ids from
 * it. Both paths build a list of ExtendedPaymentToAuthorize, send it in one request, and match the
 * response entries back by PaymentAppID against ExpImpID. They save results only when at least one
 * payment was authorized, and both release the bank service in a finally block. The fields
 * authorizationByTokenLevelType, _log, SessionToken and loginData are shared state: the
 * request-building step sets loginData, and the saving step reads it, so saving must come after
 * sending.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.Logic.CashAndBank;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using CDNBase;
using CDNMapi;
using CDNHeal;
using ADODB;
using System.Linq;
using BnkService;
using OP_KASBOLib;
using Optima.Common.Logic.Jpk;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Klasa odpowiedzialna za autoryzację przelewów poprzez usługę tokenową
    /// </summary>
    public class AuthorizePaymentsWithToken : BnkServicesBase
    {
        /// <summary>
        /// Static file logger, used alongside the operation log _log; LogHelper.LogError writes to
        /// both.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AuthorizePaymentsWithToken));

        /// <summary>
        /// Initialize loads the exchange format by this id, so AuthorizePayments callers must set
        /// it beforehand; AutoryzujPrzelew overwrites it from the payment.
        /// </summary>
        public int ExchangeFormatId;
        /// <summary>
        /// Key of the IRachunek loaded in Initialize, which is then passed to SetBnkLoginData when
        /// the request is built.
        /// </summary>
        public int RegisterId;

        /// <summary>
        /// Exchange format loaded in Initialize; it selects the bank service, the dedicated tools,
        /// the service ID and the endpoint address.
        /// </summary>
        IBnkFormatWym _bankService_IDnFormatWym;
        IRachunek _register;
        /// <summary>
        /// Set when the request is built; its UserLogin is later copied into every saved
        /// authorization record, so it is only valid after a request has been created.
        /// </summary>
        BnkService.LoginData loginData;

        #region publiczne identyfikatory

        //the string has to have a form like "BZd_Stan = 3"
        public string SqlFilter;
        /// <summary>
        /// Together with SqlFilter and SelectedPaymentsRecordset, this is passed to
        /// BnkServicesCommonTools.WczytajPrzelewyDoAutoryzacji; only the batch path reads these
        /// three fields.
        /// </summary>
        public string SqlOrder;

        /// <summary>
        /// Passed as-is to the payment loader in the batch path; the single-payment path ignores
        /// it.
        /// </summary>
        public Recordset SelectedPaymentsRecordset;

        #endregion publiczne identyfikatory

        /// <summary>
        /// Set at the start of each entry point; it feeds the request's AuthorizationByTokenLevel,
        /// the batch duplicate-authorization query, and TypAutoryzacji on saved records.
        /// </summary>
        AuthorizationByTokenLevelType authorizationByTokenLevelType;

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="_context"></param>
        public AuthorizePaymentsWithToken(OptimaContext _context) : base(_context)
        {
        }

        /// <summary>
        /// Funkcja autoryzuje przelewy.
        /// </summary>
        /// <param name="authorizationType"></param>
        public void AuthorizePayments(AuthorizationByTokenLevelType authorizationType, ILog log, BnkServicesHandlersGroup handlers)
        {
            // The try/finally makes sure Dispose releases the bank service even when Initialize
            // rethrows or a later step fails.
            try
            {
                // Stored before loading payments because CheckPaymentAuthorizationPossibility
                // already queries existing authorizations by this level.
                authorizationByTokenLevelType = authorizationType;

                _log = log;

                // Must run before the list is built: it loads the exchange format and register, so
                // SetBnkRequestPaymentData does not initialize again. An exception here propagates
                // to the caller after Dispose.
                Initialize();

                List<ExtendedPaymentToAuthorize> extendedPaymentsToAuthorize = CreateListOfExtendedPaymentsToAuthorize();
                // Null comes back when nothing was loaded, every row was rejected, or loading
                // failed; in those cases no request is sent.
                if (extendedPaymentsToAuthorize == null || extendedPaymentsToAuthorize.Count == 0) return;

                bool atLeastOnePaymentHasBeenAuthorizedSuccessfully;
                // The out flag becomes true only when a payment entry in a message that was sent
                // OK is itself authorized OK and matches a prepared payment.
                AuthorizePaymentsByTokenResponse response = AuthorizePaymentsWithTokenAfterStartingAppBnk(extendedPaymentsToAuthorize, handlers, out atLeastOnePaymentHasBeenAuthorizedSuccessfully);

                //If there was communication error or no payments has been authorized - leave
                if (response == null || !response.RequestSentOK || !atLeastOnePaymentHasBeenAuthorizedSuccessfully) return;

                // Every prepared payment is processed, not only the successful ones: rejected
                // payments get the bank's error text stored on them.
                SaveResults(extendedPaymentsToAuthorize, response);
            }
            finally
            {
                // Releases only the bank service; _session created by Initialize stays assigned.
                Dispose();
            }
        }


        /// <summary>
        /// Funkcja autoryzuje wskazany w argumencie przelew.
        /// </summary>
        public void AutoryzujPrzelew(IZdarzenieKB payment, AuthorizationByTokenLevelType authorizationByTokenLevelType, ILog log, BnkServicesHandlersGroup handlers)
        {
            try
            {
                this.authorizationByTokenLevelType = authorizationByTokenLevelType;
                _log = log;

                // Both ids are derived from the payment, so callers do not set them. Example:
                // SplitPay 0 selects Bank.Format, while any other value selects
                // Bank.FormatSplitPay.
                RegisterId = payment.Rachunek.ID;
                ExchangeFormatId = payment.SplitPay == 0 ? payment.Rachunek.Bank.Format : payment.Rachunek.Bank.FormatSplitPay;
            
                // No explicit Initialize call here: SetBnkRequestPaymentData, reached during
                // preparation, initializes because both format and register are still null. If the
                // check rejects the payment, no initialization takes place.
                List<ExtendedPaymentToAuthorize> extendedPaymentsToAuthorize = CreateListOfExtendedPaymentsToAuthorize(payment);
                if (extendedPaymentsToAuthorize == null || extendedPaymentsToAuthorize.Count == 0) return;

                bool atLeastOnePaymentHasBeenAuthorizedSuccessfully;
                AuthorizePaymentsByTokenResponse response = AuthorizePaymentsWithTokenAfterStartingAppBnk(extendedPaymentsToAuthorize, handlers, out atLeastOnePaymentHasBeenAuthorizedSuccessfully);

                //If there was communication error or no payments has been authorized - leave
                if (response == null || !response.RequestSentOK || !atLeastOnePaymentHasBeenAuthorizedSuccessfully) return;

                // The single-payment path saves the result directly instead of going through
                // SaveResults.
                _log?.OpenLevel(CashAndBankResources.cdcBnkAuthZapisywanieWyniku);

                //Single payment to save the results
                try
                {
                    // Takes the first message's first payment entry without matching by ID,
                    // because the request held exactly this one payment. The authorization record
                    // is added to the caller's payment object, and no Save is called in this
                    // method.
                    TransferAuthorizationResponseToElementaryPayment(payment, extendedPaymentsToAuthorize[0].WrappedPayment, response.AuthorizePaymentsByTokenOneMessageResponses[0].Payments[0], authorizationByTokenLevelType);
                }
                finally
                {
                    _log?.CloseLevel();
                }
            }
            finally
            {
                Dispose();
            }
        }

        #region methods called in main functions

        /// <summary>
        /// Funkcja inicjalizująca format wymiany, rachunek i usługę bankową używane w procedurze autoryzującej
        /// </summary>
        protected override void Initialize()
        {
            try
            {
                // The base class creates _session if there is none and sets _initialized.
                base.Initialize();

                // inicjujemy pola w module 
                _bankService_IDnFormatWym = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ExchangeFormatId);
                // Both objects are loaded in _session using a key filter built from the ids; for
                // example, RegisterId 7 gives the filter "BRa_BRaID=7".
                _register = (IRachunek)_session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + RegisterId);

                // The service and the dedicated tools are both chosen from the exchange format
                // loaded just above; Dispose releases _bnkService afterwards.
                _bnkService = _bnkServicesCommonTools.GetBnkService(_bankService_IDnFormatWym);
                _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(_bankService_IDnFormatWym);
            }
            catch (Exception ex)
            {
                // Logged to both logs and then rethrown, so the calling entry point aborts before
                // any payment is read.
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthBladInicjalizacji, ex.Message));
                throw;
            }
        }


        /// <summary>
        /// Funkcja wczytuje przelewy, które mają zostać autoryzowane i zapisuje dane o nich w liście
        /// zwracanej przez metodę.
        /// </summary>
        /// <returns></returns>
        List<ExtendedPaymentToAuthorize> CreateListOfExtendedPaymentsToAuthorize()
        {
            var extendedPaymentsToAuthorize  = new List<ExtendedPaymentToAuthorize>();

            // The level opened here is closed in the finally block on every exit.
            _log?.OpenLevel(CashAndBankResources.cdcBnkAuthPrzygotowaniePrzelewow);

            DataTable dataTable = null;
            try
            {
                // Returns a table whose columns BZd_BZdID, NumerOpis, BZd_Stan and BZd_Kierunek
                // are read below and in the row check.
                dataTable = BnkServicesCommonTools.WczytajPrzelewyDoAutoryzacji(false, SelectedPaymentsRecordset, SqlFilter, SqlOrder, Context, _log);
                
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    _log?.Append(EventType.Info, CashAndBankResources.cdcBnkAuthBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                int rows = dataTable.Rows.Count;
                // Declared outside the loop so the per-row catch can include a description in its
                // error message.
                string paymentDescription = string.Empty;

                for (int i = 0; i < rows; i++)
                {
                    try
                    {
                        DataRow dataRow = dataTable.Rows[i];
                        int paymentId = Convert.ToInt32(dataRow["BZd_BZdID"]);
                        string paymentNumber = Convert.ToString(dataRow["NumerOpis"]);

                        //Obtaining the payment description
                        if (!string.IsNullOrEmpty(paymentNumber))
                            paymentDescription = string.Format(CashAndBankResources.cdcPrzelewNrBra, paymentNumber);
                        else
                            paymentDescription = CashAndBankResources.cdcPrzelew;

                        //Checking whether the payment can be authorized
                        if (!CheckPaymentAuthorizationPossibility(dataRow, paymentDescription))
                            continue;

                        // Each payment is loaded in its own session, which is disposed right after
                        // preparation; the save step reloads the payment by BZdID in a new
                        // session.
                        using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
                        {
                            IZdarzenieKB payment = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + paymentId);
                            PrepareExtendedPaymentForAuthorization(payment, paymentDescription, extendedPaymentsToAuthorize);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing row is logged and skipped, and the loop goes on with the next
                        // row.
                        log.Error(ex);
                        LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthBlad1, paymentDescription, ex.Message));                        
                    }

                    //Checking whether the operation wasn't interrupted
                    if (_log != null && _log.StopRequested)
                        break;
                }

                // Rows were found, but every one was rejected by the check or failed during
                // preparation.
                if (extendedPaymentsToAuthorize.Count == 0)
                {
                    _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkAuthBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                return extendedPaymentsToAuthorize;
            }
            catch (Exception ex)
            {
                // A failure outside the per-row handling, for example in the loader, ends the
                // batch with null.
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthBladN, ex.Message), ex);
                return null;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }


        /// <summary>
        /// Single-payment counterpart of the loader. It reads the number from the object instead of
        /// a data row and runs the object overload of the check, which does not query existing
        /// authorizations.
        /// </summary>
        List<ExtendedPaymentToAuthorize> CreateListOfExtendedPaymentsToAuthorize(IZdarzenieKB payment)
        {
            var extendedPaymentsToAuthorize = new List<ExtendedPaymentToAuthorize>();

            _log?.OpenLevel(CashAndBankResources.cdcBnkAuthPrzygotowaniePrzelewu);

            string paymentDescription = string.Empty;
            try
            {
                string paymentNumber = Convert.ToString(payment.NumerOpis);

                //Obtaining the payment description
                if (!string.IsNullOrEmpty(paymentNumber))
                    paymentDescription = string.Format(CashAndBankResources.cdcPrzelewNrBra, paymentNumber);
                else
                    paymentDescription = CashAndBankResources.cdcPrzelew;

                //Checking whether the payment can be authorized
                if (!CheckPaymentAuthorizationPossibility(payment, paymentDescription))
                {
                    _log?.CloseLevel();
                    return null;
                }

                // Adds exactly one entry unless it throws, in which case the catch below returns
                // null.
                PrepareExtendedPaymentForAuthorization(payment, paymentDescription, extendedPaymentsToAuthorize);

                if (extendedPaymentsToAuthorize.Count == 0)
                {
                    _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkAuthBrakPrzelewow);
                    _log?.CloseLevel();
                    return null;
                }

                return extendedPaymentsToAuthorize;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthBladN, ex.Message), ex);
                return null;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Checks whether the payment can be authorized
        /// </summary>
        /// <param name="paymentDataRow"></param>
        /// <param name="currentPaymentDescription"></param>
        /// <returns></returns>
        public bool CheckPaymentAuthorizationPossibility(DataRow paymentDataRow, string currentPaymentDescription)
        {
            // Status comes from the loaded row; payments in Bufor or DoRealizacji state are
            // rejected below with distinct messages.
            int paymentStatus = Convert.ToInt32(paymentDataRow["BZd_Stan"]);

            //Checking whether the payment is in the buffer
            if (paymentStatus == (int)StanZdarzenia.Bufor)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_Bufor, currentPaymentDescription));
                return false;
            }

            //Checking whether the payment has been sent to the bank
            if (paymentStatus == (int)StanZdarzenia.DoRealizacji)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_NieWyslanyDoBanku, currentPaymentDescription));
                return false;
            }

            //Checking whether the payment has the correct direction
            int direction = Convert.ToInt32(paymentDataRow["BZd_Kierunek"]);
            // Only Rozchod payments can be authorized; every other direction is rejected.
            if (direction != (int)KierunekKB.Rozchod)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_NieodpowiedniKierunek, currentPaymentDescription));
                return false;
            }

            //Checking whether the payment has already been authorized by the operator
            int paymentId = Convert.ToInt32(paymentDataRow["BZd_BZdID"]);
            // Returns 1 when this payment already has an authorization by the current operator at
            // the same level type. Example: an existing row for payment 15, operator 3 and the
            // same type rejects it, while a different operator or level type passes.
            string sql = $@"IF EXISTS(SELECT * FROM cdn.BnkZdarzeniaAutoryzacje WHERE BZdA_BZdID = {paymentId} AND BZdA_OpeID = {Context.LoginData.OperatorId} AND BZdA_TypAutoryzacji = {(int)authorizationByTokenLevelType}) SELECT 1 ELSE SELECT 0";
            if (Context.Data.SqlUtils.GetSqlInt(sql, false) == 1)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_JestJuzZautoryzowany, currentPaymentDescription));
                return false;
            }

            return true;
        }


        /// <summary>
        /// Checks whether the payment can be authorized
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="currentPaymentDescription"></param>
        /// <returns></returns>
        public bool CheckPaymentAuthorizationPossibility(IZdarzenieKB payment, string currentPaymentDescription)
        {
            // Same status and direction rules as the data-row overload, but read from the payment
            // object and without the existing-authorization query.
            int paymentStatus = payment.Stan;

            //Checking whether the payment is in the buffer
            if (paymentStatus == (int)StanZdarzenia.Bufor)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_Bufor, currentPaymentDescription));
                return false;
            }

            //Checking whether the payment has been sent to the bank
            if (paymentStatus == (int)StanZdarzenia.DoRealizacji)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_NieWyslanyDoBanku, currentPaymentDescription));
                return false;
            }

            //Checking whether the payment has the correct direction
            int direction = payment.Kierunek;
            if (direction != (int)KierunekKB.Rozchod)
            {
                LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthNiepoprawnyPrzelew_NieodpowiedniKierunek, currentPaymentDescription));
                return false;
            }

            return true;
        }


        /// <summary>
        /// Prepares the payment for authorization and adds it to the list
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="currentPaymentDescription"></param>
        /// <param name="extendedPaymentsToAuthorize"></param>
        void PrepareExtendedPaymentForAuthorization(IZdarzenieKB payment, string currentPaymentDescription, List<ExtendedPaymentToAuthorize> extendedPaymentsToAuthorize)
        {
            WrappedPayment wrappedPayment = new WrappedPayment();                        
            // Fills the WrappedPayment from the payment with fixed arguments; its ExpImpID,
            // PaymentBnkID and LastMsgID then become the request data.
            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref wrappedPayment, 0, "", "", "", payment, false, PaymentsTransferDateType.Other, DateTime.Today, false);
            // This description is what the send and save steps later print for this payment.
            wrappedPayment.opisPrzelewuBiezacego = currentPaymentDescription;

            //*requestData* is specific to the token service
            var paymentRequestData = SetBnkRequestPaymentData(ref wrappedPayment);

            // Keeps the request data and the WrappedPayment together so that response entries
            // matched by PaymentAppID can be traced back to a description and a BZdID.
            ExtendedPaymentToAuthorize extendedPaymentToAuthorize = new ExtendedPaymentToAuthorize(paymentRequestData, wrappedPayment);
            extendedPaymentsToAuthorize.Add(extendedPaymentToAuthorize); 
            
            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcBnkAuthPrzygotowanoPrzelew, currentPaymentDescription));
        }

        /// <summary>
        /// Funkcja ustawia szczegóły przelewu dla metody AuthorizePaymentsByToken usługi tokenowej.
        /// </summary>
        /// <param name="zdarzenieOpakowane"></param>
        /// <returns></returns>
        public  AuthorizePaymentsByTokenRequestPaymentData SetBnkRequestPaymentData(ref WrappedPayment zdarzenieOpakowane)
        {
            // Lazy initialization for callers that did not run Initialize, such as
            // AutoryzujPrzelew; it uses whatever ExchangeFormatId and RegisterId are set at that
            // moment.
            if(_bankService_IDnFormatWym == null && _register == null)
            {
                Initialize(); //do not strip out - setting the exchange format is crucial
            }

            // PaymentAppID is set from ExpImpID; it is the key used to match response entries back
            // to prepared payments.
            AuthorizePaymentsByTokenRequestPaymentData paymentData = new AuthorizePaymentsByTokenRequestPaymentData()
            {
                PaymentAppID = zdarzenieOpakowane.ExpImpID,
                PaymentBnkID = zdarzenieOpakowane.PaymentBnkID,
                MsgID = zdarzenieOpakowane.LastMsgID
            };
            
            return paymentData;
        }

        /// <summary>
        /// Wysyła przygotowane przelewy do autoryzacji w usłudze bankowej i loguje wynik dla każdego z nich.
        /// </summary>
        AuthorizePaymentsByTokenResponse AuthorizePaymentsWithTokenAfterStartingAppBnk(List<ExtendedPaymentToAuthorize> extendedPaymentsToAuthorize, BnkServicesHandlersGroup handlers, out bool atLeastOnePaymentHasBeenAuthorizedSuccessfully)
        {
            // The level is closed in the finally block, including on the early null return.
            _log?.OpenLevel(CashAndBankResources.cdcBnkAuthAutoryzacjaPrzygotowanychPrzelewow);            

            // The first format takes one argument (the message); the second takes the payment
            // description and the message.
            string authorizedErrorMessage = CashAndBankResources.cdcBnkAuthBladN;
            string paymentAuthorizedErrorMessage = CashAndBankResources.cdcBnkAuthBlad1;

            // The out parameter must be assigned on every path; it stays false unless a matched
            // payment is authorized.
            atLeastOnePaymentHasBeenAuthorizedSuccessfully = false;
            AuthorizePaymentsByTokenResponse responseToReturn = null;
            try
            {
                _log?.Append(EventType.Info, CashAndBankResources.cdcBnkAuthUruchomAppBnkIPotwierdzOpe);

                //Wywołujemy funkcję, która skonstruuje żądanie do usługi tokenowej
                AuthorizePaymentsByTokenRequest request = CreateAuthorizationRequest(extendedPaymentsToAuthorize, handlers);

                //Wywołanie żądania
                responseToReturn = PerformRequest(request);

                //Przypisujemy wartość zmiennej "SessionToken", żeby mogła zostać przekazana do kolejnych żądań
                SessionToken = responseToReturn.Session.Token;

                //Sprawdzanie, czy żądanie poszło poprawnie
                if (!responseToReturn.RequestSentOK)
                {
                    // A failed request makes the method return null, which callers treat as
                    // "nothing to save". SessionToken was already taken from the response before
                    // this check.
                    _log?.Append(EventType.Error, string.Format(authorizedErrorMessage, responseToReturn.ErrorMessageDescription));
                    return null;
                }

                // One response can hold several messages, each with its own send status and its
                // own list of payment entries.
                foreach (AuthorizePaymentsByTokenOneMessageResponse oneMessageResponse in responseToReturn.AuthorizePaymentsByTokenOneMessageResponses)
                {
                    if (!oneMessageResponse.RequestSentOK)
                    {
                        // A message-level failure goes only to the file log here; each payment in
                        // that message is reported to the operation log below.
                        log.Error(oneMessageResponse.ErrorMessageDescription);
                    }

                    //Save addition request information
                    if (!string.IsNullOrEmpty(oneMessageResponse.AdditionalMessage))
                        log.Info(oneMessageResponse.AdditionalMessage);

                    foreach (AuthorizePaymentsByTokenResponsePaymentData paymentResponse in oneMessageResponse.Payments)
                    {                        
                        // A payment counts as authorized only if both its message and the payment
                        // entry itself are OK. Example: message OK but payment not OK produces an
                        // error built from its ErrorsMessageDescriptions.
                        bool currentMessageRequestSentOk = oneMessageResponse.RequestSentOK;
                        bool paymentAuthorizedOk = currentMessageRequestSentOk && paymentResponse.PaymentAuthorizedOK;

                        bool currentPaymentReadyForAuthorizationFound = false;
                        string currentPaymentDescription = string.Empty;
                        // Linear search by PaymentAppID; response entries with no matching
                        // prepared payment are skipped without any log entry.
                        foreach (ExtendedPaymentToAuthorize extendedPaymentToAuthorize in extendedPaymentsToAuthorize)
                        {
                            if (extendedPaymentToAuthorize.PaymentRequestData.PaymentAppID == paymentResponse.PaymentAppID)
                            {
                                currentPaymentReadyForAuthorizationFound = true;
                                currentPaymentDescription = extendedPaymentToAuthorize.WrappedPayment.opisPrzelewuBiezacego;
                                break;
                            }
                        }
                        if (currentPaymentReadyForAuthorizationFound)
                        {
                            if (currentMessageRequestSentOk)
                            {
                                if (paymentAuthorizedOk)
                                {
                                    _log?.Append(EventType.Info, currentPaymentDescription);
                                    atLeastOnePaymentHasBeenAuthorizedSuccessfully = true;
                                }
                                else
                                {
                                    LogHelper.LogError(log, _log, string.Format(paymentAuthorizedErrorMessage, currentPaymentDescription, _bnkServicesCommonTools.GetTotalErrorMessage(paymentResponse.ErrorsMessageDescriptions)));
                                }
                            }
                            else
                            {
                                LogHelper.LogError(log, _log, string.Format(paymentAuthorizedErrorMessage, currentPaymentDescription, oneMessageResponse.ErrorMessageDescription));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception after the response arrived still returns that response and keeps
                // whatever the out flag reached, so callers may still save results.
                LogHelper.LogError(log, _log, string.Format(authorizedErrorMessage, ex.Message), ex);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return responseToReturn;
        }


        AuthorizePaymentsByTokenRequest CreateAuthorizationRequest(List<ExtendedPaymentToAuthorize> extendedPaymentsToAuthorize, BnkServicesHandlersGroup handlers)
        {
            //ustawiamy parametry nagłówka dla przyszłego zapytania do usługi tokenowej
            AuthorizePaymentsByTokenRequest request = new AuthorizePaymentsByTokenRequest();            
            // The service ID and endpoint come from the exchange format; SetBnkLoginData receives
            // the current SessionToken so that a session can be reused.
            request.BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_bankService_IDnFormatWym);
            request.EndpointAddress = _bnkServicesCommonTools.GetBnkServiceEndpointAddres(_bankService_IDnFormatWym);
            request.LoginData = SetBnkLoginData(_register, request.EndpointAddress, request.BnkServiceID, handlers, SessionToken);

            // Captured here because authorization records are written after the request returns
            // and need its UserLogin.
            loginData = request.LoginData;
            request.AuthorizationByTokenLevel = authorizationByTokenLevelType;
            request.SaveExchangeFiles = _saveExchangeFilesMode;
            // Exchange and log files share one folder, which the base constructor fills only when
            // a diagnostic setting is enabled.
            request.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
            request.SaveLogFiles = _saveLogFilesMode;
            request.LogFilesFolder = _sxchangeAndLogFilesFolderPath;
            request.Payments = new List<AuthorizePaymentsByTokenRequestPaymentData>();
            // Request entries keep the order of the prepared list; matching later uses
            // PaymentAppID, not position.
            foreach (ExtendedPaymentToAuthorize extendedPaymentToAuthorize in extendedPaymentsToAuthorize)
            {
                //Uzupełniamy nagłówek szczegółowymi danymi dla każdego przelewu
                request.Payments.Add(extendedPaymentToAuthorize.PaymentRequestData);
            }

            return request;
        }

        /// <summary>
        /// Wywołanie żądania
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        AuthorizePaymentsByTokenResponse PerformRequest(AuthorizePaymentsByTokenRequest request)
        {
            // RunOnRDPClient tells the service whether to run on a terminal client.
            return _bnkService.AuthorizePaymentsByToken(request, RunOnRDPClient);
        }


        /// <summary>
        /// Walks every prepared payment and writes its outcome; each payment's errors are handled
        /// inside the call, so one failure does not stop the rest.
        /// </summary>
        void SaveResults(List<ExtendedPaymentToAuthorize> authorizedPayments, AuthorizePaymentsByTokenResponse response)
        {
            _log?.OpenLevel(CashAndBankResources.cdcBnkAuthZapisywanieWyniku);
            try
            {
                foreach (ExtendedPaymentToAuthorize authorizedPayment in authorizedPayments)
                {
                    WrappedPayment currentZdarzenieOpakowane = authorizedPayment.WrappedPayment;
                    TransferAuthorizationResponseToElementaryPayment(response, currentZdarzenieOpakowane);
                }
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Searches all messages for the entry whose PaymentAppID equals the payment's ExpImpID,
        /// reloads the payment by BZdID, writes either an authorization record or the error text,
        /// and saves. A payment with no matching entry is logged as not found.
        /// </summary>
        void TransferAuthorizationResponseToElementaryPayment(AuthorizePaymentsByTokenResponse authorizePaymentsResponse, WrappedPayment payment)
        {
            bool paymentFound = false;
            try
            {
                string paymentDescription = payment.opisPrzelewuBiezacego;

                foreach (AuthorizePaymentsByTokenOneMessageResponse oneMessageResponse in authorizePaymentsResponse.AuthorizePaymentsByTokenOneMessageResponses)
                {
                    foreach (AuthorizePaymentsByTokenResponsePaymentData paymentResponse in oneMessageResponse.Payments)
                    {
                        if (paymentResponse.PaymentAppID == payment.ExpImpID)
                        {
                            paymentFound = true;

                            bool currentMessageRequestSentOk = oneMessageResponse.RequestSentOK;
                            bool paymentAuthorizedOk = currentMessageRequestSentOk && paymentResponse.PaymentAuthorizedOK;

                            // A separate session per payment, so each payment's Save commits only
                            // that payment's changes.
                            CDNBase.IAdoSession session = Context.OptimaAccess.CreateSession();
                            IZdarzenieKB zdarzeniekb = (OP_KASBOLib.IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", $"BZd_BZdID={payment.BZdID}");

                            if (currentMessageRequestSentOk)
                            {
                                if (paymentResponse.PaymentAuthorizedOK)
                                {
                                    // Adds the authorization record; the Save below persists it.
                                    TransferAuthorizationResponseToElementaryPayment(zdarzeniekb, payment, paymentResponse, authorizationByTokenLevelType);
                                }
                                else
                                {
                                    // A bank rejection stores the combined error text on the
                                    // payment instead of an authorization record.
                                    zdarzeniekb.CDCKomunikat = _bnkServicesCommonTools.GetTotalErrorMessage(paymentResponse.ErrorsMessageDescriptions);
                                }
                            }
                            else
                            {
                                // A failed message clears the message code and stores the
                                // message-level error on every payment it contained.
                                zdarzeniekb.CDCKodKomunikatu = string.Empty;
                                zdarzeniekb.CDCKomunikat = oneMessageResponse.ErrorMessageDescription;
                            }

                            //Saving information to the database
                            try
                            {
                                // Saves the changes; for rejected payments this also persists the
                                // error text written above.
                                session.Save();

                                if (paymentAuthorizedOk)
                                {
                                    _log?.Append(EventType.Info, paymentDescription);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A save failure is reported only when the bank had authorized the
                                // payment, since the bank and the local data then disagree.
                                if (paymentAuthorizedOk)
                                {
                                    LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthPrzelewZautoryzowanyAleNieZapisanoWOptimie, paymentDescription, ex.Message), ex);
                                }
                            }

                            (session as IDisposable).DisposeIfNotNull();
                            // Leaves the scan of the current message's payments once the match has
                            // been handled.
                            break;
                        }
                    }
                }

                if (!paymentFound)
                {
                    LogHelper.LogError(log, _log, string.Format(CashAndBankResources.cdcBnkAuthWOdpowiedziNieZnalezionoPrzelewuOTakimID, payment.ExpImpID));
                }
            }
            catch (Exception ex)
            {
                // Any other failure is written only to the operation log, and SaveResults
                // continues with the next payment.
                _log?.Append(EventType.Error, ex.Message);
            }
        }

        void TransferAuthorizationResponseToElementaryPayment(IZdarzenieKB zdarzenieKB, WrappedPayment payment, AuthorizePaymentsByTokenResponsePaymentData paymentResponse, AuthorizationByTokenLevelType authorizationByTokenLevelType)
        {
            // Adds a new authorization to the payment's collection; the operator is resolved in
            // the payment's own session, the login comes from loginData, and the date is today.
            // Nothing is saved here.
            IAutoryzacjaPrzelewu authorization = zdarzenieKB.AutoryzacjePrzelewu.AddNew(null) as IAutoryzacjaPrzelewu;
            authorization.Operator = Context.LoginData.GetOperator(zdarzenieKB.Session as IAdoSession) as CDNHeal.Operator;
            authorization.LoginUzytkownika = loginData.UserLogin;
            authorization.Data = DateTime.Today;
            authorization.TypAutoryzacji = (int)authorizationByTokenLevelType;                
        }
        #endregion methods called in main functions
    }

    #region classes

    public class ExtendedPaymentToAuthorize
    {
        public AuthorizePaymentsByTokenRequestPaymentData PaymentRequestData;
        public WrappedPayment WrappedPayment;


        /// <summary>
        /// Both references are stored as given; the WrappedPayment is the same object filled during
        /// preparation.
        /// </summary>
        public ExtendedPaymentToAuthorize(AuthorizePaymentsByTokenRequestPaymentData paymentRequestData, WrappedPayment wrappedPayment)
        {
            PaymentRequestData = paymentRequestData;
            this.WrappedPayment = wrappedPayment;
        }
    }

    #endregion classes
}
