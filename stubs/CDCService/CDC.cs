// Stands in for the CDC bank web-service proxy (namespace CDCService.CDC): the ISO 20022 messages (pain.001 transfer
// orders, pain.002 status reports, camt.052/053 account reports and statements) and the bank-side extensions the
// ERP exchanges with the CDC service, as plain data classes with only the members the ERP reads or sets.
using System;

namespace CDCService.CDC
{
    public enum BalanceCounterparty1Code { ACRDSET }
    public enum BalanceType10Code { CLAV, OPBD }
    public enum BalanceType10Code1 { CLAV, OPBD }
    public enum BalanceType12Code1 { OPBD, CLBD }
    public enum ChargeBearerType1Code2 { DEBT, CRED, SHAR, SLEV }
    public enum CreditDebitCode { CRDT, DBIT }
    public enum CreditDebitCode1 { CRDT, DBIT }
    public enum CreditDebitCode2 { CRDT, DBIT }
    public enum ItemChoiceType { IBAN }
    public enum ItemChoiceType1 { BkAcctId }
    public enum ItemChoiceType22 { IBAN1 }
    public enum ItemChoiceType46 { Cd }
    public enum ItemChoiceType51 { Prtry }
    public enum ItemChoiceType52 { Prtry }
    public enum ItemChoiceType54 { Prtry }
    public enum ItemChoiceType8 { IBAN2007Identifier }
    public enum PaymentMethod3Code { TRF }
    public enum Priority2Code1 { NORM, HIGH }
    public enum StatementFormat { MT940 }
    public enum TransactionIndividualStatus3Code { ACSC, PDNG, RCVD, i_111, i_112, i_114, i_115, i_117, i_119, i_999, RJCT, CANC, ACWC }

    public class AccountCriteria4
    {
        public CashAccountSearchCriteria4[] SchCrit { get; set; }
    }
    public class AccountCriteriaDefinition4Choice
    {
        public object Item { get; set; }
    }
    public class AccountIdentification
    {
        public AccountIdentification3Choice EQ { get; set; }
    }
    public class AccountIdentification1
    {
        public AccountIdentification3Choice1 EQ { get; set; }
    }
    public class AccountIdentification1Choice
    {
        public object Item { get; set; }
        public ItemChoiceType ItemElementName { get; set; }
    }
    public class AccountIdentification3Choice
    {
        public object Item { get; set; }
        public ItemChoiceType8 ItemElementName { get; set; }
    }
    public class AccountIdentification3Choice1
    {
        public object Item { get; set; }
        public ItemChoiceType22 ItemElementName { get; set; }
    }
    public class AccountIdentification4Choice
    {
        public object Item { get; set; }
    }
    public class AccountIdentification4Choice3
    {
        public object Item { get; set; }
    }
    public class AccountIdentificationSearchCriteriaChoice
    {
        public object Item { get; set; }
        public ItemChoiceType1 ItemElementName { get; set; }
    }
    public class AccountQueryDefinition4
    {
        public AccountCriteriaDefinition4Choice AcctCrit { get; set; }
    }
    public class AccountReportCriteria
    {
        public NewCriteria NewCrit { get; set; }
    }
    public class AccountReportQueryDefinition
    {
        public AccountReportCriteria AcctRptCrit { get; set; }
    }
    public class AccountReportValueSearch
    {
        public DatePeriodDetails2 DtSch { get; set; }
    }
    public class AccountStatement2
    {
        public CashBalance3[] Bal { get; set; }
        public DateTimePeriodDetails FrToDt { get; set; }
        public ReportEntry21[] Ntry { get; set; }
    }
    public class Accounts4
    {
        public AcctRptType[] AcctRpt { get; set; }
    }
    public class AcctRptType
    {
        public object Item { get; set; }
    }
    public class ActiveOrHistoricCurrencyAndAmount
    {
        public string Ccy { get; set; }
        public decimal Value { get; set; }
    }
    public class ActiveOrHistoricCurrencyAndAmount3
    {
        public string Ccy { get; set; }
        public string Value { get; set; }
    }
    public class AmountType3Choice1
    {
        public string Ccy { get; set; }
        public object Item { get; set; }
        public ValueType Value { get; set; }
    }
    public class BalanceDetails4
    {
        public BalanceType3Choice[] BalTp { get; set; }
        public BalanceCounterparty1Code CtrPtyTp { get; set; }
    }
    public class BalanceType3Choice
    {
        public CdOrPrtryType CdOrPrtry { get; set; }
        public object Item { get; set; }
    }
    public class BkToCstmrAcctRptType
    {
        public RptType[] Rpt { get; set; }
    }
    public class BkToCstmrStmtType
    {
        public AccountStatement2[] Stmt { get; set; }
    }
    public class BranchAndFinancialInstitutionIdentification43
    {
        public FinancialInstitutionIdentification73 FinInstnId { get; set; }
    }
    public class CashAccount16
    {
        public AccountIdentification4Choice Id { get; set; }
    }
    public class CashAccount163
    {
        public AccountIdentification4Choice3 Id { get; set; }
    }
    public class CashAccountDetails4
    {
        public string Ccy { get; set; }
        public MultilateralBalance1[] MulBal { get; set; }
    }
    public class CashAccountSearchCriteria4
    {
        public AccountIdentificationSearchCriteriaChoice[] AcctId { get; set; }
        public BalanceDetails4[] Bal { get; set; }
    }
    public class CashBalance3
    {
        public ActiveOrHistoricCurrencyAndAmount Amt { get; set; }
        public CreditDebitCode2 CdtDbtInd { get; set; }
        public TpType Tp { get; set; }
    }
    public class CategoryPurpose1Choice1
    {
        public object Item { get; set; }
        public ItemChoiceType52 ItemElementName { get; set; }
    }
    public class CdOrPrtryType
    {
        public object Item { get; set; }
    }
    public class ClearingSystemIdentification2Choice3
    {
        public object Item { get; set; }
    }
    public class ClearingSystemMemberIdentification23
    {
        public ClearingSystemIdentification2Choice3 ClrSysId { get; set; }
        public string MmbId { get; set; }
    }
    public class CreditTransferTransactionInformation10
    {
        public AmountType3Choice1 Amt { get; set; }
        public PartyIdentification324 Cdtr { get; set; }
        public CashAccount163 CdtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification43 CdtrAgt { get; set; }
        public ChargeBearerType1Code2 ChrgBr { get; set; }
        public bool ChrgBrSpecified { get; set; }
        public string InstrForDbtrAgt { get; set; }
        public PaymentIdentification1 PmtId { get; set; }
        public PaymentTypeInformation19 PmtTpInf { get; set; }
        public Purpose2Choice2 Purp { get; set; }
        public RemittanceInformation53 RmtInf { get; set; }
        public TaxInformation32 Tax { get; set; }
        public PartyIdentification324 UltmtCdtr { get; set; }
        public PartyIdentification324 UltmtDbtr { get; set; }
    }
    public class CustomerCreditTransferInitiationV03
    {
        public GroupHeader32 GrpHdr { get; set; }
        public PaymentInstructionInformation3[] PmtInf { get; set; }
    }
    public class CustomerPaymentStatusReportV03
    {
        public GroupHeader36 GrpHdr { get; set; }
        public OriginalGroupInformation20 OrgnlGrpInfAndSts { get; set; }
        public OriginalPaymentInformation1[] OrgnlPmtInfAndSts { get; set; }
    }
    public class DateAndDateTimeChoice
    {
        public DateTime Item { get; set; }
    }
    public class DateAndPlaceOfBirth3
    {
        public DateTime BirthDt { get; set; }
        public string CityOfBirth { get; set; }
        public string CtryOfBirth { get; set; }
        public string PrvcOfBirth { get; set; }
    }
    public class DatePeriodDetails2
    {
        public DateTime FrDt { get; set; }
        public DateTime ToDt { get; set; }
    }
    public class DatePeriodDetails4
    {
        public object Item { get; set; }
    }
    public class DateTimePeriodDetails
    {
        public DateTime FrDtTm { get; set; }
        public DateTime ToDtTm { get; set; }
    }
    public class Document
    {
        public GetAccountV04 GetAcct { get; set; }
    }
    public class Document12
    {
        public GetPaymentStatusReport GetPayStsRpt { get; set; }
    }
    public class Document13
    {
        public CustomerPaymentStatusReportV03 CstmrPmtStsRpt { get; set; }
    }
    public class Document16
    {
        public BkToCstmrAcctRptType BkToCstmrAcctRpt { get; set; }
        public CustomerCreditTransferInitiationV03 CstmrCdtTrfInitn { get; set; }
        public GetAccountV04 GetAcct { get; set; }
        public GetStatement GetStmt { get; set; }
        public RtrAcctType RtrAcct { get; set; }
    }
    public class Document2
    {
        public ErrRptType ErrRpt { get; set; }
    }
    public class Document3
    {
        public GetAccountReport GetAcctRpt { get; set; }
    }
    public class Document5
    {
        public GetStatement GetStmt { get; set; }
    }
    public class Document6
    {
        public BkToCstmrStmtType BkToCstmrStmt { get; set; }
    }
    public class ElmtType
    {
        public string ElmtNm { get; set; }
        public string ElmtPth { get; set; }
    }
    public class EntryDetails
    {
        public EntryTransaction[] TxDtls { get; set; }
    }
    public class EntryDetails1
    {
        public EntryTransaction2[] TxDtls { get; set; }
    }
    public class EntryTransaction
    {
        public TransactionReferences2 Refs { get; set; }
        public TransactionParty2 RltdPties { get; set; }
        public RemittanceInformation5 RmtInf { get; set; }
    }
    public class EntryTransaction2
    {
        public TransactionReferences2 Refs { get; set; }
        public TransactionParty21 RltdPties { get; set; }
        public RemittanceInformation5 RmtInf { get; set; }
    }
    public class ErrRptType
    {
        public ValidationResult3[] ErrDesc { get; set; }
    }
    public class FinancialInstitutionIdentification73
    {
        public string BIC { get; set; }
        public ClearingSystemMemberIdentification23 ClrSysMmbId { get; set; }
        public GenericFinancialIdentification13 Othr { get; set; }
    }
    public class GenericAccountIdentification1
    {
        public string Id { get; set; }
    }
    public class GenericAccountIdentification11
    {
        public string Id { get; set; }
    }
    public class GenericAccountIdentification13
    {
        public string Id { get; set; }
    }
    public class GenericFinancialIdentification13
    {
        public string Id { get; set; }
    }
    public class GenericOrganisationIdentification13
    {
        public string Id { get; set; }
        public string Issr { get; set; }
        public OrganisationIdentificationSchemeName1Choice3 SchmeNm { get; set; }
    }
    public class GenericPersonIdentification13
    {
        public string Id { get; set; }
        public string Issr { get; set; }
        public PersonIdentificationSchemeName1Choice3 SchmeNm { get; set; }
    }
    public class GetAccountBalanceRequestType
    {
        public Document Document { get; set; }
    }
    public class GetAccountBalanceResponseType
    {
        public Document16 Document { get; set; }
    }
    public class GetAccountReport
    {
        public AccountReportQueryDefinition AcctRptQryDef { get; set; }
        public MessageIdentyfication MsgId { get; set; }
    }
    public class GetAccountReportRequestType
    {
        public Document3 Document { get; set; }
    }
    public class GetAccountReportResponse
    {
        public GetAccountReportResponseType GetAccountReportResponse1 { get; set; }
    }
    public class GetAccountReportResponseType
    {
        public Document16 Document { get; set; }
    }
    public class GetAccountV04
    {
        public AccountQueryDefinition4 AcctQryDef { get; set; }
        public MessageIdentification MsgId { get; set; }
    }
    public class GetPaymentStatusReport
    {
        public GrpHeader GrpHdr { get; set; }
        public OriginalGrpInfoAndStatus OrgnlGrpInfAndSts { get; set; }
    }
    public class GetPaymentStatusReportRequestType
    {
        public Document12 Document { get; set; }
    }
    public class GetPaymentStatusReportResponseType
    {
        public Document13 Document { get; set; }
    }
    public class GetStatement
    {
        public MessageIdentyfication1 MsgId { get; set; }
        public StatementQueryDefinition StmtQryDef { get; set; }
    }
    public class GetStatementRequestType
    {
        public Document5 Document { get; set; }
    }
    public class GetStatementResponse
    {
        public GetStatementResponse1Type GetStatementResponse1 { get; set; }
    }
    public class GetStatementResponse1Type
    {
        public object Item { get; set; }
    }
    public class GetStatementResponseType
    {
        public object Item { get; set; }
    }
    public class GroupHeader32
    {
        public DateTime CreDtTm { get; set; }
        public PartyIdentification324 InitgPty { get; set; }
        public string MsgId { get; set; }
        public string NbOfTxs { get; set; }
    }
    public class GroupHeader36
    {
        public DateTime CreDtTm { get; set; }
    }
    public class GrpHeader
    {
        public DateTime CreDtTm { get; set; }
        public MessageId MsgId { get; set; }
    }
    public class LocalInstrument2Choice1
    {
        public object Item { get; set; }
        public ItemChoiceType51 ItemElementName { get; set; }
    }
    public class MessageId
    {
        public string Id { get; set; }
    }
    public class MessageIdentification
    {
        public string Id { get; set; }
    }
    public class MessageIdentyfication
    {
        public string Id { get; set; }
    }
    public class MessageIdentyfication1
    {
        public string Id { get; set; }
    }
    public class MultilateralBalance1
    {
        public decimal Amt { get; set; }
        public CreditDebitCode CdtDbtInd { get; set; }
        public BalanceType3Choice Tp { get; set; }
    }
    public class NewCriteria
    {
        public SearchCriteria SchCrit { get; set; }
    }
    public class NewCriteria1
    {
        public SearchCriteria1 SchCrit { get; set; }
    }
    public class OrganisationIdentification4
    {
        public string BICOrBEI { get; set; }
        public GenericPersonIdentification13[] Othr { get; set; }
    }
    public class OrganisationIdentification41
    {
        public string BICOrBEI { get; set; }
        public GenericPersonIdentification13[] Othr { get; set; }
    }
    public class OrganisationIdentification43
    {
        public string BICOrBEI { get; set; }
        public GenericOrganisationIdentification13[] Othr { get; set; }
    }
    public class OrganisationIdentificationSchemeName1Choice3
    {
        public string Item { get; set; }
        public ItemChoiceType46 ItemElementName { get; set; }
    }
    public class OriginalGroupInformation20
    {
        public string OrgnlMsgId { get; set; }
    }
    public class OriginalGrpInfoAndStatus
    {
        public string OrgnlMsgId { get; set; }
    }
    public class OriginalPaymentInformation1
    {
        public PaymentTransactionInformation25[] TxInfAndSts { get; set; }
    }
    public class Party6Choice
    {
        public object Item { get; set; }
    }
    public class Party6Choice1
    {
        public object Item { get; set; }
    }
    public class Party6Choice3
    {
        public object Item { get; set; }
    }
    public class PartyIdentification32
    {
        public Party6Choice Id { get; set; }
        public string Nm { get; set; }
    }
    public class PartyIdentification321
    {
        public Party6Choice1 Id { get; set; }
        public string Nm { get; set; }
    }
    public class PartyIdentification324
    {
        public Party6Choice3 Id { get; set; }
        public string Nm { get; set; }
        public PostalAddress63 PstlAdr { get; set; }
    }
    public class PaymentIdentification1
    {
        public string EndToEndId { get; set; }
    }
    public class PaymentInstructionInformation3
    {
        public bool BtchBookg { get; set; }
        public bool BtchBookgSpecified { get; set; }
        public CreditTransferTransactionInformation10[] CdtTrfTxInf { get; set; }
        public ChargeBearerType1Code2 ChrgBr { get; set; }
        public bool ChrgBrSpecified { get; set; }
        public PartyIdentification324 Dbtr { get; set; }
        public CashAccount163 DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification43 DbtrAgt { get; set; }
        public string NbOfTxs { get; set; }
        public string PmtInfId { get; set; }
        public PaymentMethod3Code PmtMtd { get; set; }
        public PaymentTypeInformation19 PmtTpInf { get; set; }
        public DateTime ReqdExctnDt { get; set; }
    }
    public class PaymentTransactionInformation25
    {
        public string OrgnlEndToEndId { get; set; }
        public string OrgnlInstrId { get; set; }
        public StatusReasonInformation8[] StsRsnInf { get; set; }
        public TransactionIndividualStatus3Code TxSts { get; set; }
    }
    public class PaymentTypeInformation19
    {
        public CategoryPurpose1Choice1 CtgyPurp { get; set; }
        public Priority2Code1 InstrPrty { get; set; }
        public bool InstrPrtySpecified { get; set; }
        public LocalInstrument2Choice1 LclInstrm { get; set; }
        public ServiceLevel8Choice1 SvcLvl { get; set; }
    }
    public class PersonIdentification5
    {
        public DateAndPlaceOfBirth3 DtAndPlcOfBirth { get; set; }
        public GenericPersonIdentification13[] Othr { get; set; }
    }
    public class PersonIdentification51
    {
        public DateAndPlaceOfBirth3 DtAndPlcOfBirth { get; set; }
        public GenericPersonIdentification13[] Othr { get; set; }
    }
    public class PersonIdentification53
    {
        public string Day { get; set; }
        public DateAndPlaceOfBirth3 DtAndPlcOfBirth { get; set; }
        public string Month { get; set; }
        public GenericPersonIdentification13[] Othr { get; set; }
        public string Year { get; set; }
    }
    public class PersonIdentificationSchemeName1Choice3
    {
        public string Item { get; set; }
    }
    public class PostalAddress63
    {
        public string[] AdrLine { get; set; }
        public string Ctry { get; set; }
    }
    public class Purpose2Choice2
    {
        public object Item { get; set; }
        public ItemChoiceType54 ItemElementName { get; set; }
    }
    public class ReferredDocumentInformation33
    {
        public string Nb { get; set; }
    }
    public class RemittanceInformation5
    {
        public string[] Ustrd { get; set; }
    }
    public class RemittanceInformation53
    {
        public StructuredRemittanceInformation73[] Strd { get; set; }
        public string[] Ustrd { get; set; }
    }
    public class ReportEntry2
    {
        public ActiveOrHistoricCurrencyAndAmount Amt { get; set; }
        public DateAndDateTimeChoice BookgDt { get; set; }
        public CreditDebitCode1 CdtDbtInd { get; set; }
        public EntryDetails[] NtryDtls { get; set; }
    }
    public class ReportEntry21
    {
        public ActiveOrHistoricCurrencyAndAmount Amt { get; set; }
        public DateAndDateTimeChoice BookgDt { get; set; }
        public CreditDebitCode2 CdtDbtInd { get; set; }
        public EntryDetails1[] NtryDtls { get; set; }
    }
    public class RptType
    {
        public ReportEntry2[] Ntry { get; set; }
    }
    public class RtrAcctType
    {
        public object Item { get; set; }
    }
    public class SearchCriteria
    {
        public AccountIdentification AcctId { get; set; }
        public object Item { get; set; }
    }
    public class SearchCriteria1
    {
        public AccountIdentification1 AcctId { get; set; }
        public StatementFormat StmtFrmt { get; set; }
        public StatementValueSearch StmtValDt { get; set; }
    }
    public class ServiceLevel8Choice1
    {
        public object Item { get; set; }
    }
    public class StatementCriteria
    {
        public NewCriteria1 NewCrit { get; set; }
    }
    public class StatementQueryDefinition
    {
        public StatementCriteria StmtCrit { get; set; }
    }
    public class StatementValueSearch
    {
        public DatePeriodDetails4 DtSch { get; set; }
    }
    public class StatusReason6Choice
    {
        public string Item { get; set; }
    }
    public class StatusReasonInformation8
    {
        public string[] AddtlInf { get; set; }
        public StatusReason6Choice Rsn { get; set; }
    }
    public class StructuredRemittanceInformation73
    {
        public string[] AddtlRmtInf { get; set; }
        public ReferredDocumentInformation33[] RfrdDocInf { get; set; }
    }
    public class TaxInformation32
    {
        public TaxParty22 Dbtr { get; set; }
        public TaxRecord12[] Rcrd { get; set; }
    }
    public class TaxParty22
    {
        public string RegnId { get; set; }
        public string TaxId { get; set; }
    }
    public class TaxRecord12
    {
        public string AddtlInf { get; set; }
        public string FrmsCd { get; set; }
        public string Tp { get; set; }
    }
    public class TpType
    {
        public CdOrPrtryType CdOrPrtry { get; set; }
    }
    public class TransactionParty2
    {
        public PartyIdentification32 Cdtr { get; set; }
        public CashAccount16 CdtrAcct { get; set; }
        public PartyIdentification32 Dbtr { get; set; }
        public CashAccount16 DbtrAcct { get; set; }
        public PartyIdentification32 UltmtCdtr { get; set; }
        public PartyIdentification32 UltmtDbtr { get; set; }
    }
    public class TransactionParty21
    {
        public PartyIdentification321 Cdtr { get; set; }
        public CashAccount16 CdtrAcct { get; set; }
        public PartyIdentification321 Dbtr { get; set; }
        public CashAccount16 DbtrAcct { get; set; }
        public PartyIdentification321 UltmtCdtr { get; set; }
        public PartyIdentification321 UltmtDbtr { get; set; }
    }
    public class TransactionReferences2
    {
        public string EndToEndId { get; set; }
        public string InstrId { get; set; }
    }
    public class TransferRequestType
    {
        public Document16 Document { get; set; }
    }
    public class ValidationResult3
    {
        public ElmtType[] Elmt { get; set; }
        public string RuleId { get; set; }
    }
}
