/*
 * Plain data model for a client profile: identifiers, contact data, accounting, VAT and CIT
 * settings, tax offices, declarations, owners and bank accounts. ClientProfileData holds lists of
 * OwnerProfile and CompanyBankAccount, and each owner points to an OwnerShare. Each constructor
 * sets every string to empty and every list to a new empty list, so readers can read or append
 * without null checks. Nullable dates and frequencies start as null, and an owner's Share starts
 * unset.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Models
{
    public class ClientProfileData
    {
        public string Nip { get; set; }

        public string Regon { get; set; }

        public ActivityKind ActivityKind { get; set; }

        public string Address { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public ClientProfileAccountingType AccountingType { get; set; }

        /// <summary>
        /// Either bound of the accounting period may be null.
        /// </summary>
        public DateTime? AccountingPeriodFrom { get; set; }

        public DateTime? AccountingPeriodTo { get; set; }

        public bool CashBasisCosts { get; set; }

        public bool HasCostAccounts4 { get; set; }

        public bool HasCostAccounts5 { get; set; }

        public bool CashBasisVat { get; set; }

        public bool QuarterlyVat { get; set; }

        public VatRegistryStatus VatStatus { get; set; }

        public bool SettlesCit { get; set; }

        /// <summary>
        /// Null means no CIT advance frequency is set. A value of false for SettlesCit does not
        /// clear it.
        /// </summary>
        public AdvancePaymentFrequency? CitAdvances { get; set; }

        public bool QuarterlyLumpSum { get; set; }

        public IList<OwnerProfile> Owners { get; set; }

        public IList<string> VatDeclarations { get; set; }

        public IList<string> PayrollDeclarations { get; set; }

        public IList<string> OtherDeclarations { get; set; }

        public string TaxOfficeIncomeTax { get; set; }

        public string TaxOfficeVat { get; set; }

        public string TaxMicroAccount { get; set; }

        public DocumentDeliveryMode DocumentDelivery { get; set; }

        public IList<CompanyBankAccount> BankAccounts { get; set; }

        public bool IsAccountingOffice { get; set; }

        public string CompanyName { get; set; }

        public bool HasPayrollModule { get; set; }

        public ClientProfileData()
        {
            // Empty strings rather than null let callers concatenate or compare these fields
            // directly.
            Nip = string.Empty;
            Regon = string.Empty;
            Address = string.Empty;
            Phone = string.Empty;
            Email = string.Empty;
            Owners = new List<OwnerProfile>();
            VatDeclarations = new List<string>();
            PayrollDeclarations = new List<string>();
            OtherDeclarations = new List<string>();
            TaxOfficeIncomeTax = string.Empty;
            TaxOfficeVat = string.Empty;
            TaxMicroAccount = string.Empty;
            BankAccounts = new List<CompanyBankAccount>();
            CompanyName = string.Empty;
        }
    }

    public class OwnerProfile
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Null means no PIT advance frequency is set for this owner.
        /// </summary>
        public AdvancePaymentFrequency? PitAdvances { get; set; }

        public TaxationForm TaxationForm { get; set; }

        public OwnerShare Share { get; set; }

        /// <summary>
        /// An owner's accounts are bare strings, unlike the company-level CompanyBankAccount
        /// entries, which carry a name, a currency and a white-list status.
        /// </summary>
        public IList<string> BankAccounts { get; set; }

        public OwnerProfile()
        {
            Name = string.Empty;
            BankAccounts = new List<string>();
        }
    }

    public class OwnerShare
    {
        /// <summary>
        /// The share is kept as two strings, for example "1" over "2", so nothing here parses,
        /// validates or reduces the fraction.
        /// </summary>
        public string Numerator { get; set; }

        public string Denominator { get; set; }

        public OwnerShare()
        {
            Numerator = string.Empty;
            Denominator = string.Empty;
        }
    }

    public class CompanyBankAccount
    {
        public string Name { get; set; }

        public string Number { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Left at the enum's default value until set.
        /// </summary>
        public WhiteListAccountStatus WhiteListStatus { get; set; }

        public CompanyBankAccount()
        {
            Name = string.Empty;
            Number = string.Empty;
            Currency = string.Empty;
        }
    }
}
