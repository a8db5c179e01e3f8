namespace Optima.Common.View.Presenters.Lookups
{
    /// <summary>
    /// Typy dokumentów księgowanych wykorzystywanych w Transakcjach na Kartotekach
    /// </summary>
    public class TypyDokumentowKsiegowanych
    {
        /// <summary>
        /// These numbers identify posted document types. The members are not consecutive, so a
        /// value cannot be derived from a member's position in the list and must be taken from its
        /// explicit number.
        /// </summary>
        public enum Typ
        {
            /// <summary>
            /// "Typ_TraNag"
            /// Transakcja (ErpTrN)
            /// </summary>
            TraNag = 1,

            /// <summary>
            /// "Typ_VatNag"
            /// Rejestr VAT (ErpVaN)
            /// Obsługa rcp (HrmRcN)
            /// </summary>
            VatNag = 2,

            /// <summary>
            /// "Typ_DeklNag"
            /// </summary>
            DeklNag = 6,

            /// <summary>
            /// "Typ_TrwaleHist"
            /// Zużycie - historia
            /// </summary>
            TrwaleHist = 7,

            /// <summary>
            /// "Typ_BnkRaporty"
            /// Bank - rozliczenie raportów
            /// </summary>
            BnkRaporty = 9,

            /// <summary>
            /// "Typ_ListyPlac"
            /// Pracownik - lista płac (PrsLiN)
            /// </summary>
            ListyPlac = 10,

            /// <summary>
            /// "Typ_NotaOdsetkowa"
            /// </summary>
            NotaOdsetkowa = 11,

            /// <summary>
            /// "Typ_EwidDodatkowa"
            /// Rejestr szczególny (ErpEDN)
            /// </summary>
            EwidDodatkowa = 12,

            /// <summary>
            /// "Typ_BnkRozKwoty"
            /// Rzeczywiste wpłaty/wypłaty (BnkRlW, BnkRlZ)
            /// </summary>
            BnkRozKwoty = 13,

            /// <summary>
            /// "Typ_BnkRozKwotyMW"
            /// Dowolny dokument finansowy na kwotę rzeczywistą (BnkRlW, BnkRlZ)
            /// </summary>
            BnkRozKwotyMW = 43,

            /// <summary>
            /// "Typ_NagNotaOdsetkowaKH"
            /// </summary>
            NagNotaOdsetkowaKH = 49,

            /// <summary>
            /// "Typ_Kompensata"
            /// </summary>
            Kompensata = 50,

            /// <summary>
            /// "Typ_Delegacje"
            /// </summary>
            Delegacje = 108,

            /// <summary>
            /// "Typ_PonaglenieZaplaty"
            /// </summary>
            PonaglenieZaplaty = 222
        }
    }
}
