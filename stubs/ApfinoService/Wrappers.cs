// Stands in for the service wrappers of the Apfino client library (ApfinoService.Wrapper.*): one class per
// portal area, each operation a call of ApfinoServiceWrapperBaseBase.Post to <area>/<operation>.
using System;
using System.Collections.Generic;
using ApfinoService.Errors;
using ApfinoService.Model;
using ApfinoService.Wrapper.Model;

namespace ApfinoService.Wrapper.Registration
{
    /// <summary>Sign-up of a new client: consents, registration data, the confirmation code.</summary>
    public class ApfinoServiceWrapperRegistration : ApfinoServiceWrapperBaseBase
    {
        public ApfinoServiceWrapperRegistration(object _flurlClient, bool useFastClient = true, bool _throwExceptions = false)
            : base(_flurlClient, useFastClient) { }

        public RegistrationConsentsResponse GetRegistrationConsents(RegistrationConsentsRequest _request) => Post<RegistrationConsentsResponse>("registration", "consents", _request);
        public void SendRegistrationData(RegistrationDataRequest _request) => Post<object>("registration", "data", _request);
        public RegistrationAuthResponse AskForRegistrationCode(RegistrationAuthRequest _request) => Post<RegistrationAuthResponse>("registration", "auth", _request);
        public RegistrationConfirmResponse ConfirmRegistrationCode(RegistrationConfirmRequest _request) => Post<RegistrationConfirmResponse>("registration", "confirm", _request);
        public RegistrationDebtcollectionConsentsResponse GetRegistrationDebtcollectionConsents(RegistrationDebtcollectionConsentsRequest _request) => Post<RegistrationDebtcollectionConsentsResponse>("registration", "debtcollectionConsents", _request);
        public void SendRegistrationDebtcollectionData(RegistrationDebtcollectionDataRequest _request) => Post<object>("registration", "debtcollectionData", _request);
        public void SendRegistrationInvoicesData(RegistrationInvoicesDataRequest _request) => Post<object>("registration", "invoicesData", _request);
    }
}

namespace ApfinoService.Wrapper.Auth
{
    public class ApfinoServiceWrapperAuth : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperAuth(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        private class VerifyResponse { public bool Authorized; }

        /// <summary>Whether the client (for the accounting office's NIP) is authorised to exchange data.</summary>
        public bool Verify() => Post<VerifyResponse>("auth", "verify", new { TaxId = taxID })?.Authorized ?? false;
    }
}

namespace ApfinoService.Wrapper.AIS
{
    public class ApfinoServiceWrapperAIS : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperAIS(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        public void GetAisCompanyServiceState(ref bool _accountExists, ref bool _contractIsActive)
        {
            var state = Post<ApfinoServiceState>("ais", "companyServiceState", new { TaxId = taxID });
            _accountExists = state?.accountExists ?? false;
            _contractIsActive = state?.contractExists ?? false;
        }

        public void GetAisAccountantsServiceState(ref bool _accountExists, ref bool _contractIsActive)
        {
            var state = Post<ApfinoServiceState>("ais", "accountantsServiceState", new { TaxId = taxID });
            _accountExists = state?.accountExists ?? false;
            _contractIsActive = state?.contractExists ?? false;
        }

        public List<AccountsTransactionInfo> GetTransactions(string _accountNumber, string _accountNumberType, DateTime _fromDate, DateTime _toDate)
            => Post<List<AccountsTransactionInfo>>("ais", "transactions", new { AccountNumber = NormalizeAccountNumber(_accountNumber), AccountNumberType = _accountNumberType, FromDate = _fromDate, ToDate = _toDate, TaxId = taxID });
    }
}

namespace ApfinoService.Wrapper.AML
{
    public class ApfinoServiceWrapperAML : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperAML(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        public AmlStateResponse GetAmlServiceState() => Post<AmlStateResponse>("aml", "serviceState", new { TaxId = taxID });

        public List<CounterpartyRiskAssessment> GetRiskAssessments(string[] _taxIds) => Post<List<CounterpartyRiskAssessment>>("aml", "riskAssessments", new { TaxIds = _taxIds, TaxId = taxID });
    }
}

namespace ApfinoService.Wrapper.Vyc
{
    /// <summary>Counterparty verification ("verify your contractor") reports.</summary>
    public class ApfinoServiceWrapperVyc : ApfinoServiceWrapperBase
    {
        private readonly string clientVersion;

        public ApfinoServiceWrapperVyc(string _secret, string _clientID, string _clientVersion, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens)
        {
            clientVersion = _clientVersion;
        }

        public ApfinoVycServiceState GetVycServiceState() => Post<ApfinoVycServiceState>("vyc", "serviceState", new { TaxId = taxID, ClientVersion = clientVersion });

        public List<ApfinoVycReport> GetReports(DateTime _updateDate, bool _withDetails, bool _onlyChanged)
            => Post<List<ApfinoVycReport>>("vyc", "reports", new { UpdateDate = _updateDate, WithDetails = _withDetails, OnlyChanged = _onlyChanged, TaxId = taxID, ClientVersion = clientVersion });

        public ApfinoVycReport GetReportDetails(string _taxId, bool _withDetails, bool _onlyChanged)
            => Post<ApfinoVycReport>("vyc", "reportDetails", new { CounterpartyTaxId = NormalizeTaxID(_taxId), WithDetails = _withDetails, OnlyChanged = _onlyChanged, TaxId = taxID, ClientVersion = clientVersion });

        private class OrderResponse { public string OrderId; }

        /// <summary>Orders reports for the NIPs; returns the order id.</summary>
        public string OrderReports(string[] _taxIds) => Post<OrderResponse>("vyc", "orderReports", new { TaxIds = _taxIds, TaxId = taxID, ClientVersion = clientVersion })?.OrderId;
    }
}

namespace ApfinoService.Wrapper.Counterparties
{
    public class ApfinoServiceWrapperCounterparties : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperCounterparties(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        private class TransferResponse { public List<List<string>> Packages; public bool TryToLimit; }

        /// <summary>
        /// Sends the counterparties; returns the numbers the service took, package by package. _tryToLimit tells
        /// that the service asks for a credit limit to be set for them.
        /// </summary>
        public List<List<string>> TransferCounterparties(Counterparty[] _counterparties, out bool _tryToLimit)
        {
            var answer = Post<TransferResponse>("counterparties", "transfer", new { Counterparties = _counterparties, TaxId = taxID });
            _tryToLimit = answer?.TryToLimit ?? false;
            return answer?.Packages ?? new List<List<string>>();
        }
    }
}

namespace ApfinoService.Wrapper.Payments
{
    public class ApfinoServiceWrapperPayments : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperPayments(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useFastClient = true, bool _throwNoAccountingOfficeException = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken) { }

        private class TransferResponse { public List<List<string>> Packages; public bool MayBeLost; }

        /// <summary>
        /// Sends the payments; returns the ids the service took, package by package. _transferedMayBeLost is set
        /// when a package went out but its answer did not come back.
        /// </summary>
        public List<List<string>> TransferPayments(Payment[] _payments, ref bool _transferedMayBeLost)
        {
            var answer = Post<TransferResponse>("payments", "transfer", new { Payments = _payments, TaxId = taxID });
            _transferedMayBeLost = answer?.MayBeLost ?? false;
            return answer?.Packages ?? new List<List<string>>();
        }

        public void CancelPayment(string _paymentId) => Post<object>("payments", "cancel", new { PaymentId = _paymentId, TaxId = taxID });

        public PaymentsLinksResponse GetPaymentsLinks(Payment[] _payments) => Post<PaymentsLinksResponse>("payments", "links", new { Payments = _payments, TaxId = taxID });
    }
}

namespace ApfinoService.Wrapper.Debtcollection
{
    public class ApfinoServiceWrapperDebtcollection : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperDebtcollection(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        public ApfinoServiceState GetDebtcollectionServiceState() => Post<ApfinoServiceState>("debtcollection", "serviceState", new { TaxId = taxID });

        public CaseConditionsResponse GetCaseConditions(Invoice[] _invoices) => Post<CaseConditionsResponse>("debtcollection", "caseConditions", new { Invoices = _invoices, TaxId = taxID });

        public void GoCase(CaseRequest _caseRequest) => Post<object>("debtcollection", "case", _caseRequest);
    }
}

namespace ApfinoService.Wrapper.Factoring
{
    public class ApfinoServiceWrapperFactoring : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperFactoring(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        public ApfinoServiceState GetFactoringServiceState() => Post<ApfinoServiceState>("factoring", "serviceState", new { TaxId = taxID });

        public FundingConditionsResponse GetFundingConditions(Invoice _invoice, string _invoicePdfBase64) => Post<FundingConditionsResponse>("factoring", "fundingConditions", new { Invoice = _invoice, Pdf = _invoicePdfBase64, TaxId = taxID });

        private class FundResponse { public bool Success; }

        public bool FundInvoice(ApfinoService.Factoring.FundingRequest _request) => Post<FundResponse>("factoring", "fund", _request)?.Success ?? false;
    }
}

namespace ApfinoService.Wrapper.Portal
{
    internal static class PortalArea { }
}

namespace ApfinoService.Wrapper
{
    public class ApfinoServiceWrapperInvoices : ApfinoServiceWrapperBase
    {
        public ApfinoServiceWrapperInvoices(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_secret, _clientID, _taxID, _flurlClient, _accessToken, useCFCRestApiIdsIfSet, tryRefreshExpiredTokens) { }

        private class TransferResponse { public List<List<string>> Packages; public bool MultipleHeaderFlags; }

        /// <summary>
        /// Sends the invoices; returns their numbers grouped by the packages the service accepted.
        /// _multipleHeaderFlags tells that the service found more than one header flag set on an invoice.
        /// </summary>
        public List<List<string>> TransferInvoices(Invoice[] _invoices, out bool _multipleHeaderFlags)
        {
            var answer = Post<TransferResponse>("invoices", "transfer", new { Invoices = _invoices, TaxId = taxID });
            _multipleHeaderFlags = answer?.MultipleHeaderFlags ?? false;
            return answer?.Packages ?? new List<List<string>>();
        }
    }
}
