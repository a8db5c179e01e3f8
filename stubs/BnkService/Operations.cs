// Stands in for the operations' data of the bank web-service client library (BnkService): the requests and
// answers of the balances, history, status, confirmation, signing and authorization operations, with the
// members the ERP sets and reads.
using System;
using System.Collections.Generic;

namespace BnkService
{
    /// <summary>What one payment's answer carries besides its own data: the bank's codes and texts of its errors.</summary>
    public class ResponsePaymentDataBase
    {
        public string PaymentAppID { get; set; }
        public List<string> ErrorsMessageCodes { get; set; } = new List<string>();
        public List<string> ErrorsMessageDescriptions { get; set; } = new List<string>();
    }

    public class GetAccountsRequest : RequestBase
    {
        public List<AccountNumber> AccountNumbers { get; set; } = new List<AccountNumber>();
    }

    public class GetAccountsResponse : ResponseBase
    {
        public List<GetAccountsOneMessageResponse> GetAccountsOneMessageResponses { get; set; } = new List<GetAccountsOneMessageResponse>();
    }

    public class GetAccountsOneMessageResponse : ResponseBase
    {
        public List<GetAccountsResponseAccountData> Accounts { get; set; } = new List<GetAccountsResponseAccountData>();
    }

    /// <summary>One account's balances: available (Avlb) and booked (Book), each with whether the bank gave it.</summary>
    public class GetAccountsResponseAccountData
    {
        public bool AccountGetOK { get; set; }
        public string AccountCurrency { get; set; }
        public bool AccountAvlbGetOK { get; set; }
        public decimal AccountAvlb { get; set; }
        public bool AccountBookGetOK { get; set; }
        public decimal AccountBook { get; set; }
        public List<string> ErrorsMessageCodes { get; set; } = new List<string>();
        public List<string> ErrorsMessageDescriptions { get; set; } = new List<string>();
    }

    public class GetAccountsHistoryRequest : RequestBase
    {
        public List<AccountNumber> AccountNumbers { get; set; } = new List<AccountNumber>();
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        /// <summary>Read the answer from ResponseFile instead of asking the bank.</summary>
        public bool GetResponseFromFile { get; set; }
        public string ResponseFile { get; set; }
    }

    public class GetAccountsHistoryResponse : ResponseBase
    {
        public List<GetAccountsHistoryOneMessageResponse> GetAccountsHistoryOneMessageResponses { get; set; } = new List<GetAccountsHistoryOneMessageResponse>();
    }

    public class GetAccountsHistoryOneMessageResponse : ResponseBase
    {
        public List<GetAccountsHistoryResponseHistoryItemData> HistoryItems { get; set; } = new List<GetAccountsHistoryResponseHistoryItemData>();
    }

    /// <summary>One operation of the account's history.</summary>
    public class GetAccountsHistoryResponseHistoryItemData
    {
        public string PaymentAppID { get; set; }
        public string PaymentBnkID { get; set; }
        public decimal Amount { get; set; }
        public string CurrencySymbol { get; set; }
        public DateTime OperationDate { get; set; }
        public DateTime BookDate { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public AccountNumber CustomerAccountNumber { get; set; }
        public List<string> DescriptionLines { get; set; } = new List<string>();
    }

    /// <summary>The bank statement of accounts for the dates: asked and answered as the history is, its lines as history items.</summary>
    public class GetAccountStatementsRequest : GetAccountsHistoryRequest
    {
    }

    public class GetAccountStatementsResponse : GetAccountsHistoryResponse
    {
    }

    public class GetPaymentsStatusReportRequest : RequestBase
    {
        public List<GetPaymentsStatusReportRequestPaymentData> Payments { get; set; } = new List<GetPaymentsStatusReportRequestPaymentData>();
    }

    public class GetPaymentsStatusReportRequestPaymentData
    {
        public string PaymentAppID { get; set; }
        public string PaymentBnkID { get; set; }
        public string BatchIdentifier { get; set; }
        public string SendMsgID { get; set; }
        public string TaskId { get; set; }
    }

    public class GetPaymentsStatusReportResponse : ResponseBase
    {
        public List<GetPaymentsStatusReportOneMessageResponse> GetPaymentsStatusOneMessageResponses { get; set; } = new List<GetPaymentsStatusReportOneMessageResponse>();
    }

    public class GetPaymentsStatusReportOneMessageResponse : ResponseBase
    {
        public DateTime OperationDate { get; set; }
        public bool IsBatchDeleted { get; set; }
        public List<GetPaymentsStatusReportResponsePaymentData> Payments { get; set; } = new List<GetPaymentsStatusReportResponsePaymentData>();
    }

    /// <summary>One payment's status: the bank's status code and the messages that come with it.</summary>
    public class GetPaymentsStatusReportResponsePaymentData : ResponsePaymentDataBase
    {
        public bool PaymentStatusGetOK { get; set; }
        public string StatusCode { get; set; }
        public string TaskId { get; set; }
        public List<string> AdditionalMessages { get; set; } = new List<string>();
    }

    public enum TransactionsConfirmationRaportFormat
    {
        PDF,
    }

    public class GetTransactionsConfirmationRequest : RequestBase
    {
        public List<GetTransactionsConfirmationRequestPaymentData> Payments { get; set; } = new List<GetTransactionsConfirmationRequestPaymentData>();
        public TransactionsConfirmationRaportFormat RaportFormat { get; set; }
        /// <summary>The folder the confirmations are saved to.</summary>
        public string RaportPath { get; set; }
    }

    public class GetTransactionsConfirmationRequestPaymentData
    {
        public string PaymentAppID { get; set; }
        public string PaymentBnkID { get; set; }
        public string BatchIdentifier { get; set; }
        public string SendMsgID { get; set; }
    }

    public class GetTransactionsConfirmationResponse : ResponseBase
    {
        public List<GetTransactionsConfirmationOneMessageResponse> GetTransactionsConfirmationOneMessageResponses { get; set; } = new List<GetTransactionsConfirmationOneMessageResponse>();
    }

    public class GetTransactionsConfirmationOneMessageResponse : ResponseBase
    {
        /// <summary>The file the confirmations were saved to.</summary>
        public string FileRaportPath { get; set; }
        public List<GetTransactionsConfirmationResponsePaymentData> Payments { get; set; } = new List<GetTransactionsConfirmationResponsePaymentData>();
    }

    public class GetTransactionsConfirmationResponsePaymentData : ResponsePaymentDataBase
    {
        public bool PaymentStatusOK { get; set; }
    }

    public class SignPaymentsWithCertificateRequest : RequestBase
    {
        public List<SignPaymentsWithCertificateRequestPaymentData> Payments { get; set; } = new List<SignPaymentsWithCertificateRequestPaymentData>();
        public string SigningCertificateThumbprint { get; set; }
        public string PrincipalName { get; set; }
        public bool OnePaymentInOneMessage { get; set; }
        public bool CheckIfPaymentDataChangedSinceLastSigning { get; set; }
    }

    public class SignPaymentsWithCertificateRequestPaymentData
    {
        public SendPaymentsRequestPaymentData PaymentData { get; set; }
    }

    public class SignPaymentsWithCertificateResponse : ResponseBase
    {
        public List<SignPaymentsWithCertificateResponsePaymentData> Payments { get; set; } = new List<SignPaymentsWithCertificateResponsePaymentData>();
    }

    /// <summary>One signed payment: its signature, message id and the request the bank will be sent.</summary>
    public class SignPaymentsWithCertificateResponsePaymentData : ResponsePaymentDataBase
    {
        public bool PaymentSignedOK { get; set; }
        public string Signature { get; set; }
        public string MsgID { get; set; }
        public string BnkSendXmlRequest { get; set; }
    }

    public class AuthorizePaymentsByTokenRequest : RequestBase
    {
        public List<AuthorizePaymentsByTokenRequestPaymentData> Payments { get; set; } = new List<AuthorizePaymentsByTokenRequestPaymentData>();
        public AuthorizationByTokenLevelType AuthorizationByTokenLevel { get; set; }
    }

    public class AuthorizePaymentsByTokenRequestPaymentData
    {
        public string PaymentAppID { get; set; }
        public string PaymentBnkID { get; set; }
        public string MsgID { get; set; }
    }

    public class AuthorizePaymentsByTokenResponse : ResponseBase
    {
        public List<AuthorizePaymentsByTokenOneMessageResponse> AuthorizePaymentsByTokenOneMessageResponses { get; set; } = new List<AuthorizePaymentsByTokenOneMessageResponse>();
    }

    public class AuthorizePaymentsByTokenOneMessageResponse : ResponseBase
    {
        public List<AuthorizePaymentsByTokenResponsePaymentData> Payments { get; set; } = new List<AuthorizePaymentsByTokenResponsePaymentData>();
    }

    public class AuthorizePaymentsByTokenResponsePaymentData : ResponsePaymentDataBase
    {
        public bool PaymentAuthorizedOK { get; set; }
    }

    public class GetPaymentsHashRequest : RequestBase
    {
        public List<SendPaymentsRequestPaymentData> Payments { get; set; } = new List<SendPaymentsRequestPaymentData>();
    }

    public class GetPaymentsHashResponse : ResponseBase
    {
        /// <summary>The hash of the payments the user enters into the token.</summary>
        public string Hash { get; set; }
    }
}

namespace BnkService.Operations.SignAuthPayments
{
    /// <summary>The first step of an interactive authorization (SMS, token or certificate) of payments.</summary>
    public class InitInteractivePaymentsAuthRequest : RequestBase
    {
        public PaymentsAuthorizationType AuthorizationType { get; set; }
        public List<SendPaymentsRequestPaymentData> Payments { get; set; } = new List<SendPaymentsRequestPaymentData>();
        public string UserSignNik { get; set; }
        public string SignData { get; set; }
    }

    public class InitInteractivePaymentsAuthResponse : ResponseBase
    {
        public List<InitInteractivePaymentsAuthOneMessageResponse> InitInteractivePaymentsByTokenOneMessageResponses { get; set; } = new List<InitInteractivePaymentsAuthOneMessageResponse>();
    }

    public class InitInteractivePaymentsAuthOneMessageResponse : ResponseBase
    {
        /// <summary>The challenge the bank sent (by SMS) and expects back with the code.</summary>
        public string Challenge { get; set; }
    }

    /// <summary>The second step: the code or signature the user gave for the challenge.</summary>
    public class CompleteInteractivePaymentsAuthRequest : RequestBase
    {
        public PaymentsAuthorizationType AuthorizationType { get; set; }
        public InitInteractivePaymentsAuthResponse InitInteractivePaymentsAuthResponse { get; set; }
        public List<SendPaymentsRequestPaymentData> Payments { get; set; } = new List<SendPaymentsRequestPaymentData>();
        public string UserSignNik { get; set; }
        public string SignData { get; set; }
        public string Challenge { get; set; }
        public string SignResult { get; set; }
    }

    public class CompleteInteractivePaymentsAuthResponse : ResponseBase
    {
        public List<CompleteInteractivePaymentsAuthOneMessageResponse> CompleteInteractivePaymentsByTokenOneMessageResponses { get; set; } = new List<CompleteInteractivePaymentsAuthOneMessageResponse>();
    }

    public class CompleteInteractivePaymentsAuthOneMessageResponse : ResponseBase
    {
        /// <summary>The signature of the authorized payments.</summary>
        public string SignData { get; set; }
    }
}
