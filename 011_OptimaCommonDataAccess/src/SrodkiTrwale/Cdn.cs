/*
 * Holds the SQL object names that the fixed-asset list queries are built from, as compile-time
 * string constants, so a query refers to a column or table through a checked C# identifier instead
 * of a typed literal. Every value equals its own identifier, character for character and case
 * included. Public const strings are copied into each calling assembly when it is compiled, so a
 * changed value reaches other assemblies only after they are rebuilt, and a renamed identifier
 * breaks their build instead.
 */
namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Names of the CDN database objects the fixed-asset lists build their SQL from: columns
    /// (series) as they are named in the tables, tables with their schema.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public static class Cdn
    {
        /// <summary>
        /// Column names, each carrying its table prefix, kept in ordinal order by value (SrTAIN_
        /// before SrTC_ before SrT_, WypAIN_ before Wyp_), and a new entry should keep that order.
        /// The Localizable(false) on the outer class tells localisation tooling that these strings
        /// must not be translated; a translated value would no longer name a column.
        /// </summary>
        public static class series
        {
            /// <summary>
            /// The two Kat_ codes and Zak_Symbol are the only entries outside the Sr and Wy prefix
            /// families.
            /// </summary>
            public const string Kat_KodOgolny = "Kat_KodOgolny";
            public const string Kat_KodSzczegol = "Kat_KodSzczegol";
            /// <summary>
            /// SrAV_ repeats many SrT_ suffixes (DataLikw, DataPrz, Grupa, KRST, Kategoria, Lp,
            /// Nazwa, NrInwent, Stan, Typ, WartoscBilan) under its own prefix, so a query on those
            /// columns needs these constants, not the SrT_ ones, because the strings differ.
            /// </summary>
            public const string SrAV_AtrybutFormat = "SrAV_AtrybutFormat";
            public const string SrAV_AtrybutKod = "SrAV_AtrybutKod";
            public const string SrAV_AtrybutNazwa = "SrAV_AtrybutNazwa";
            public const string SrAV_AtrybutWartosc = "SrAV_AtrybutWartosc";
            public const string SrAV_DataLikw = "SrAV_DataLikw";
            public const string SrAV_DataPrz = "SrAV_DataPrz";
            /// <summary>
            /// Casing differs between entries that look alike: SrAV_DeAID and SrAV_SrAID end in ID,
            /// while WyAV_DeAId and WyAV_SrAId end in Id. Keep each value exactly as written rather
            /// than making them match.
            /// </summary>
            public const string SrAV_DeAID = "SrAV_DeAID";
            public const string SrAV_Grupa = "SrAV_Grupa";
            public const string SrAV_KRST = "SrAV_KRST";
            public const string SrAV_Kategoria = "SrAV_Kategoria";
            public const string SrAV_Lp = "SrAV_Lp";
            public const string SrAV_Nazwa = "SrAV_Nazwa";
            public const string SrAV_NrInwent = "SrAV_NrInwent";
            public const string SrAV_SrAID = "SrAV_SrAID";
            public const string SrAV_SrAVID = "SrAV_SrAVID";
            public const string SrAV_SrTID = "SrAV_SrTID";
            public const string SrAV_Stan = "SrAV_Stan";
            public const string SrAV_Typ = "SrAV_Typ";
            public const string SrAV_WartoscBilan = "SrAV_WartoscBilan";
            public const string SrAV_WypID = "SrAV_WypID";
            public const string SrMU_Nazwa = "SrMU_Nazwa";
            public const string SrOO_PrcImieNazwisko = "SrOO_PrcImieNazwisko";
            /// <summary>
            /// SrTAIN_ and WypAIN_ hold the same seven suffixes (Bufor, DataDok, NumerNr,
            /// NumerPelny, NumerString, Opis and their own ID), so the two sets line up one to one.
            /// </summary>
            public const string SrTAIN_Bufor = "SrTAIN_Bufor";
            public const string SrTAIN_DataDok = "SrTAIN_DataDok";
            public const string SrTAIN_NumerNr = "SrTAIN_NumerNr";
            public const string SrTAIN_NumerPelny = "SrTAIN_NumerPelny";
            public const string SrTAIN_NumerString = "SrTAIN_NumerString";
            public const string SrTAIN_Opis = "SrTAIN_Opis";
            public const string SrTAIN_SrTAINID = "SrTAIN_SrTAINID";
            public const string SrTC_ZestawID = "SrTC_ZestawID";
            public const string SrT_DataLikw = "SrT_DataLikw";
            public const string SrT_DataPrz = "SrT_DataPrz";
            public const string SrT_DataZak = "SrT_DataZak";
            public const string SrT_Grupa = "SrT_Grupa";
            public const string SrT_KRST = "SrT_KRST";
            public const string SrT_Kategoria = "SrT_Kategoria";
            public const string SrT_KodKreskowy = "SrT_KodKreskowy";
            public const string SrT_Lp = "SrT_Lp";
            public const string SrT_Nazwa = "SrT_Nazwa";
            public const string SrT_NrInwent = "SrT_NrInwent";
            public const string SrT_Rodzaj = "SrT_Rodzaj";
            public const string SrT_SrTID = "SrT_SrTID";
            public const string SrT_Stan = "SrT_Stan";
            public const string SrT_Typ = "SrT_Typ";
            public const string SrT_VaNID = "SrT_VaNID";
            public const string SrT_WBudowie = "SrT_WBudowie";
            public const string SrT_WZestawie = "SrT_WZestawie";
            public const string SrT_WartoscBilan = "SrT_WartoscBilan";
            public const string SrT_WartoscKoszt = "SrT_WartoscKoszt";
            /// <summary>
            /// SrZH_ shares the KRST suffix and an SrTID reference with SrAV_, but its own key is
            /// written SrZH_SrZHId, ending in mixed-case Id.
            /// </summary>
            public const string SrZH_DataDo = "SrZH_DataDo";
            public const string SrZH_DataOd = "SrZH_DataOd";
            public const string SrZH_JpkCzestotliwoscOdpisu = "SrZH_JpkCzestotliwoscOdpisu";
            public const string SrZH_KRST = "SrZH_KRST";
            public const string SrZH_SrTID = "SrZH_SrTID";
            public const string SrZH_SrZHId = "SrZH_SrZHId";
            public const string SrZH_Stawka = "SrZH_Stawka";
            public const string SrZH_StawkaBil = "SrZH_StawkaBil";
            /// <summary>
            /// WyAV_ mirrors most Wyp_ suffixes (DataLikw, DataZak, DokumentNr, Ilosc,
            /// JednostkaMiary, Kategoria, Likwidacja, Lp, Nazwa, NrInwent, NumerKPR, PrcNazwisko,
            /// Stan, WartoscZakup), but this class has no WyAV_ constant for KodKreskowy or Opis.
            /// </summary>
            public const string WyAV_AtrybutFormat = "WyAV_AtrybutFormat";
            public const string WyAV_AtrybutKod = "WyAV_AtrybutKod";
            public const string WyAV_AtrybutNazwa = "WyAV_AtrybutNazwa";
            public const string WyAV_AtrybutWartosc = "WyAV_AtrybutWartosc";
            public const string WyAV_DataLikw = "WyAV_DataLikw";
            public const string WyAV_DataZak = "WyAV_DataZak";
            public const string WyAV_DeAId = "WyAV_DeAId";
            public const string WyAV_DokumentNr = "WyAV_DokumentNr";
            public const string WyAV_Ilosc = "WyAV_Ilosc";
            public const string WyAV_JednostkaMiary = "WyAV_JednostkaMiary";
            public const string WyAV_Kategoria = "WyAV_Kategoria";
            public const string WyAV_Likwidacja = "WyAV_Likwidacja";
            public const string WyAV_Lp = "WyAV_Lp";
            public const string WyAV_Nazwa = "WyAV_Nazwa";
            public const string WyAV_NrInwent = "WyAV_NrInwent";
            public const string WyAV_NumerKPR = "WyAV_NumerKPR";
            public const string WyAV_PrcNazwisko = "WyAV_PrcNazwisko";
            public const string WyAV_SrAId = "WyAV_SrAId";
            public const string WyAV_Stan = "WyAV_Stan";
            public const string WyAV_WartoscZakup = "WyAV_WartoscZakup";
            public const string WyAV_WyAVId = "WyAV_WyAVId";
            public const string WyAV_WypID = "WyAV_WypID";
            public const string WyMU_Nazwa = "WyMU_Nazwa";
            public const string WyOO_PrcImieNazwisko = "WyOO_PrcImieNazwisko";
            public const string WypAIN_Bufor = "WypAIN_Bufor";
            public const string WypAIN_DataDok = "WypAIN_DataDok";
            public const string WypAIN_NumerNr = "WypAIN_NumerNr";
            public const string WypAIN_NumerPelny = "WypAIN_NumerPelny";
            public const string WypAIN_NumerString = "WypAIN_NumerString";
            public const string WypAIN_Opis = "WypAIN_Opis";
            public const string WypAIN_WypAINID = "WypAIN_WypAINID";
            public const string Wyp_DataLikw = "Wyp_DataLikw";
            public const string Wyp_DataZak = "Wyp_DataZak";
            public const string Wyp_DokumentNr = "Wyp_DokumentNr";
            public const string Wyp_Ilosc = "Wyp_Ilosc";
            public const string Wyp_JednostkaMiary = "Wyp_JednostkaMiary";
            public const string Wyp_Kategoria = "Wyp_Kategoria";
            public const string Wyp_KodKreskowy = "Wyp_KodKreskowy";
            public const string Wyp_Likwidacja = "Wyp_Likwidacja";
            public const string Wyp_Lp = "Wyp_Lp";
            public const string Wyp_Nazwa = "Wyp_Nazwa";
            public const string Wyp_NrInwent = "Wyp_NrInwent";
            public const string Wyp_NumerKPR = "Wyp_NumerKPR";
            public const string Wyp_Opis = "Wyp_Opis";
            public const string Wyp_PrcNazwisko = "Wyp_PrcNazwisko";
            public const string Wyp_Stan = "Wyp_Stan";
            public const string Wyp_WartoscZakup = "Wyp_WartoscZakup";
            /// <summary>
            /// Wyp_WypId ends in Id, while SrAV_WypID and WyAV_WypID, which share its suffix, end
            /// in ID.
            /// </summary>
            public const string Wyp_WypId = "Wyp_WypId";
            public const string Zak_Symbol = "Zak_Symbol";
        }

        /// <summary>
        /// Table names already include the CDN schema, so they go into a FROM or JOIN clause as
        /// they are and must not be given the schema prefix again.
        /// </summary>
        public static class tables
        {
            public const string Kategorie = "CDN.Kategorie";
            public const string Trwale = "CDN.Trwale";
            public const string TrwaleAINag = "CDN.TrwaleAINag";
            /// <summary>
            /// The two AtrybutyView entries are the only names here containing View; ordinal order
            /// places TrwaleAtrybutyView between TrwaleAINag and TrwaleHist.
            /// </summary>
            public const string TrwaleAtrybutyView = "CDN.TrwaleAtrybutyView";
            public const string TrwaleHist = "CDN.TrwaleHist";
            public const string TrwaleZapisyHist = "CDN.TrwaleZapisyHist";
            public const string Wyposazenie = "CDN.Wyposazenie";
            public const string WyposazenieAINag = "CDN.WyposazenieAINag";
            public const string WyposazenieAtrybutyView = "CDN.WyposazenieAtrybutyView";
            public const string Zaklady = "CDN.Zaklady";
        }
    }
}
