using Optima.Common.DataAccess.Slowniki.Enums;

namespace Optima.Common.DataAccess.Slowniki.Entities
{
    public class KontrahentSearch
    {
        /// <summary>
        /// The defaults search neither by farmer status, currency nor payments. Expired and Type
        /// keep their default values.
        /// </summary>
        public KontrahentSearch()
        {
            Representative = null;
            // IsFarmer and IsNotFarmer are separate flags, so both can be false, meaning no filter
            // on this status.
            IsFarmer = false;
            IsNotFarmer = false;
            FindCurrency = false;
            CurrencySymbol = null;
            FindPayments = false;
            AmountAbove = false;
            // Amount is only meaningful when FindPayments is true. AmountAbove picks whether
            // matches lie above or below it.
            Amount = 0.00M;
        }

        /// <summary>
        /// Osoba reprezentująca kontrahenta, nullable
        /// </summary>
        public string Representative
        {
            get; set;
        }

        /// <summary>
        /// Szukanie kontrahentów oznaczonych jako rolnik
        /// </summary>
        public bool IsFarmer
        {
            get;
            set;
        }


        /// <summary>
        /// Szukanie kontrahentów, o których wiadomo, że nie są rolnikami
        /// </summary>
        public bool IsNotFarmer { get; set; }

        /// <summary>
        /// Czy wyszukiwanie uwzględnia walutę, w której operujemy
        /// </summary>
        public bool FindCurrency
        {
            get; set;
        }

        /// <summary>
        /// Symbol waluty, gdzie FindCurrency == true
        /// </summary>
        public string CurrencySymbol
        {
            get; set;
        }

        /// <summary>
        /// Czy wyszukiwanie uwzględnia wartość płatności klienta
        /// </summary>
        public bool FindPayments
        {
            get; set;
        }

        /// <summary>
        /// Tryb otwarcia wyszukiwarki kontrahenta -- powyżej "AmountAbove = true" lub poniżej "AmountAbove = false"  Amount
        /// </summary>
        public bool AmountAbove
        {
            get; set;
        }

        /// <summary>
        /// Kwota wartości płatności, używana gdy FindPayments == true
        /// </summary>
        public decimal Amount
        {
            get; set;
        }

        /// <summary>
        /// Określa czy wyszukiwanie uwzględnia osoby ze statusem nieaktywny.
        /// </summary>
        public bool Expired { get; set; }


        /// <summary>
        /// Typ kontrahenta
        /// </summary>
        public KntTypeEnum Type { get; set; }
    }
}
