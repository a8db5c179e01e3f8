/*
 * Enums that describe a client profile: alerts, registry lookup results, activity kind, advance
 * payments, accounting type, account sort columns, document delivery and taxation form.
 */
namespace Optima.Common.Logic.AiAgent.ClientProfile.Models
{
  public enum ClientProfileAlert
  {
    /// <summary>
    /// Numbering starts at 1, so MissingRegon is 2 and MissingOwnerBankAccount is 7, and 0 matches
    /// no alert.
    /// </summary>
    CompanyAccountNotOnWhiteList = 1,

    MissingRegon,

    MissingAddress,

    MissingPhone,

    MissingEmail,

    MissingOwnerShares,

    MissingOwnerBankAccount,
  }

  public enum WhiteListAccountStatus
  {
    Registered,

    NotRegistered,

    NoRegistryResponse,
  }

  public enum VatRegistryStatus
  {
    Active,

    Exempt,

    NotRegistered,

    NoRegistryResponse,
  }

  public enum ActivityKind
  {
    Business,

    Rental,

    EconomicZone,
  }

  public enum AdvancePaymentFrequency
  {
    Monthly,

    Quarterly,

    Simplified,
  }

  public enum ClientProfileAccountingType
  {
    /// <summary>
    /// This enum also starts at 1, so TaxBook is 2 and FullAccounting is 3.
    /// </summary>
    LumpSum = 1,

    TaxBook,

    FullAccounting,
  }

  public enum ClientProfileAccountsSortColumn
  {
    Name,

    Number,

    Currency,

    Status,
  }

  public enum DocumentDeliveryMode
  {
    ClientDeliversThemselves,

    InternetDocumentExchange,

    DistributedWork,
  }

  public enum TaxationForm
  {
    Cit,

    TaxScale,

    LinearTax,

    LumpSum,
  }
}
