/*
 * Mutable record of one cash or bank register entry: document numbers and dates, customer,
 * employee, office and bank codes, amount and currency, status, attributes and link ids. It has no
 * logic; the currency rate is kept as an integer ratio that CashReportItemExtension reads and
 * writes as a decimal.
 */
using TorvoVel.Attribute;
using System;
using System.Collections.Generic;

namespace TorvoVel.CashBankRegister.Implementation
{
    public class CashReportItem : ICashReportItem
    {
        public int? Id { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentFullNumber { get; set; }
        public int? CustomerId { get; set; }
        public string CustomerCode { get; set; }
        public string TargetCustomerCode { get; set; }
        public string EmployeeCode { get; set; }
        public string OfficeCode { get; set; }
        public string BankCode { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string OperationCode { get; set; }
        public string DocumentNumberSource { get; set; }
        public string Contents { get; set; }
        public string Description2 { get; set; }
        /// <summary>
        /// Divided by CurrencyRateDenominator this gives the rate; SetCurrencyRate stores the rate
        /// times 10000 here, so 1.25 is kept as 12500.
        /// </summary>
        public int CurrencyRateNumerator { get; set; }
        /// <summary>
        /// Must be non-zero before GetCurrencyRate is called; a new instance has 0 here.
        /// </summary>
        public int CurrencyRateDenominator { get; set; }
        public bool Bufor { get; set; }
        public decimal Amount { get; set; }
        public string RegisterSymbol { get; set; }
        public string AccountNumber { get; set; }
        public string OperatorAccept { get; set; }
        public string OperatorAdd { get; set; }
        /// <summary>
        /// Not initialised by the class, so it is null until a caller assigns a list.
        /// </summary>
        public List<IAttribute> AttributeList { get; set; }
        public DateTime? DateLastModification { get; set; }
        public string CurrencyCode { get; set; }
        public string PaymentFormName { get; set; }
        public int? TypeId { get; set; }
        public int? OrderId { get; set; }
        public int? ModuleAccountId { get; set; }
        public string ModuleAccountName { get; set; }
        public int? IntegrationId { get; set; }
        public string StatusName { get; set; }
        public int? StatusId { get; set; }
        public string ForeginNumber { get; set; }
    }
}
