// Stands in for the bank drivers of the bank web-service client library (BnkService.PKOBP, .Citi, .Santander,
// .mBank, .MilleNet, .Offline). The banks' web services are not here: every call to a bank refuses with the
// CommunicationException an unreachable service gives, which the callers' error paths already handle.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using Optima.Common.Enums;

namespace BnkService
{
    public abstract class BnkServiceDriver : IBnkService
    {
        /// <summary>A call to the bank's web service: there is none to reach.</summary>
        protected TResponse Send<TResponse>(string _operation, RequestBase _request) where TResponse : ResponseBase
        {
            throw new CommunicationException(string.Format("The bank's web service ({0}) is not available: {1} was not sent.", _request?.EndpointAddress, _operation));
        }

        public virtual LogInResponse LogIn(LogInRequest _request, bool _runOnRDPClient) => Send<LogInResponse>("LogIn", _request);

        public virtual LogOutResponse LogOut(LogOutRequest _request, bool _runOnRDPClient) => Send<LogOutResponse>("LogOut", _request);

        /// <summary>No bank session is ever opened.</summary>
        public bool IsLoggedIn() => false;

        public SignatureStatementDeclarationResponse GetSignatureStatementDeclaration(SignatureStatementDeclarationRequest _request, bool _runOnRDPClient)
            => Send<SignatureStatementDeclarationResponse>("GetSignatureStatementDeclaration", _request);

        /// <summary>The certificates of the user's store that have a private key (those a smart card provides).</summary>
        public List<X509Certificate2> GetCertificatesFromSmartCards(ILoggingConfiguration _loggingConfiguration, bool _onlyValid, bool _runOnRDPClient)
        {
            var result = new List<X509Certificate2>();
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (var certificate in store.Certificates)
                    if (certificate.HasPrivateKey && (!_onlyValid || (certificate.NotBefore <= DateTime.Now && DateTime.Now <= certificate.NotAfter)))
                        result.Add(certificate);
            }
            finally
            {
                store.Close();
            }
            return result;
        }

        // Payment statuses as ISO 20022 transaction status codes (pain.002): RJCT rejected, CANC cancelled,
        // ACSC/ACCC settled, ACCP/ACSP/ACTC/ACWC/PDNG/RCVD accepted and still being processed.
        public virtual string GetStatusDescription(string _statusCode, string _additionalInfo)
            => string.IsNullOrEmpty(_additionalInfo) ? _statusCode : _statusCode + ": " + _additionalInfo;

        public virtual StanZdarzenia GetStanZdarzeniaOptima(string _statusCode, string _additionalInfo)
        {
            switch ((_statusCode ?? string.Empty).ToUpperInvariant())
            {
                case "ACSC":
                case "ACCC":
                    return StanZdarzenia.PotwierdzonePrzezBank;
                case "RJCT":
                case "CANC":
                    return StanZdarzenia.DoRealizacji;
                default:
                    return StanZdarzenia.WyslaneDoBanku;
            }
        }

        public virtual bool PaymentIsActive(string _statusCode)
        {
            string code = (_statusCode ?? string.Empty).ToUpperInvariant();
            return code != "RJCT" && code != "CANC";
        }

        public virtual bool PaymentOrBatchIsDeleted(string _statusCode) => string.Equals(_statusCode, "CANC", StringComparison.OrdinalIgnoreCase);

        public GetAccountsResponse GetAccounts(GetAccountsRequest _request, bool _runOnRDPClient) => Send<GetAccountsResponse>("GetAccounts", _request);
        public GetAccountStatementsResponse GetAccountStatements(GetAccountStatementsRequest _request, bool _runOnRDPClient) => Send<GetAccountStatementsResponse>("GetAccountStatements", _request);
        public GetAccountsHistoryResponse GetAccountsHistory(GetAccountsHistoryRequest _request, bool _runOnRDPClient) => Send<GetAccountsHistoryResponse>("GetAccountsHistory", _request);
        public GetPaymentsStatusReportResponse GetPaymentsStatusReport(GetPaymentsStatusReportRequest _request, bool _runOnRDPClient) => Send<GetPaymentsStatusReportResponse>("GetPaymentsStatusReport", _request);
        public GetTransactionsConfirmationResponse GetTransactionsConfirmation(GetTransactionsConfirmationRequest _request, bool _runOnRDPClient) => Send<GetTransactionsConfirmationResponse>("GetTransactionsConfirmation", _request);
        public SendPaymentsResponse SendPayments(SendPaymentsRequest _request, bool _runOnRDPClient) => Send<SendPaymentsResponse>("SendPayments", _request);
        public SignPaymentsWithCertificateResponse SignPaymentsWithCertificate(SignPaymentsWithCertificateRequest _request, bool _runOnRDPClient) => Send<SignPaymentsWithCertificateResponse>("SignPaymentsWithCertificate", _request);
        public AuthorizePaymentsByTokenResponse AuthorizePaymentsByToken(AuthorizePaymentsByTokenRequest _request, bool _runOnRDPClient) => Send<AuthorizePaymentsByTokenResponse>("AuthorizePaymentsByToken", _request);
        public GetPaymentsHashResponse GetPaymentsHash(GetPaymentsHashRequest _request, bool _runOnRDPClient) => Send<GetPaymentsHashResponse>("GetPaymentsHash", _request);
        public Operations.SignAuthPayments.InitInteractivePaymentsAuthResponse InitInteractivePaymentsAuthorization(Operations.SignAuthPayments.InitInteractivePaymentsAuthRequest _request, bool _runOnRDPClient)
            => Send<Operations.SignAuthPayments.InitInteractivePaymentsAuthResponse>("InitInteractivePaymentsAuthorization", _request);
        public Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse CompleteInteractivePaymentsAuthorization(Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest _request, bool _runOnRDPClient)
            => Send<Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse>("CompleteInteractivePaymentsAuthorization", _request);

        public void Dispose()
        {
        }
    }
}

namespace BnkService.PKOBP
{
    public class BnkServicePKOBP : BnkServiceDriver { }

    /// <summary>
    /// The PKO BP session kept open between calls. The drivers keep no session beyond their own instance, so no
    /// session is open here and a log-out has nothing to send.
    /// </summary>
    public static class PKOBPSession
    {
        public static LogOutResponse LogOut(RunningOn runningOn)
        {
            return new LogOutResponse { RequestSentOK = false };
        }
    }
}

namespace BnkService.Citi
{
    public class BnkServiceCiti : BnkServiceDriver { }
}

namespace BnkService.Santander
{
    public class BnkServiceSantander : BnkServiceDriver { }
}

namespace BnkService.mBank
{
    public class BnkServicemBank : BnkServiceDriver { }
}

namespace BnkService.MilleNet
{
    public class BnkServiceMilleNet : BnkServiceDriver { }
}

namespace BnkService.Offline
{
    /// <summary>Offline exchange: payments and statements go through files, so there is no service to call.</summary>
    public class BnkServiceOffline : BnkServiceDriver { }
}
