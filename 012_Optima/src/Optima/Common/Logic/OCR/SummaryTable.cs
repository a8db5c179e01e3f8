namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// Invoice totals kept as three independent values. Nothing here checks that netto plus vat
    /// equals brutto.
    /// </summary>
    public class SummaryTable
    {
        // Total amount without VAT
        public decimal netto { get; set; }

        // Total amount including VAT
        public decimal brutto { get; set; }

        // Total VAT amount
        public decimal vat { get; set; }
    }
}
