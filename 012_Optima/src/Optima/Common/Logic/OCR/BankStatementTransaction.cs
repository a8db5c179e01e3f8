namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// One recognized statement line. The date stays a string as read, so callers must parse it
    /// themselves.
    /// </summary>
    public class BankStatementTransaction
    {
        // Transaction date
        public string date { get; set; }

        // Transaction amount
        public decimal amount { get; set; }

        // Transaction description stored as single string
        public string description { get; set; }

        // Information about counterparty
        public BankStatementContractor contractor { get; set; }
    }
}
