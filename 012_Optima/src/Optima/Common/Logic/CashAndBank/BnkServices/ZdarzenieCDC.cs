namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using Optima.Common;
    using Optima.Common.Enums;
    using System;

    /// <summary>
    /// Wykorzystywane przy przetwarzaniu przelewów wychodzących
    /// </summary>
    public class ZdarzenieCDC
    {
        /// <summary>
        /// Identifier of the cash and bank event this transfer comes from; it is compared with
        /// element BZdID values when elements are matched to payments.
        /// </summary>
        public int BZdID;

        public string opisPrzelewuBiezacego;

        /// <summary>
        /// client order number 
        /// </summary>
        public string CDCIdentKomunikatu;

        /// <summary>
        /// bank order number
        /// </summary>
        public string CDCIdentPrzelewuBank;

        /// <summary>
        /// poprzedni kod CDC przelewu
        /// </summary>
        public string CDCPoprzedniKodKomunikatu;

        /// <summary>
        /// identyfikatory wierszy importu pliku (BEw_BEwID - Import.Wiersze)
        /// </summary>
        public string ImportWierszID;

        /// <summary>
        /// The four podmiotTo flags are combined by podmiotToUrzad below, so a new office kind must
        /// be added there as well.
        /// </summary>
        public bool podmiotToUS;

        public bool podmiotToZUS;

        /// <summary>
        /// true - jeżeli przelew dotyczy &lt; importu wypłat emerytur lub innych świadczeń z ZUS &gt;
        /// wykorzystywany tylko przy imporcie plików w postaci elektronicznej
        /// </summary>
        public bool typPodmiotuToZUS;

        public bool podmiotToIC;

        public bool podmiotToUC;

        public string PodmiotNazwa;

        public string PodmiotAdres;

        public string PodmiotKraj;

        public PodmiotType podmiotTyp;

        public bool podmiotOsFiz;

        public DateTime Data;

        public string Waluta;

        public string RachunekNr;

        public decimal Kwota;

        public string ElixirO1;

        public string ElixirO2;

        public string ElixirO3;

        public string ElixirO4;

        public PriorytetPlatnosci priorytet;

        public string NRBBanku;

        public string krajBanku;

        public string swiftBanku;

        public bool PrzelewSEPA;

        public string CDCOsobaKontaktowa;

        public string CDCKontakt;

        public OP_KASBOLib.IBZdCDCSEPAInfo CDCSEPAInfoZlec;

        public OP_KASBOLib.IBZdCDCSEPAInfo CDCSEPAInfoPierwZlec;

        public OP_KASBOLib.IBZdCDCSEPAInfo CDCSEPAInfoKontr;
        public OP_KASBOLib.IBZdCDCSEPAInfo CDCSEPAInfoFinalOdb;

        public DateTime dataWyslania;

        /// <summary>
        /// Holds the latest bank status; its kodKomunikatu drives the event state through
        /// ObliczStanZdarzeniaKB.
        /// </summary>
        public CDCStatusPrzelewu CDCStatus;

        /// <summary>
        /// Identyfikator w systemie zewnętrznym - do importu
        /// </summary>
        public string ExpImpID;

        /// <summary>
        /// The SplitPay fields belong together; the VAT amount, NIP and document number only matter
        /// when SplitPay is true.
        /// </summary>
        public bool SplitPay;
        public decimal SplitPayKwotaVAT;
        public string SplitPayNipE;
        public string SplitPayNrDok;

        /// <summary>
        /// The batch identifier on the Optima side (int) and on the bank side (string) are
        /// separate; PaczkaPodpisy carries the signature hash compared after acceptance.
        /// </summary>
        public int PaczkaIdOpt;
        public string PaczkaIdBnk;
        public string PaczkaPodpisy;


        /// <summary>
        /// Skrócona właściwość określająca czy podmiot jest urzędem; służy do uproszczenia ifów
        /// </summary>
        public bool podmiotToUrzad
        {
            get
            {
                // True when any one office flag is set.
                return this.podmiotToUS || this.podmiotToZUS || this.podmiotToIC || this.podmiotToUC;
            }
        }
    }
}
