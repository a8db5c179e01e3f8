// The Apfino integration's own enums (the operations, the outcome of an invoice operation, the source of the
// AIS state and the stored integration status); written from their callers in ApfinoOptimaWrapper.
namespace Optima.Common.Logic.Apfino
{
    /// <summary>
    /// The operation the user starts against Apfino; the wrapper picks documents, counterparties and consents by it.
    /// </summary>
    public enum ActionType
    {
        Onboarding,
        AIS,
        AISCreate,
        AisCheckAccountAndService,
        AML,
        AmlGetRiskAssessments,
        ApfinoRegistrationAskForMailCode,
        Debtcollection,
        debtCollection = Debtcollection, // as 014 ApfinoDebtcollectionWizardView names it
        DebtcollectionGoCaseForInvoice,
        Factoring,
        FundInvoice,
        TransferInvoice,
        TransferInvoices,
        TransferPayment,
        TransferPayments,
        TransferCounterparty,
        TransferCounterparties,
        VerifyCounterparty,
        VerifyCounterparties,
        ViewCounterpartiesVerificationReport,
        // As 014 ApfinoCounterpartiesVerificationWizardView names them: the counterparties whose verification is due, and
        // those verified lately (IsCounterpartyToAct gives the two as exact complements).
        _AHK = VerifyCounterparties,
        _AHP = ViewCounterpartiesVerificationReport,
        GetCounterpartyVerificationReportUrl,
        GetDocumentsPaymentLink,
        // The invoice-transfer create-account wizard's registration data (014 ApfinoInvoicesCreateAccountWizardView); no
        // file gives its number: README reserved range from -1001.
        ctRegistrationBasicData = -1001,
    }

    /// <summary>
    /// The outcome of an invoice operation (debt collection case, factoring funding) as the wrapper reports it.
    /// </summary>
    public enum ApfinoInvoiceOperationStatus
    {
        NONE,
        OK,
        AlreadyDone,
        InvoiceAlreadySent,
        InvoiceRejected,
        Rejected,
        NoAuth,
        NoCounterparty,
        CounterpartyLimitExceeded,
        Timeout,
        ErrorApfinoServerIsNotAvailableTryAgainInFewMinutes,
        ErrorExchangeKeyDoesNotHaveActiveContract,
        ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt,
        ErrorTheCaseWasTemporarilyRejected,
    }

    /// <summary>
    /// Whose AIS service state is asked for: the company's own or its accounting office's.
    /// </summary>
    public enum AisResponseSource
    {
        Company,
        Accountants,
        // The two sides of the client-to-accounting-office link as 014's AIS wizard names them: the begin side is the
        // client company (Company), the end side its accounting office (Accountants); the wizard's presenter maps them.
        AisLinkBegin,
        AisLinkEnd,
    }

    /// <summary>
    /// The Apfino service whose integration status is stored (ApfinoStatusFakt / ApfinoStatusWind).
    /// </summary>
    public enum ApfinoServiceType
    {
        Factoring,
        Debtcollection,
    }

    /// <summary>
    /// The integration status stored in the configuration as an int (ApfinoStatusFakt / ApfinoStatusWind).
    /// </summary>
    public enum ApfinoIntegrationStatus
    {
        NoAccount = 0,
        AccountExistsButNoContract = 1,
        AccountAndContractExists = 2,
    }
}

namespace Optima.Common.Logic.Apfino
{
    /// <summary>
    /// The debt-collection state of an invoice (TrN_ApfinoStatWind); as for factoring (ApfinoStatFakt), 1 is the
    /// case handed over and 2 the case rejected (ApfinoOptimaFlow sets ApfinoStatWind = 1 after a delivered case).
    /// </summary>
    public enum ApfinoProcessResult
    {
        CASE_DELIVERED = 1,
        CASE_REJECTED = 2,
    }

    /// <summary>
    /// The synchronisation state of an invoice (TrN_ApfinoStatSync): 1 once Apfino holds it (ApfinoOptimaFlow
    /// sets ApfinoStatSync = 1 with a delivered case).
    /// </summary>
    public enum ApfinoSynchronizationResult
    {
        SYNCHRONIZED = 1,
    }

    /// <summary>
    /// TrN_ApfinoStatSync of an invoice handed to the closing desk as paid without the invoice itself: later
    /// transfers skip it, so it is none of the values ApfinoFilters.GetTransferInvoicesFilter takes (0, 2), nor
    /// SYNCHRONIZED (1).
    /// </summary>
    public enum ApfinoStatus
    {
        TransferToClosedeskPaidWithoutInvoice = 3,
    }

    /// <summary>
    /// The Apfino state of a counterparty, written by SyncCounterpartiesToDatabase for the ones the service took.
    /// </summary>
    public enum KontrahentApfinoStatus
    {
        CZEKA_NA_WYSLANIE_POROZUMIENIE = 1,
    }
}
