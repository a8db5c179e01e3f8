/*
 * Command codes for the AI assistant, one per action, each pinned by an explicit int. Because the
 * values are sent as numbers, a member's code must stay exactly as written. The list is not in
 * code order and the codes are sparse: 48 to 53 and 112, for example, are not used. The next free
 * code therefore cannot be read off the last line, and the whole list must be checked for
 * duplicates.
 */
namespace Optima.Common.Logic.AiAssistant
{
    /// <summary>
    /// Enum mapping AiAssistant.Shared.Commands.CommandType. Values are serialized by numeric value.
    /// </summary>
    public enum AiAssistantCommandType : int
    {
        /// <summary>
        /// Codes start at 1, so 0, the value of default(AiAssistantCommandType), names no member.
        /// </summary>
        AddInvoice = 1,
        ContractorSetPaymentMethod = 2,
        AddOrder = 3,
        GetKSeFUPO = 4, //Pobierz Numer UPO KSeF
        ContractorBlockSales = 5, //Blokada Sprzedaży Kontrahenta
        ContractorBlockKSeF = 6, //Blokada KSeF Kontrahenta
        AddReservation = 7,
        ContractorSetSaleLimit = 8, // Limit sprzedaży do kontrahenta
        AcceptDocument = 9,
        SetMinimumOrderQuantity = 10, // Zmiana minimalnej ilości zlecenia
        AddAnnualLeave = 11,
        AddRemoteWork = 12,
        AddAllowance = 13,
        ChangeRate = 14,
        AddDriverAllowance = 15,
        AddAttribute = 16, //Atrybuty
        AddAbsenceLimit = 17,
        ChangeDivision = 18,
        DateAccessionToPPK = 19, //PPK Data Przystąpienia Pracownika
        DeregistrationFromInsurance = 20,
        AddDocumentVATExportForCustormerWithPosition = 21,
        ChangeRegisterOnDocumentVATWithAccountingIdUpdate = 22,
        AddDocumentVATForCustomerWithPositionForCashAndAutomaticSettle = 23,
        ChangeEmployeeCalendar = 24,
        CalculateVATUE = 25,
        SetCalendarHolidays = 26,
        ChangeColumnKPiROnDocumentVATAndPost = 27,
        AddAccountingDecree = 28,
        /// <summary>
        /// 98 is listed among the 20s; position in the list has no effect, because only the value
        /// is sent.
        /// </summary>
        ContractorSetVatByIssueDate = 98,
        AddPayroll = 29,
        AddPIT4AdvancePayments = 30,
        AddCompanyCashAccount = 31,
        SettleInvoiceWithEmployeeAdvance = 32,
        SettleEURPaymentWithCBRecordWithCurrencyChange = 33,
        SettleTwoInvoicesAndAddCompensation = 34,
        AddBalanceConfirmationForCustomer = 35,
        /// <summary>
        /// 109 and 110 are listed after 35 but continue the numbering that goes past 108.
        /// </summary>
        AddPaymentReminderForCustomer = 109,
        AddInterestNoteForCustomer = 110,
        ContractorSetEInvoiceAgreement = 36,
        ContractorSetPaymentDeadline = 37,
        ContractorSetDefaultPrice = 38,
        ContractorGroupSetDefaultPrice = 39,
        ContractorSetDefaultDiscount = 40,
        ItemGroupSetDefaultPrice = 41,
        ItemSetMinMargin = 42,
        ItemSetMaxDiscount = 43,
        ChangeEmployeeTaxMethod = 44,
        ChangeEmployeeInabilityCode = 45,
        ChangeEmployeeTaxDeducitbleExpanses = 46,
        ChangeEmployeeFTE = 47,
        /// <summary>
        /// The codes jump from 47 to 54 here, and then skip 55 to 60 before 61.
        /// </summary>
        AddContractor = 54,
        AddItemGroup = 61,
        ContractorSetRecipient = 62,
        ItemSetAttributeNewInEShop = 65,
        ContractorSetEMail = 66,
        AddWarehouseMovement = 67,
        AddSalesOrderReleaseToInvoice = 68,
        AddPurchaseOrderReceiptToPurchaseOrder = 70,
        ChangeTaxRelief = 72,
        RecalcAbsenceLimit = 74,
        ChangeDailyNorm = 75,
        ChangeStance = 76,
        ValidityPeriodicExaminations = 77,
        AddWTRCard = 78,
        AddAbsenceLimit188 = 79,
        AddReleaseDate = 80,
        CopyTradeDocument = 81,
        PrintReceipt = 82,
        /// <summary>
        /// 90 is followed by 100; no member uses the codes in between.
        /// </summary>
        CalculateJpkV7 = 90,
        AcceptDocuments = 100,
        DateResignationFromPPK = 106, //PPK Data Rezygnacji Pracownika
        AddPIT11Declaration = 107,
        CopyVatDocument = 108,
        AddItem = 111,
        ImportAccountStatementFromBnkServiceAiAssistantCommand = 113,
        /// <summary>
        /// The last three codes, 999997, 999998 and 99999, lie far above the rest; 99999 has five
        /// digits and the other two have six.
        /// </summary>
        SettleContractorAccount = 999997,
        AddAssetDepreciation = 999998,
        PrePostDocumentVAT = 99999,
    }
}
