// Stands in for the core of the bank web-service client library (BnkService): the service ids, login data,
// request/response bases and the IBnkService driver interface, written from the ERP's callers.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Enums;

namespace BnkService
{
    /// <summary>The bank service a bank format belongs to.</summary>
    public enum BnkServiceID
    {
        UNKNOWN = 0,
        Offline = 1,
        PKOBP = 2,
        CitiConnect = 3,
        MilleNet = 4,
        Santander = 5,
        mBank = 6,
        // Names other callers give the same services.
        NONE = UNKNOWN,
        BnkServiceNone = UNKNOWN,
        PKO = PKOBP,
        BankPKOBP = PKOBP,
        Citi = CitiConnect,
        CITI = CitiConnect,
        Santander2 = Santander,
        SantanderBM = Santander,
        bsSantana = Santander,
        PKO_BP = PKOBP,
        BankIPKO = PKOBP,
        CITI_CONNECT = CitiConnect,
        CitiHandlowy = CitiConnect,
        // Banks the callers single out and that have no driver here.
        RAIFFEISEN = 7,
        TOYOTA_BANK = 8,
        CityBankInteligo3 = 9,
    }

    /// <summary>
    /// Where the program runs: on the user's machine (BOX) or in a remote desktop session (RDP), where the bank
    /// session lives on the terminal client.
    /// </summary>
    public enum RunningOn
    {
        BOX,
        RDP
    }

    public enum LoginType
    {
        Basic,
        Certificate,
        mBankAcceptance,
        PKOBP,
        PKOBP2FA,
    }

    public enum CertificateType
    {
        None,
        Software,
        Card,
    }

    public enum PaymentsAuthorizationType
    {
        SMS,
        TOKEN,
        CERTIFICATE,
    }

    /// <summary>When the request and answer files of an operation are kept.</summary>
    public enum ExchangeFilesSavingMode
    {
        Never = 0,
        OnAnyError = 1,
        SaveExchangeFilesAlways = 2,
        DoNotSave = Never,
        DoNotSaveExchangeFiles = Never,
        SaveExchangeFilesOnError = OnAnyError,
    }

    /// <summary>When the diagnostic log of an operation is kept.</summary>
    public enum LogFilesSavingMode
    {
        Never = 0,
        LogFilesOnDisaster = 1,
        OnEveryTransaction = 2,
        DoNotSaveLogFiles = Never,
        FullLogging = OnEveryTransaction,
    }

    public enum AccountNumberFormat
    {
        BBAN,
        Iban,
        NRB = BBAN,
        IBAN = Iban,
    }

    public class AccountNumber
    {
        public string Number { get; set; }
        public AccountNumberFormat Format { get; set; }

        public AccountNumber() { }

        public AccountNumber(string _number, AccountNumberFormat _format = AccountNumberFormat.BBAN)
        {
            Number = _number;
            Format = _format;
        }
    }

    /// <summary>The bank session the service keeps between calls (a session token).</summary>
    public class Session
    {
        public string Token { get; set; }
    }

    public class ConnectionSettings
    {
        /// <summary>The request timeout; null waits as long as the HTTP client does.</summary>
        public TimeSpan? Timeout { get; set; }
    }

    /// <summary>How the user signs in to the bank service.</summary>
    public class LoginData
    {
        public LoginType LoginType { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string ApplicationCertificateThumbprint { get; set; }
        public string ClientID { get; set; }
        public string ContextId { get; set; }
        public string CompanyNik { get; set; }
        public string UserLogin { get; set; }
        public string Password { get; set; }
        public string SSLCertificateThumbprint { get; set; }
        public string SignCertificateThumbprint { get; set; }
        public CertificateType SignCertificateType { get; set; }
        public string EncryptCertificateContent { get; set; }
        public string DecryptCertificateThumbprint { get; set; }
        public string VerifySignatureCertificateContent { get; set; }
        public Session Session { get; set; } = new Session();
    }

    public interface ILoggingConfiguration
    {
        LogFilesSavingMode SaveLogFiles { get; }
        string LogFilesFolder { get; }
    }

    /// <summary>What every request carries: the service, its endpoint, the login and the logging settings.</summary>
    public class RequestBase
    {
        public BnkServiceID BnkServiceID { get; set; }
        public string EndpointAddress { get; set; }
        public LoginData LoginData { get; set; }
        public ConnectionSettings ConnectionSettings { get; set; }
        public LogFilesSavingMode SaveLogFiles { get; set; }
        public ExchangeFilesSavingMode SaveExchangeFiles { get; set; }
        public string LogFilesFolder { get; set; }
        public string ExchangeFilesFolder { get; set; }
    }

    /// <summary>
    /// What every answer carries: whether the request reached the bank, the error the bank or the connection gave,
    /// an additional message and the session to continue.
    /// </summary>
    public class ResponseBase
    {
        public bool RequestSentOK { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessageDescription { get; set; }
        public string AdditionalMessage { get; set; }
        public Session Session { get; set; } = new Session();
    }

    public class LogInRequest : RequestBase
    {
        public string Pin { get; set; }
        public SignatureStatementDeclarationResponse SignatureStatementDeclarationResponse { get; set; }
    }

    public class LogInResponse : ResponseBase { }

    public class LogOutRequest : RequestBase { }

    public class LogOutResponse : ResponseBase { }

    public enum SignatureStatementDeclarationType
    {
        LogIn,
        RequestAcceptance,
    }

    public class SignatureStatementDeclarationRequest : RequestBase
    {
        public SignatureStatementDeclarationType SignatureStatementDeclarationType { get; set; }
    }

    public class SignatureStatementDeclarationResponse : ResponseBase
    {
        /// <summary>The declaration the user accepts by signing.</summary>
        public string Declaration { get; set; }
        public bool IsAcceptanceRequired { get; set; }
    }

    /// <summary>A bank service driver.</summary>
    public interface IBnkService : IDisposable
    {
        LogInResponse LogIn(LogInRequest _request, bool _runOnRDPClient);
        LogOutResponse LogOut(LogOutRequest _request, bool _runOnRDPClient);
        bool IsLoggedIn();
        SignatureStatementDeclarationResponse GetSignatureStatementDeclaration(SignatureStatementDeclarationRequest _request, bool _runOnRDPClient);
        List<X509Certificate2> GetCertificatesFromSmartCards(ILoggingConfiguration _loggingConfiguration, bool _onlyValid, bool _runOnRDPClient);

        /// <summary>The bank's text for a payment status code.</summary>
        string GetStatusDescription(string _statusCode, string _additionalInfo);
        /// <summary>The ERP's payment state for a bank status code.</summary>
        StanZdarzenia GetStanZdarzeniaOptima(string _statusCode, string _additionalInfo);
        /// <summary>Whether a payment with this status is still being processed by the bank.</summary>
        bool PaymentIsActive(string _statusCode);
        bool PaymentOrBatchIsDeleted(string _statusCode);

        GetAccountsResponse GetAccounts(GetAccountsRequest _request, bool _runOnRDPClient);
        GetAccountsHistoryResponse GetAccountsHistory(GetAccountsHistoryRequest _request, bool _runOnRDPClient);
        GetAccountStatementsResponse GetAccountStatements(GetAccountStatementsRequest _request, bool _runOnRDPClient);
        GetPaymentsStatusReportResponse GetPaymentsStatusReport(GetPaymentsStatusReportRequest _request, bool _runOnRDPClient);
        GetTransactionsConfirmationResponse GetTransactionsConfirmation(GetTransactionsConfirmationRequest _request, bool _runOnRDPClient);
        SendPaymentsResponse SendPayments(SendPaymentsRequest _request, bool _runOnRDPClient);
        SignPaymentsWithCertificateResponse SignPaymentsWithCertificate(SignPaymentsWithCertificateRequest _request, bool _runOnRDPClient);
        AuthorizePaymentsByTokenResponse AuthorizePaymentsByToken(AuthorizePaymentsByTokenRequest _request, bool _runOnRDPClient);
        GetPaymentsHashResponse GetPaymentsHash(GetPaymentsHashRequest _request, bool _runOnRDPClient);
        Operations.SignAuthPayments.InitInteractivePaymentsAuthResponse InitInteractivePaymentsAuthorization(Operations.SignAuthPayments.InitInteractivePaymentsAuthRequest _request, bool _runOnRDPClient);
        Operations.SignAuthPayments.CompleteInteractivePaymentsAuthResponse CompleteInteractivePaymentsAuthorization(Operations.SignAuthPayments.CompleteInteractivePaymentsAuthRequest _request, bool _runOnRDPClient);
    }
}
