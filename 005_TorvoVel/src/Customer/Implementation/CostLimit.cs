/*
 * Plain data holder for one debtor limit: an amount, an amount after the payment term, days after
 * the term, and a start date with an optional end date.
 */
using System;

namespace TorvoVel.Customer.Implementation
{
    /// <summary>
    /// Struktura danych dla klasy Subiekt.DaneDluznika.DaneWybranegoLimitu.
    /// </summary>
    public class CostLimit : ICostLimit
    {
        public decimal Amount { get; set; }

        public decimal AmountAfterPaymentTerm { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime? DateTo { get; set; }

        public int DaysAfterPaymentTerm { get; set; }

        public int? Id { get; set; }
    }
}
