// Stands in for the payment operations' data of the bank web-service client library (BnkService): the
// send-payments request, one payment's data, with the members the ERP sets and reads.
using System;
using System.Collections.Generic;
using Optima.Common.Enums;

namespace BnkService
{
    /// <summary>Who the payment goes to: an entity, a person, the tax office (US) or the social insurer (ZUS).</summary>
    public enum BeneficiaryType
    {
        Entity,
        Person,
        Us,
        Zus,
    }

    /// <summary>Who bears the transfer charges (the bank's CDCOplatyPonosi setting).</summary>
    public enum ChargesPayedBy
    {
        Principal = 0,
        Beneficiary = 1,
        Shared = 2,
    }

    public enum AuthorizationByTokenLevelType
    {
        L1,
        L2,
    }

    /// <summary>A package of payments sent together, with its signature.</summary>
    public class BatchData
    {
        public string BatchIdentifier { get; set; }
        public string BatchName { get; set; }
        public string Sign { get; set; }
    }

    public class SendPaymentsRequest : RequestBase
    {
        public List<SendPaymentsRequestPaymentData> Payments { get; set; } = new List<SendPaymentsRequestPaymentData>();
        public int PaymentsCount { get; set; }
        public DateTime OperationDate { get; set; }
        public string PrincipalName { get; set; }
        public bool OnePaymentInOneMessage { get; set; }
        public bool CheckIfPaymentDataChangedSinceLastSigning { get; set; }
        public List<BatchData> BatchData { get; set; }
        public string EnteringUserNik { get; set; }
        public AuthorizationByTokenLevelType AuthorizationByTokenLevel { get; set; }
        public bool SignRequest { get; set; }
        public CertificateType SigningCertificateType { get; set; }
        public string SigningCertificateThumbprint { get; set; }
        public string Pin { get; set; }
        public SignatureStatementDeclarationResponse SignatureStatementDeclarationResponse { get; set; }
        public bool Editable { get; set; }
        public bool WaitingForFunds { get; set; }
    }

    /// <summary>One payment as the bank service takes it. The Sepa* arrays hold the four SEPA parties in order.</summary>
    public class SendPaymentsRequestPaymentData
    {
        private const int SepaParties = 4;

        public string PaymentAppID { get; set; }
        public string BatchIdentifier { get; set; }
        public string LastMsgID { get; set; }
        public string LastPaymentBnkID { get; set; }
        public string BnkXmlRequest { get; set; }
        /// <summary>The operators' signatures the payment carries (IPKO takes more than one).</summary>
        public List<string> Signatures { get; set; } = new List<string>();
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string CurrencySymbol { get; set; }
        public bool IsSystemCurrency { get; set; }
        public string Description { get; set; }
        public PriorytetPlatnosci PaymentPriority { get; set; }
        public ChargesPayedBy ChargesPayedBy { get; set; }

        public string PrincipalName { get; set; }
        public string PrincipalAddress { get; set; }
        public string PrincipalCountryCode { get; set; }
        public AccountNumber PrincipalAccountNumber { get; set; }
        public string PrincipalBankBIC { get; set; }
        public string PrincipalBankCountryCode { get; set; }
        public string PrincipalBankIdentificationNumber { get; set; }
        public string PrincipalBankContact { get; set; }
        public string PrincipalBankContactPerson { get; set; }

        public BeneficiaryType BeneficiaryType { get; set; }
        public string BeneficiaryName { get; set; }
        public string BeneficiaryAddress { get; set; }
        public string BeneficiaryAddress_Street { get; set; }
        public string BeneficiaryAddress_BuildingNumber { get; set; }
        public string BeneficiaryAddress_FlatNumber { get; set; }
        public string BeneficiaryAddress_PostalCode { get; set; }
        public string BeneficiaryAddress_City { get; set; }
        public string BeneficiaryAddress_CtrySubDvsn { get; set; }
        public string BeneficiaryCountryCode { get; set; }
        public AccountNumber BeneficiaryAccountNumber { get; set; }
        public string BeneficiaryBankName { get; set; }
        public string BeneficiaryBankAddress { get; set; }
        public string BeneficiaryBankBIC { get; set; }
        public string BeneficiaryBankCountryCode { get; set; }
        public string BeneficiaryBankIdentificationNumber { get; set; }

        public bool IsSplitPayment { get; set; }
        public decimal SplitPaymentVAT { get; set; }
        public string SplitPaymentIDC { get; set; }
        public string SplitPaymentINV { get; set; }
        public string SplitPaymentTXT { get; set; }
        public string SplitPaymentDescription { get; set; }

        public string TaxNIP { get; set; }
        public string TaxRegon { get; set; }
        public string TaxPeriodNum { get; set; }
        public string TaxPeriodId { get; set; }
        public string TaxFormId { get; set; }
        public string TaxItemId { get; set; }
        public string Tax_IC_UC_AddtlInf { get; set; }

        public bool IsSepaPayment { get; set; }
        public bool[] IsSepaFilled { get; set; } = new bool[SepaParties];
        public bool[] SepaIsPerson { get; set; } = new bool[SepaParties];
        public string[] SepaName { get; set; } = new string[SepaParties];
        public string[] SepaIdent { get; set; } = new string[SepaParties];
        public string[] SepaIdentTyp { get; set; } = new string[SepaParties];
        public string[] SepaIdentWyst { get; set; } = new string[SepaParties];
        public string[] SepaIdentBICBEI { get; set; } = new string[SepaParties];
        public DateTime[] SepaPersonBirthDate { get; set; } = new DateTime[SepaParties];
        public string[] SepaPersonCountryOfBirth { get; set; } = new string[SepaParties];
        public string[] SepaPersonPrvcOfBirth { get; set; } = new string[SepaParties];
        public string[] SepaPersonCityOfBirth { get; set; } = new string[SepaParties];
    }

    public class SendPaymentsResponse : ResponseBase
    {
        public List<SendPaymentsOneMessageResponse> SendPaymentsOneMessageResponses { get; set; } = new List<SendPaymentsOneMessageResponse>();
    }

    /// <summary>One message of a send: its id, the bank's task, the date and the payments it carried.</summary>
    public class SendPaymentsOneMessageResponse : ResponseBase
    {
        public string SendMsgId { get; set; }
        public string TaskId { get; set; }
        public DateTime OperationDate { get; set; }
        /// <summary>The bank took only part of the batch.</summary>
        public bool BatchPartiallySentError { get; set; }
        /// <summary>The XML request the bank was sent for the message.</summary>
        public string BnkXmlRequest { get; set; }
        public List<SendPaymentsResponsePaymentData> Payments { get; set; } = new List<SendPaymentsResponsePaymentData>();
    }

    /// <summary>One sent payment: whether the bank took it, its id at the bank and the status the bank gave.</summary>
    public class SendPaymentsResponsePaymentData : ResponsePaymentDataBase
    {
        public bool PaymentSentOK { get; set; }
        public string PaymentBnkID { get; set; }
        public string BatchIdentifier { get; set; }
        public string StatusCode { get; set; }
        public List<string> AdditionalMessages { get; set; } = new List<string>();
    }
}
