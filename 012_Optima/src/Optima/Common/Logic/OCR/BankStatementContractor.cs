namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// Counterparty of a transaction. Each part of the address is a separate string, so nothing
    /// here checks or joins them.
    /// </summary>
    public class BankStatementContractor
    {
        // IBAN number (bank account)
        public string iban { get; set; }

        // Full name or company name
        public string name { get; set; }

        // Street name
        public string street { get; set; }

        // Building number
        public string building { get; set; }

        // Postal code
        public string postalCode { get; set; }

        // City
        public string city { get; set; }
    }
}
