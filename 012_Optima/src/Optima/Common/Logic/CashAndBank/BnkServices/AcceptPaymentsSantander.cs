/*
 * Authorizes a batch of bank payments with the SantanderBM bank service, by SMS code, by token
 * code or by certificate. The caller fills the public fields before calling any operation. Each
 * public operation calls Initialize to resolve the exchange format, service and login data, sends
 * one request, and calls Dispose in a finally block. The SMS flow is AskForSMSCode, which keeps
 * the init response and challenge in fields, followed by AcceptPaymentsWithSMSCode. The token flow
 * is AskForTokenCode, which keeps the hash, followed by AcceptPackageWithTokenCode. A certificate
 * needs only AcceptPackageWithCertificate.
 */
using Optima.Common.Logic.Log;
using log4net;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using Optima.Common;
using BnkServicePKOBP = global::BnkService.PKOBP;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Each operation returns a bool and reports failures through the log and an optional
    /// show-message delegate, not through exceptions. Only Initialize and the service calls can
    /// throw.
    /// </summary>
    public class AcceptPaymentsSantander : BnkServicesBase
    {
        // Parametry inicjalizacji metody
        //
        public BnkService.BnkServiceID BnkServiceID;
        /// <summary>
        /// Optional: when null, Initialize loads the format from the database by the register's
        /// bank format id and keeps it here.
        /// </summary>
        public IBnkFormatWym ExchangeFormatForExport;
        public string EndpointAddress;
        public string UserSignNik;
        /// <summary>
        /// Must be set whenever ExchangeFormatForExport is null, because Initialize reads
        /// Register.Bank.Format to find the format. It is also always passed to SetBnkLoginData.
        /// </summary>
        public IRachunek Register;
        public List<BnkService.SendPaymentsRequestPaymentData> PaymentsList;
        /// <summary>
        /// Sent as SignData in both the init request and every complete request.
        /// </summary>
        public string PreviousSignData;


        // Pola prywatne
        //
        private static readonly log4net.ILog _logger = LogManager.GetLogger(typeof(AcceptPaymentsSantander));
        /// <summary>
        /// Built by Initialize on each operation. CreateRequest assigns it to the request and
        /// clears its certificate thumbprint.
        /// </summary>
        private BnkService.LoginData _bnkServiceLoginData;
        /// <summary>
        /// Assigned only by a successful AskForSMSCode. Both complete flows that use a code pass it
        /// back in their requests.
        /// </summary>
        private BnkService.Operations.SignAuthPayments.InitInteractivePaymentsAuthResponse _initInteractivePaymentsAuthResponse;
        /// <summary>
        /// Challenge from the first per-message init response. AcceptPaymentsWithSMSCode sends it
        /// back.
        /// </summary>
        private string _initInteractivePaymentsAuthResponse_Challenge;
        /// <summary>
        /// Hash returned by AskForTokenCode. AcceptPackageWithTokenCode sends it back as the
        /// challenge.
        /// </summary>
        private string _challange;

        public AcceptPaymentsSantander(OptimaContext _context) : base(_context)
        {
        }

        /// <summary>
        /// Runs on every public operation, so the service and login data are resolved again for
        /// each call. base.Initialize runs first because the session and common tools used below
        /// come from the base class.
        /// </summary>
        protected override void Initialize()
        {
            try
            {
                base.Initialize();

                if (ExchangeFormatForExport == null)
                    ExchangeFormatForExport = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", string.Format("BFN_BFNID = {0}", Register.Bank.Format));
                _bnkService = _bnkServicesCommonTools.GetBnkService(ExchangeFormatForExport);
                // The endpoint for login data comes from the exchange format, while requests use
                // the EndpointAddress field.
                _bnkServiceLoginData = SetBnkLoginData(Register, _bnkServicesCommonTools.GetBnkServiceEndpointAddres(ExchangeFormatForExport), BnkServiceID, null, "");
            }
            catch (Exception ex)
            {
                // The error is logged with the resource message and then rethrown unchanged, so
                // the caller still sees the original exception.
                LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkSignBladInicjalizacji, ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Uses no instance state: it forwards every argument to the handler and returns the
        /// handler's result and out values. A null handler throws an OptimaMessageException instead
        /// of returning false.
        /// </summary>
        public bool ShowSantanderAcceptanceWizard(
            bool beforeSend,
            List<BnkService.SendPaymentsRequestPaymentData> payments,
            string previousSignData,
            IBnkFormatWym exchangeFormat,
            IRachunek register,
            AcceptPaymentsBatchDelegate acceptPaymentsBatchHandler,
            out string enteringUserNik,
            out string signData,
            out BnkService.PaymentsAuthorizationType paymentsAuthorizationType,
            out string additionalInfo)
        {
            if (acceptPaymentsBatchHandler == null)
                throw new OptimaMessageException(OptimaMessageId.BnkSignWaitingForSignResponse);

            return acceptPaymentsBatchHandler(Context, beforeSend, payments, previousSignData, exchangeFormat, register, out enteringUserNik, out signData, out paymentsAuthorizationType, out additionalInfo);
        }

        /// <summary>
        /// Returns true only when the overall response succeeded and the first per-message response
        /// succeeded. On success the init response and challenge are kept for
        /// AcceptPaymentsWithSMSCode.
        /// </summary>
        public bool AskForSMSCode(ShowMessageDelegate showMessageHandler)
        {
            try
            {
                Initialize();

                var request = new BnkService.Operations.SignAuthPayments.InitInteractivePaymentsAuthRequest
                {
                    BnkServiceID = BnkService.BnkServiceID.SantanderBM,
                    AuthorizationType = BnkService.PaymentsAuthorizationType.SMS,
                    EndpointAddress = EndpointAddress,
                    UserSignNik = UserSignNik,
                    LoginData = _bnkServiceLoginData,
                    Payments = PaymentsList,
                    SignData = PreviousSignData,

                    SaveExchangeFiles = _saveExchangeFilesMode,
                    ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath,
                    SaveLogFiles = _saveLogFilesMode,
                    LogFilesFolder = _sxchangeAndLogFilesFolderPath
                };

                // Exceptions from the service call are not caught here. They propagate after the
                // finally block runs Dispose.
                BnkService.Operations.SignAuthPayments.InitInteractivePaymentsAuthResponse initInteractivePaymentsAuthResponse =
                    _bnkService.InitInteractivePaymentsAuthorization(request, RunOnRDPClient);
                // There are three failure outcomes: the overall request failed, no per-message
                // responses came back, or the first per-message response failed. Each one is
                // logged and shown when a handler is given.
                if (initInteractivePaymentsAuthResponse.RequestSentOK)
                {
                    if (initInteractivePaymentsAuthResponse.InitInteractivePaymentsByTokenOneMessageResponses != null &&
                        initInteractivePaymentsAuthResponse.InitInteractivePaymentsByTokenOneMessageResponses.Count > 0)
                    {
                        // Only the first per-message response is read; any further entries are
                        // ignored.
                        var oneMessageResponse = initInteractivePaymentsAuthResponse.InitInteractivePaymentsByTokenOneMessageResponses[0];

                        if (oneMessageResponse.RequestSentOK)
                        {
                            // The fields are written only on success, so a failed attempt leaves
                            // any earlier stored response in place.
                            _initInteractivePaymentsAuthResponse = initInteractivePaymentsAuthResponse;
                            _initInteractivePaymentsAuthResponse_Challenge = oneMessageResponse.Challenge;

                            return true;
                        }

                        LogHelper.LogError(_logger, null, "Podpisanie paczki przelewów nie udało się. " + oneMessageResponse.ErrorMessageDescription);
                        if (showMessageHandler != null)
                            showMessageHandler(Context, OptimaMessageId.BnkSignFailed, new MessageParameter("errMsg", oneMessageResponse.ErrorMessageDescription));
                    }
                    else
                    {
                        LogHelper.LogError(_logger, null, "Podpisanie paczki przelewów nie udało się. Nie znaleziono odpowiedzi dla danej paczki.");
                        if (showMessageHandler != null)
                            showMessageHandler(Context, OptimaMessageId.BnkSignNotFoundDetailedResponse);
                    }
                }
                else
                {
                    LogHelper.LogError(_logger, null, "Błąd ogólny podpisu paczki przelewów. " + initInteractivePaymentsAuthResponse.ErrorMessageDescription);
                    if (showMessageHandler != null)
                        showMessageHandler(Context, OptimaMessageId.BnkSignFailed, new MessageParameter("errMsg", initInteractivePaymentsAuthResponse.ErrorMessageDescription));
                }

                return false;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Relies on a previous successful AskForSMSCode, because it sends the stored init response
        /// and challenge back with the code the user entered.
        /// </summary>
        public bool AcceptPaymentsWithSMSCode(string smsCode, ShowMessageDelegate showMessageHandler, out string signData)
        {
            // Set to null first so the out value is defined on every failure path, including when
            // an exception is thrown.
            signData = null;
            try
            {
                Initialize();

                // CreateRequest nulls SignResult, InitInteractivePaymentsAuthResponse and
                // Challenge, so they must be filled after this call, as the next lines do.
                BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest request = CreateRequest();
                request.AuthorizationType = BnkService.PaymentsAuthorizationType.SMS;
                request.SignResult = smsCode;
                request.InitInteractivePaymentsAuthResponse = _initInteractivePaymentsAuthResponse;
                request.Challenge = _initInteractivePaymentsAuthResponse_Challenge;

                BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse response = CompleteAuthorization(request);
                return CheckCompleteInteractivePaymentsAuthResponse(response, ref signData, showMessageHandler);
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Asks the service for a hash of PaymentsList. On success the hash goes out as tokenCode,
        /// for the user to enter into the token, and is also kept in _challange.
        /// </summary>
        public bool AskForTokenCode(ShowMessageDelegate showMessageHandler, out string tokenCode)
        {
            tokenCode = null;
            try
            {
                Initialize();

                var request = new BnkService.GetPaymentsHashRequest
                {
                    BnkServiceID = BnkService.BnkServiceID.SantanderBM,
                    EndpointAddress = EndpointAddress,
                    LoginData = _bnkServiceLoginData,
                    Payments = PaymentsList,

                    SaveExchangeFiles = _saveExchangeFilesMode,
                    ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath,
                    SaveLogFiles = _saveLogFilesMode,
                    LogFilesFolder = _sxchangeAndLogFilesFolderPath
                };

                BnkService.GetPaymentsHashResponse response = _bnkService.GetPaymentsHash(request, RunOnRDPClient);
                if (response.RequestSentOK)
                {
                    // Both the out value and the field receive the same hash, so the later accept
                    // call sends back what the user saw.
                    tokenCode = response.Hash;
                    _challange = response.Hash;
                    return true;
                }

                LogHelper.LogError(_logger, null, "Wygenerowanie kodu dla tokena przy podpisywaniu paczki płatności nie udało się. " + response.ErrorMessageDescription);
                if (showMessageHandler != null)
                    showMessageHandler(Context, OptimaMessageId.BnkSignGeneratingCodeForToken, new MessageParameter("errMsg", response.ErrorMessageDescription));

                return false;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Needs a previous successful AskForTokenCode, because the stored hash is sent as the
        /// challenge. The init response field is whatever a previous AskForSMSCode left there, or
        /// null.
        /// </summary>
        public bool AcceptPackageWithTokenCode(string tokenCode, ShowMessageDelegate showMessageHandler, out string signData)
        {
            signData = null;
            try
            {
                Initialize();

                BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest request = CreateRequest();
                request.AuthorizationType = BnkService.PaymentsAuthorizationType.TOKEN;
                request.SignResult = tokenCode;
                request.InitInteractivePaymentsAuthResponse = _initInteractivePaymentsAuthResponse;
                request.Challenge = _challange;

                BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse response = CompleteAuthorization(request);
                return CheckCompleteInteractivePaymentsAuthResponse(response, ref signData, showMessageHandler);
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Needs no earlier step: the thumbprint goes straight into the complete request. No code,
        /// challenge or init response is sent.
        /// </summary>
        public bool AcceptPackageWithCertificate(string certificateThumbprint, ShowMessageDelegate showMessageHandler, out string signData)
        {
            signData = null;
            try
            {
                Initialize();

                var request = CreateRequest();
                request.AuthorizationType = BnkService.PaymentsAuthorizationType.CERTIFICATE;
                // Set after CreateRequest, because CreateRequest clears the thumbprint.
                request.LoginData.SignCertificateThumbprint = certificateThumbprint;

                BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse response = CompleteAuthorization(request);
                return CheckCompleteInteractivePaymentsAuthResponse(response, ref signData, showMessageHandler);
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Builds the fields that all three complete flows share and resets the method-specific
        /// ones to null. Each caller then sets only what its authorization type needs.
        /// </summary>
        private BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest CreateRequest()
        {
            var request = new BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest();

            request.BnkServiceID = BnkService.BnkServiceID.SantanderBM;
            request.EndpointAddress = EndpointAddress;
            request.UserSignNik = UserSignNik;

            request.LoginData = _bnkServiceLoginData;
            // Cleared so that SMS and token requests carry no thumbprint. Only the certificate
            // path sets one, after this call.
            request.LoginData.SignCertificateThumbprint = null;

            request.Payments = PaymentsList;
            request.SignResult = null;
            request.SignData = PreviousSignData;
            request.InitInteractivePaymentsAuthResponse = null;
            request.Challenge = null;

            request.SaveExchangeFiles = _saveExchangeFilesMode;
            request.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
            request.SaveLogFiles = _saveLogFilesMode;
            request.LogFilesFolder = _sxchangeAndLogFilesFolderPath;

            return request;
        }

        private BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse CompleteAuthorization(BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest request)
        {
            return _bnkService.CompleteInteractivePaymentsAuthorization(request, RunOnRDPClient);
        }

        /// <summary>
        /// Applies the same three-way check as AskForSMSCode. signData is set from the first
        /// per-message response only on success; on failure the caller's null stays.
        /// </summary>
        private bool CheckCompleteInteractivePaymentsAuthResponse(BnkService.Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse response, ref string signData, ShowMessageDelegate showMessageHandler)
        {
            if (response.RequestSentOK)
            {
                if (response.CompleteInteractivePaymentsByTokenOneMessageResponses != null && response.CompleteInteractivePaymentsByTokenOneMessageResponses.Count > 0)
                {
                    // As in AskForSMSCode, only the first per-message response counts toward the
                    // result.
                    var oneMessageResponse = response.CompleteInteractivePaymentsByTokenOneMessageResponses[0];
                    if (oneMessageResponse.RequestSentOK)
                    {
                        signData = oneMessageResponse.SignData;
                        return true;
                    }

                    LogHelper.LogError(_logger, null, "Podpisanie paczki przelewów nie udało się. " + oneMessageResponse.ErrorMessageDescription);
                    if (showMessageHandler != null)
                        showMessageHandler(Context, OptimaMessageId.BnkSignFailed, new MessageParameter("errMsg", oneMessageResponse.ErrorMessageDescription));
                }
                else
                {
                    LogHelper.LogError(_logger, null, "Podpisanie paczki przelewów nie udało się. Nie znaleziono odpowiedzi dla danej paczki.");
                    if (showMessageHandler != null)
                        showMessageHandler(Context, OptimaMessageId.BnkSignNotFoundDetailedResponse);
                }
            }
            else
            {
                LogHelper.LogError(_logger, null, "Błąd ogólny podpisu paczki przelewów. " + response.ErrorMessageDescription);
                if (showMessageHandler != null)
                    showMessageHandler(Context, OptimaMessageId.BnkSignFailed, new MessageParameter("errMsg", response.ErrorMessageDescription));
            }

            // Reached by every failure branch after it has been logged and shown.
            return false;
        }
    }
}
