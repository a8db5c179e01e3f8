// Stands in for ApfinoService.Errors (Apfino client library): the errors the service calls raise.
using System;

namespace ApfinoService.Errors
{
    /// <summary>The service did not answer in time or could not be reached.</summary>
    public class ApfinoTimeoutException : Exception
    {
        public ApfinoTimeoutException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>The service refused the client's credentials or the access token (HTTP 401/403).</summary>
    public class AuthClientAccessDeniedException : Exception
    {
        public AuthClientAccessDeniedException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>The exchange key could not be verified.</summary>
    public class BadExchangeKeyException : Exception
    {
        public BadExchangeKeyException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class BadExchangeKeyInvalidIssuerException : BadExchangeKeyException
    {
        public BadExchangeKeyInvalidIssuerException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class BadExchangeKeyNoSecretOrClientIDException : BadExchangeKeyException
    {
        public BadExchangeKeyNoSecretOrClientIDException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>An error the finance portal (CFC) answered with; CfcErrorCode is the code it gave.</summary>
    public class CfcException : Exception
    {
        public string CfcErrorCode { get; }

        public CfcException(string message, string cfcErrorCode = null, Exception inner = null) : base(message, inner)
        {
            CfcErrorCode = cfcErrorCode;
        }
    }

    public class CfcPaymentsLinksNoContractException : CfcException { public CfcPaymentsLinksNoContractException(string m, string c = null) : base(m, c) { } }
    public class CfcDebtcollectionCaseRejectedException : CfcException { public CfcDebtcollectionCaseRejectedException(string m, string c = null) : base(m, c) { } }
    public class CfcDebtcollectionCaseSubmitedException : CfcException { public CfcDebtcollectionCaseSubmitedException(string m, string c = null) : base(m, c) { } }
    public class CfcFactoringFundingConditionsFundedException : CfcException { public CfcFactoringFundingConditionsFundedException(string m, string c = null) : base(m, c) { } }
    public class CfcFactoringFundingConditionsNoCounterpartyException : CfcException { public CfcFactoringFundingConditionsNoCounterpartyException(string m, string c = null) : base(m, c) { } }
    public class CfcFactoringFundingConditionsRejectedException : CfcException { public CfcFactoringFundingConditionsRejectedException(string m, string c = null) : base(m, c) { } }
    public class CfcFactoringFundingFundedException : CfcException { public CfcFactoringFundingFundedException(string m, string c = null) : base(m, c) { } }
    public class CfcFactoringFundingRejectedException : CfcException { public CfcFactoringFundingRejectedException(string m, string c = null) : base(m, c) { } }
    public class CfcRegistrationClientIncorrectCodeException : CfcException { public CfcRegistrationClientIncorrectCodeException(string m, string c = null) : base(m, c) { } }
    public class CfcRegistrationClientInvalidDataException : CfcException { public CfcRegistrationClientInvalidDataException(string m, string c = null) : base(m, c) { } }
    public class AisNoConsentException : CfcException { public AisNoConsentException(string m, string c = null) : base(m, c) { } }
    public class AisConsentExpiredException : CfcException { public AisConsentExpiredException(string m, string c = null) : base(m, c) { } }
    public class AmlCounterpartiesNoSubscriptionException : CfcException { public AmlCounterpartiesNoSubscriptionException(string m, string c = null) : base(m, c) { } }
}
