// Stands in for the data classes of the Apfino client library (ApfinoService.Model, ApfinoService.Wrapper.Model,
// ApfinoService.Factoring): the requests and answers the wrappers send and read, with the members the ERP uses.
using System;
using System.Collections.Generic;

namespace ApfinoService.Model
{
    /// <summary>Who provides the factoring service (stored as an int in ApfinoFaktTypDostawcy).</summary>
    public enum FactoringVendorType
    {
        DALNERIX_FINANCE_SERVICES = 0,
        ALIOR_BANK = 1,
        Faktoria = 2,
        Knf = 3,
        MbankFaktoring = 4,
        FactoringSwissLifeSelect = 5,
        // Compared only (014 ApfinoFactoringWizardView); no file shows their stored codes: README reserved range from -1001.
        PayU = -1001,
        Undefined = -1002,
        GetBack = -1003,
        Knf327 = -1004, // compared only (014 ApfinoOptimaFlow)
    }

    public class Address
    {
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string ApartmentNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string RegionName { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
    }

    public class Consent
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Text { get; set; }
        public bool Required { get; set; }
        public bool Selected { get; set; }
    }

    public class Terms
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string Text { get; set; }
    }

    public class UserData
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }

    public class CompanyData
    {
        public string TaxId { get; set; }
        public string Name { get; set; }
        public Address Address { get; set; }
    }

    public class Invoice
    {
        public string InvoiceId { get; set; }
        public string Number { get; set; }
        public string InvoiceType { get; set; }
        public string CorrectedInvoiceId { get; set; }
        public string FileId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyTaxId { get; set; }
        public string CounterpartyName { get; set; }
        public string CounterpartyTaxId { get; set; }
        public int CounterpartyType { get; set; }
        public Address CounterpartyAddress { get; set; }
        public string AccountNumber { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal NetAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public string PaymentType { get; set; }
        public bool SplitPayment { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime SellDate { get; set; }
        public DateTime DueDate { get; set; }
    }

    public class Payment
    {
        public string PaymentId { get; set; }
        public string PaymentType { get; set; }
        public string DocumentId { get; set; }
        public string DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string CorrectedDocumentId { get; set; }
        public string CorrectedDocumentType { get; set; }
        public string correctionReason { get; set; }
        public string[] Title { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public decimal VatAmount { get; set; }
        public bool SplitPayment { get; set; }
        public bool Payable { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime DueDate { get; set; }
        public string SenderName { get; set; }
        public string SenderTaxId { get; set; }
        public Address SenderAddress { get; set; }
        public string RecipientName { get; set; }
        public string RecipientTaxId { get; set; }
        public Address RecipientAddress { get; set; }
        public string RecipientAccountNumber { get; set; }
    }

    public class Counterparty
    {
        public string CounterpartyId { get; set; }
        public string Name { get; set; }
        public string TaxId { get; set; }
        public string Email { get; set; }
        public bool Active { get; set; }
        public bool Client { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    public class ContactData
    {
        public string Email { get; set; }
        public string Phone { get; set; }
    }

    public class DictionaryEntry
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class PaymentLink
    {
        public string PaymentId { get; set; }
        public string PayNowUrl { get; set; }
        public string PayLaterUrl { get; set; }
    }

    public class PaymentsLinksResponse
    {
        public PaymentLink[] List { get; set; }
    }

    public class RegistrationConsentsRequest
    {
        public string Source { get; set; }
        public string Feature { get; set; }
        public string CompanyTaxId { get; set; }
        public string CompanyName { get; set; }
    }

    public class RegistrationConsentsResponse
    {
        public string ApplicationId { get; set; }
        public Consent[] Consents { get; set; }
        public DictionaryEntry[] RegistrationTypes { get; set; }
    }

    public class RegistrationDataRequest
    {
        public string ApplicationId { get; set; }
        public string RegistrationType { get; set; }
        public UserData UserData { get; set; }
        public CompanyData CompanyData { get; set; }
        public string[] Consents { get; set; }
    }

    public class RegistrationAuthRequest
    {
        public string ApplicationId { get; set; }
        public string AuthMethod { get; set; }
    }

    public class RegistrationAuthResponse { }

    public class RegistrationConfirmRequest
    {
        public string ApplicationId { get; set; }
        public string Code { get; set; }
    }

    public class RegistrationConfirmResponse
    {
        public string Key { get; set; }
    }

    public class RegistrationDebtcollectionConsentsRequest
    {
        public string ApplicationId { get; set; }
    }

    public class RegistrationDebtcollectionConsentsResponse
    {
        public Consent[] Consents { get; set; }
    }

    public class RegistrationDebtcollectionDataRequest
    {
        public string ApplicationId { get; set; }
        public string Phone { get; set; }
        public string[] Consents { get; set; }
        public Invoice[] Invoices { get; set; }
    }

    public class RegistrationInvoicesDataRequest
    {
        public string ApplicationId { get; set; }
        public Invoice[] Invoices { get; set; }
    }

    public class CaseConditionsResponse
    {
        public Terms Terms { get; set; }
        public decimal AmountToRecover { get; set; }
        public decimal PredictedFee { get; set; }
        public Consent[] consents { get; set; }
    }

    public class CaseRequest
    {
        public CaseRequest() { }

        public CaseRequest(Invoice[] _invoices)
        {
            Invoices = _invoices;
        }

        public Invoice[] Invoices { get; set; }
        public string Terms { get; set; }
        public string[] Consents { get; set; }
        public string Comment { get; set; }
        public ContactData counterpartyContactData { get; set; }
    }

    public class FundingConditionsResponse
    {
        public bool Success { get; set; }
        // The funding conditions the factoring wizard shows (014 ApfinoFactoringWizardView).
        public decimal FundingMaxAmount { get; set; }
        public decimal FundingPredictedCommission { get; set; }
        public decimal FundingDeposit { get; set; }
        public decimal FundingPayout { get; set; }
        public string FundingCurrency { get; set; }
        public DateTime FundingDate { get; set; }
        public DateTime FundingExtendedDate { get; set; }
    }
}

namespace ApfinoService.Wrapper.Model
{
    /// <summary>Whether the client has an account and a contract for a service, and with which vendor.</summary>
    public class ApfinoServiceState
    {
        public bool accountExists { get; set; }
        public bool contractExists { get; set; }
        public ApfinoService.Model.FactoringVendorType vendorType { get; set; }
    }

    public class ApfinoVycServiceState { }

    public class ApfinoVycReport
    {
        public DateTime verificationDate { get; set; }
    }

    public class AccountsTransactionInfo { }
    public class CounterpartyRiskAssessment { }
    public class AmlStateResponse { }
}

namespace ApfinoService.Factoring
{
    public class FundingRequest
    {
        public string InvoiceId { get; set; }
        public decimal FundingAmount { get; set; }
        public string FileId { get; set; }
    }
}
