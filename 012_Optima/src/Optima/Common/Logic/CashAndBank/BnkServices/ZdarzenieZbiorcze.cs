namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using System.Collections.Generic;

    /// <summary>
    /// Struktura przechowuje informację o spakowanym zdarzeniu zbiorczym utworzonym na potrzeby płatności zbiorczych oraz listę powiązanych z nim zdarzeń CDC.
    /// </summary>
    public class ZdarzenieZbiorcze
    {
        public string opisPrzelewuZbiorczego;
        public string numerPrzelewuZbiorczego;
        public int PodmiotTyp;
        public int PodmiotID;
        public string PodmiotAkronim;
        public decimal Suma;
        public string ElixirOZbiorczy;
        public bool SplitPay;
        public string SplitPayNipE;
        public string SplitPayNrDok;
        public decimal SplitPaySumaKwotVAT;
        public ZdarzenieCDC zdarzenieCDC;
        /// <summary>
        /// Identifiers of all the events merged into this grouped payment; Suma and
        /// SplitPaySumaKwotVAT are the totals over these events.
        /// </summary>
        public List<int> BZdIDs;
    }
}
