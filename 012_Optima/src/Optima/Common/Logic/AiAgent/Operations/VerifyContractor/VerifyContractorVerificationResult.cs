/*
 * Enums for contractor verification: the overall result, the contractor's VAT status and the
 * outcome of a GUS lookup.
 */
namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
  public enum ContractorVerificationResult
  {
    Unverified = 0,
    Verified = 1,
    NewContractor = 2,
    MismatchedName = 3,
    MissingInGusAndTable = 4,
    InTableButNotInGus = 5,
    BankAccountNotWhitelisted = 6,
    BankAccountMissing = 7,
    BankAccountChanged = 8,
    VatStatusNotActive = 9,
    VatStatusExempt = 10,
    VatStatusNotActiveHistoryOk = 11,
    VatStatusExemptHistoryOk = 12,
    VatStatusBecameActive = 13,
    VatStatusLostActive = 14,
  }

  public enum ContractorVatStatus
  {
    /// <summary>
    /// Values are explicit and not contiguous: Unknown is -1, and NipError, IncorrectDate and
    /// ServiceError are 9, 10 and 11.
    /// </summary>
    Unknown = -1,
    NotRegistered = 0,
    Active = 1,
    Exempt = 2,
    NipError = 9,
    IncorrectDate = 10,
    ServiceError = 11,
  }

  public enum ContractorGusLookupStatus
  {
    Found,

    NotFound,

    Unavailable,
  }
}
