/*
 * Holds shared constants and a parser for the callto URI scheme. CommonConst groups integer codes
 * and Polish display or lookup strings by domain, such as ledger columns, payment types, VAT
 * kinds, document classes, licence codes and export formats. ClassId holds COM class id strings
 * and two pairs of dictionaries keyed the same way: one gives the class id for an entity kind, the
 * other gives that entity's id column name. CalltoStyleUriParser checks a whole callto URI against
 * one regular expression and rebuilds the components it handles from that match instead of from
 * the framework's generic parsing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common;
using Optima.Common.Enums;

namespace Optima.Common
{
    /// <summary>
    /// The class is abstract and its only constructor is protected, so it cannot be created
    /// directly; a derived class can still inherit it and use the constants without the class
    /// prefix.
    /// </summary>
    public abstract class CommonConst
    {
        protected CommonConst()
        {
        }

        #region KP

        /// <summary>
        /// Column codes run from 0 to 12 with no gaps; the four _Koszty_BiR variants continue at 9
        /// to 12 after Zaszlosci instead of sitting next to their base columns, so code must
        /// compare against the named constant and not rely on position.
        /// </summary>
        public const int e_mk_KolumnaKP_NieKsiegowac = 0;
        public const int e_mk_KolumnaKP_Sprzedaz = 1;
        public const int e_mk_KolumnaKP_Pozostale = 2;
        public const int e_mk_KolumnaKP_Towary = 3;
        public const int e_mk_KolumnaKP_Uboczne = 4;
        public const int e_mk_KolumnaKP_Reklama = 5;
        public const int e_mk_KolumnaKP_Wynagrodzenia = 6;
        public const int e_mk_KolumnaKP_Inne = 7;
        public const int e_mk_KolumnaKP_Zaszlosci = 8;
        public const int e_mk_KolumnaKP_Towary_Koszty_BiR = 9;
        public const int e_mk_KolumnaKP_Uboczne_Koszty_BiR = 10;
        public const int e_mk_KolumnaKP_Wynagrodzenia_Koszty_BiR = 11;
        public const int e_mk_KolumnaKP_Inne_Koszty_BiR = 12;

        #endregion KP

        #region WZÓR PŁATNOŚCI liczniki

        /// <summary>
        /// Each format code from 0 to 2 has a display string below with the same stem plus Nazwa;
        /// this class pairs them only by name, so adding a format means adding both constants.
        /// </summary>
        public const int e_op_FormatEksportuPrzelewowZUSBrak = 0;
        public const int e_op_FormatEksportuPrzelewowZUSBSK = 1;
        public const int e_op_FormatEksportuPrzelewowZUSFortis = 2;

        public const string e_op_FormatEksportuPrzelewowZUSBrakNazwa = "-brak-";
        public const string e_op_FormatEksportuPrzelewowZUSBSKNazwa = "Bank Śląski";
        public const string e_op_FormatEksportuPrzelewowZUSFortisNazwa = "Fortis";

        /// <summary>
        /// Bank data exchange codes run from 0 to 4 and pair by stem with the Nazwa strings that
        /// follow; as with the ZUS formats, 0 goes with the "-brak-" text.
        /// </summary>
        public const int e_op_FormatWymianyDanychBankowychBrak = 0;
        public const int e_op_FormatWymianyDanychBankowychElixir = 1;
        public const int e_op_FormatWymianyDanychBankowychBresok = 2;
        public const int e_op_FormatWymianyDanychBankowychKredytBank = 3;
        public const int e_op_FormatWymianyDanychBankowychVideotel = 4;

        public const string e_op_FormatWymianyDanychBankowychBrakNazwa = "-brak-";
        public const string e_op_FormatWymianyDanychBankowychElixirNazwa = "Elixir";
        public const string e_op_FormatWymianyDanychBankowychBresokNazwa = "Bresok";
        public const string e_op_FormatWymianyDanychBankowychKredytBankNazwa = "Kredyt Bank";
        public const string e_op_FormatWymianyDanychBankowychVideotelNazwa = "Videotel";

        #endregion WZÓR PŁATNOŚCI liczniki

        #region VAT
        /// <summary>
        /// Deduction codes run from 0 to 2; the structure codes below also use 0 for their Nie
        /// value, so a 0 on its own does not say which group it came from.
        /// </summary>
        public const int e_mk_OdliczeniaVAT_Nie = 0;
        public const int e_mk_OdliczeniaVAT_Tak = 1;
        public const int e_mk_OdliczeniaVAT_Warunkowo = 2;

        public const int e_mk_StrukturaVAT_Nie = 0;
        public const int e_mk_StrukturaVAT_LiczMian = 1;
        public const int e_mk_StrukturaVAT_Mian = 2;

        /// <summary>
        /// VAT record kind codes run from 0 to 11 with no gaps.
        /// </summary>
        public const int e_OP_VATRodzajNormalna = 0;
        public const int e_OP_VATWygenerowanaWewnetrzna = 1;
        public const int e_OP_VATWygenerowanaMarza = 2;
        public const int e_OP_VATRodzajFSW = 3;
        public const int e_OP_VATRodzajFZW = 4;
        public const int e_OP_VATRodzajFMARZA = 5;
        public const int e_OP_VATRodzajZbFSW = 6;
        public const int e_OP_VATRodzajZbFZW = 7;
        public const int e_OP_VATRodzajKorektaPadoFa = 8;
        public const int e_OP_VATRodzajKorektaFadoPa = 9;
        public const int e_OP_VATRodzajTechniczna = 10;
        public const int e_OP_VATRodzajPrzeniesionaBR = 11;
        #endregion VAT

        #region Stopa rozliczenia KB

        /// <summary>
        /// Report period codes run from 0 to 4, with 0 for the NieOkreslony value.
        /// </summary>
        public const int e_op_OkresRaportowKBNieOkreslony = 0;
        public const int e_op_OkresRaportowKBDzienny = 1;
        public const int e_op_OkresRaportowKBTygodniowy = 2;
        public const int e_op_OkresRaportowKBDekadowy = 3;
        public const int e_op_OkresRaportowKBMiesieczny = 4;

        #endregion Stopa rozliczenia KB

        // Rodzaje Zakupu
        public const int e_mk_RodzajZakupow_Towary = 1;
        /// <summary>
        /// Purchase kinds start at 1, so 0 is not a valid kind in this group.
        /// </summary>
        public const int e_mk_RodzajZakupow_Inne = 2;
        public const int e_mk_RodzajZakupow_Trwale = 3;
        public const int e_mk_RodzajZakupow_Uslugi = 4;
        public const int e_mk_RodzajZakupow_NoweSrTran = 5;
        public const int e_mk_RodzajZakupow_Nieruchomosci = 6;
        public const int e_mk_RodzajZakupow_Paliwo = 7;

        // Rodzaje Sprzedazy
        public const int e_mk_RodzajSprzedazy_Towary = 1;
        /// <summary>
        /// Sale kinds use only 1, 4 and 5, the same numbers as the purchase kinds Towary, Uslugi
        /// and NoweSrTran, which leaves 2 and 3 unused for sales.
        /// </summary>
        public const int e_mk_RodzajSprzedazy_Uslugi = 4;
        public const int e_mk_RodzajSprzedazy_SrodkiTransportu = 5;

        // Status rozliczenia  i typę daty  w analizie dokumentów
        public const int e_op_StatusRozliczeniaNiePodlega = 0;
        public const int e_op_StatusRozliczeniaNieRozliczono = 1;
        public const int e_op_StatusRozliczeniaRozliczonoCalkowicie = 2;
        public const int e_op_StatusRozliczeniaRozliczonoCzesciowo = 3;

        //rodzaje plątności
        public const int e_mk_TypPlatnosciKasa = 1;
        /// <summary>
        /// Payment type codes run from 1 to 4; 0 is not a payment type here.
        /// </summary>
        public const int e_mk_TypPlatnosciBank = 2;
        public const int e_mk_TypPlatnosciKarta = 3;
        public const int e_mk_TypPlatnosciKompensata = 4;

        //Nazwy platnosci
        public const string e_mk_TypPlatnosciKasaNazwa = "Gotówka";
        /// <summary>
        /// Display names for the four payment types, listed in the same order as the codes 1 to 4.
        /// </summary>
        public const string e_mk_TypPlatnosciBankNazwa = "Przelew";
        public const string e_mk_TypPlatnosciKartaNazwa = "Karta";
        public const string e_mk_TypPlatnosciKompensataNazwa = "Kompensata";

        public const string e_MK_KasaDomyslna = "-domyślna-";

        //Rodzaje rejestrów
        public const int e_MK_nRjstrZak = 1;
        public const int e_MK_nRjstrSprz = 2;


        /// <summary>
        /// The Prymityw values are plain lowercase words except PrymitywBrak, which starts with
        /// '@', and PrymitywNumerS, which ends in an uppercase S; string == is ordinal and
        /// case-sensitive, so the exact casing matters.
        /// </summary>
        public const string e_op_KategorieKosztowe = "Koszty";
        public const string e_op_KategoriePrzychodowe = "Przychody";
        public const string e_op_PrymitywBrak = "@brak";
        public const string e_op_PrymitywSymbol = "symbol";
        public const string e_op_PrymitywRejestr = "rejestr";
        public const string e_op_PrymitywMiesiac = "miesiac";
        public const string e_op_PrymitywRokKal = "rok_kal";
        public const string e_op_PrymitywRokObr = "rok_obr";
        public const string e_op_PrymitywMagazyn = "magazyn";
        public const string e_op_PrymitywNumer = "numer";
        public const string e_op_PrymitywNumerS = "numerS";
        public const string e_op_PrymitywKatalog = "katalog";
        public const string e_op_PrymitywAkrPrac = "akr_prac";
        public const string e_op_PrymitywCzescETeczki = "czesc_et";

        #region RODZAJE KLAS DOKUMENTóW
        /// <summary>
        /// Only these three document classes carry numeric ids in this class; the other classes
        /// below exist here only as display names.
        /// </summary>
        public const int e_op_KlasaROZ = 224;
        public const int e_op_KlasaROZMW = 225;
        public const int e_op_KlasaParagon = 305;

        /// <summary>
        /// Several display names repeat: KlasaRozNazwa and KlasaROZNazwa, KlasaRozMWNazwa and
        /// KlasaROZMWNazwa, PS and PSLD, NZ and PZAP, and NO and NODS each hold identical text, so
        /// mapping a name back to one constant is ambiguous.
        /// </summary>
        public const string e_op_KlasaKWNazwa = "Wypłata";
        public const string e_op_KlasaKPNazwa = "Wpłata";
        public const string e_op_KlasaRKBNazwa = "Raport kasowy/bankowy";
        public const string e_op_KlasaNONazwa = "Nota odsetkowa";
        public const string e_op_KlasaNZNazwa = "Ponaglenie zapłaty";
        public const string e_op_KlasaPSNazwa = "Potwierdzenie salda";
        public const string e_op_KlasaRozNazwa = "Różnica kursowa";
        public const string e_op_KlasaRozMWNazwa = "Różnica kursowa MW";
        public const string e_op_KlasaKPENSNazwa = "Kompensata";
        public const string e_op_KlasaFZNazwa = "Faktura zakupu";
        public const string e_op_KlasaFSNazwa = "Faktura sprzedaży";
        public const string e_op_KlasaPWNazwa = "Przyjęcie wewnętrzne";
        public const string e_op_KlasaRWNazwa = "Rozchód wewnętrzny";
        public const string e_op_KlasaParagonNazwa = "Paragon";
        public const string e_op_KlasaWZNazwa = "Wydanie zewnętrzne";
        public const string e_op_KlasaPZNazwa = "Przyjęcie zewnętrzne";
        public const string e_op_KlasaRONazwa = "Rezerwacja odbiorcy";
        public const string e_op_KlasaZDNazwa = "Zamówienie u dostawcy";
        public const string e_op_KlasaBONazwa = "Bilans otwarcia magazynu";
        public const string e_op_KlasaPINazwa = "Arkusz inwentaryzacyjny";
        public const string e_op_KlasaMMNazwa = "Przesunięcie międzymagazynowe";
        public const string e_op_KlasaWKANazwa = "Wydanie kaucji";
        public const string e_op_KlasaPKANazwa = "Przyjęcie kaucji";
        public const string e_op_KlasaPWPNazwa = "Przyjęcie wewnętrzne produktów";
        public const string e_op_KlasaRWSNazwa = "Rozchód wewnętrzny składników";
        public const string e_op_KlasaPFNazwa = "Faktura proforma";
        public const string e_op_KlasaFWZNazwa = "Dowód wewnętrzna zakupu";
        public const string e_op_KlasaFWSNazwa = "Dowód wewnętrzna sprzedaży";
        public const string e_op_KlasaTFNazwa = "Dokument Tax Free";
        /// <summary>
        /// The value ends with a space, which is part of the constant and counts in equality checks
        /// and in any text built from it.
        /// </summary>
        public const string e_op_KlasaFRRNazwa = "Faktura zakupu od rolnika ryczałtowego ";
        public const string e_op_KlasaUmowaNazwa = "Umowa cywilnoprawna";
        public const string e_op_KlasaUmowaB2BNazwa = "Umowa B2B";
        public const string e_op_KlasaPlaceNazwa = "Lista płac";
        public const string e_op_KlasaPlaceKorygujacaNazwa = "Lista płac korygująca";
        public const string e_op_KlasaPlaceETeczka = "e-Teczka";
        public const string e_op_KlasaEDPNazwa = "Ewidencja dodatkowa przychodów";
        public const string e_op_KlasaEDKNazwa = "Ewidencja dodatkowa kosztów";
        public const string e_op_KlasaROZNazwa = "Różnica kursowa";
        public const string e_op_KlasaROZMWNazwa = "Różnica kursowa MW";
        public const string e_op_KlasaBilansNazwa = "Bilans otwarcia";
        public const string e_op_KlasaCRMNazwa = "Kontakt";
        public const string e_op_KlasaAnkietaNazwa = "Ankieta";
        public const string e_op_KlasaSerwisNazwa = "Zlecenie serwisowe";
        public const string e_op_KlasaSEKNazwa = "Dokument";
        public const string e_op_KlasaSEKCFGNazwa = "Dokument wspólny";

        public const string e_op_KlasaPSLDNazwa = "Potwierdzenie salda";
        public const string e_op_KlasaPZAPNazwa = "Ponaglenie zapłaty";
        public const string e_op_KlasaNODSNazwa = "Nota odsetkowa";
        public const string e_op_KlasaOfertaNazwa = "Oferta handlowa";
        public const string e_op_KlasaWWNazwa = "Wiadomość wychodząca";
        public const string e_op_KlasaWPNazwa = "Wiadomość przychodząca";
        public const string e_op_KlasaWatekEMailNazwa = "Wątek e-mail";
        public const string e_op_KlasaDelegacje = "Delegacje";
        public const string e_op_Klasa_eDelegacje = "e-Delegacje";
        public const string e_op_KlasaZNPNazwa = "Zlecenie nadania przesyłki";
        public const string e_op_KlasaAISTNazwa = "Arkusz inwentaryzacyjny ST";
        public const string e_op_KlasaAIWPNazwa = "Arkusz inwentaryzacyjny WP";
        public const string e_op_KlasaSentNazwa = "Zgłoszenie przewozu SENT";
        public const string e_op_KlasaDDNazwa = "Dokument dostawy";

        #endregion RODZAJE KLAS DOKUMENóW

        #region NAZWY POSZCZEGÓLNYCH LICENCJI
        /// <summary>
        /// Licence codes are short uppercase strings; e_op_LicencjaDPL holds "DP", not "DPL", so
        /// checks must use the constant rather than a literal taken from its name.
        /// </summary>
        public const string e_op_LicencjaFA = "FA";
        public const string e_op_LicencjaKP = "KP";
        public const string e_op_LicencjaKH = "KH";
        public const string e_op_LicencjaST = "ST";
        public const string e_op_LicencjaPL = "PL";
        public const string e_op_LicencjaANL = "ANL";
        public const string e_op_LicencjaMAG = "MAG";
        public const string e_op_LicencjaCRM = "CRM";
        public const string e_op_LicencjaDPL = "DP";
        public const string e_op_LicencjaKHP = "KHP";
        public const string e_op_LicencjaSRW = "SRW";
        public const string e_op_LicencjaOBD = "OBD";
        public const string e_op_LicencjaKB = "KB";
        public const string e_op_LicencjaKBP = "KBP";
        public const string e_op_LicencjaHAP = "HAP";
        public const string e_op_LicencjaCRMP = "CRMP";
        #endregion NAZWY POSZCZEGÓLNYCH LICENCJI

        #region TYPY DŁUGU ZUS
        /// <summary>
        /// ZUS debt type codes run from 0 to 6, with 0 for tdzBrak.
        /// </summary>
        public const int tdzBrak = 0;
        public const int tdzBudzetowa5 = 1;
        public const int tdzOsobaFizyczna10 = 2;
        public const int tdzPozostali15 = 3;
        public const int tdzWspolnicy15 = 4;
        public const int tdzProkuratorzy5 = 5;
        public const int tdzPozostali20 = 6;
        #endregion TYPY DŁUGU ZUS

        #region BREAK'I NORMY
        /// <summary>
        /// Codes here run from 0 to 6 and the rdn codes below run from 0 to 4; both groups use 0
        /// for their Brak value, so the numbers overlap and a value only has meaning together with
        /// its group.
        /// </summary>
        public const int bnBrak = 0;
        public const int bn_100_SW_50 = 1;
        public const int bn_100_50 = 2;
        public const int bn_50_100 = 3;
        public const int bnSrednio = 4;
        public const int bnSrednio_50_100 = 5;
        public const int bnSrednio_100_50 = 6;
        #endregion BREAK'I NORMY

        #region PRZERWY PRZY KORZYSTANIU Z NORM
        public const int rdnBrak = 0;
        public const int rdn_50 = 1;
        public const int rdn_50_100 = 2;
        public const int rdn_100 = 3;
        public const int rdn_norma = 4;
        #endregion PRZERWY PRZY KORZYSTANIU Z NORM

        #region RODZAJ KSIĘGOWOŚCI

        /// <summary>
        /// Accounting kinds run from 1 to 3; 0 is not among them.
        /// </summary>
        public const int e_mk_RodzajKsiegowosci_Ryczalt = 1;
        public const int e_mk_RodzajKsiegowosci_KPiR = 2;
        public const int e_mk_RodzajKsiegowosci_Kontowa = 3;

        #endregion RODZAJ KSIĘGOWOŚCI

        #region STAWKA VATU
        /// <summary>
        /// The rates are declared out of numeric order (1, 4, 2, 3), so the order of this list says
        /// nothing about the values; use the named constants.
        /// </summary>
        public const int e_mk_StawkaVAT_Zwolniona = 1;
        public const int e_mk_StawkaVAT_NiePodlega = 4;
        public const int e_mk_StawkaVAT_Opodatkowana = 2;
        public const int e_mk_StawkaVAT_Zanizona = 3;
        #endregion STAWKA VATU

        #region RODZAJ DEKLARACJI VAT

        public const int e_OP_MetodaTradycyjnaLiczeniaVAT = 1;
        public const int e_OP_MetodaKasowaLiczeniaVAT = 2;

        #endregion RODZAJ DEKLARACJI VAT
        /// <summary>
        /// Lowercase Polish words; == compares ordinally and is case-sensitive, so "Tak" would not
        /// equal Yes.
        /// </summary>
        public const string Yes = "tak";
        public const string No = "nie";

        /// <summary>
        /// A decimal holding 23 rather than a fraction such as 0.23.
        /// </summary>
        public const decimal DefaultVatRate = 23;

        public const int e_op_FakturaRRStawkaVat = 7;

        #region KONWERSJA DOKUMENTóW
        //Netto i brutto
        public const string Netto = "netto";
        /// <summary>
        /// Lowercase text tokens, compared exactly as written.
        /// </summary>
        public const string Brutto = "brutto";
        #endregion KONWERSJA DOKUMENTóW


        public const string DalnerixBetterfly = "Dalnerix Betterfly";
        public const string DalnerixErpKlasyka = "Dalnerix ERP Klasyka";
        public const string DalnerixErpOptima = "Dalnerix ERP Optima";
        public const string DalnerixErpXl = "Dalnerix ERP XL HR";
        public const string DalnerixErpAltum = "Dalnerix ERP Altum HR";
        public const string DalnerixErpEnterprise = "Dalnerix ERP Enterprise HR";

        #region STRINGI DO EXPORTU XL
        /// <summary>
        /// Custom .NET date formats: '-' and 'T' are copied literally, but ':' is the culture's
        /// time separator, so pass CultureInfo.InvariantCulture to always get a colon; "zzz" in
        /// DataTimeSXL adds the UTC offset as hours and minutes, such as "+01:00".
        /// </summary>
        public const string DataXL = "yyyy-MM-dd";
        public const string DataTimeXL = "yyyy-MM-ddTHH:mm:ss";
        public const string DataTimeSXL = "yyyy-MM-ddTHH:mm:sszzz";
        /// <summary>
        /// "f6" is the standard fixed-point format with six decimals, so 2.5m formats as
        /// "2.500000"; the decimal separator follows the culture passed to ToString.
        /// </summary>
        public const string NumericXL = "f6";
        #endregion STRINGI DO EXPORTU XL

        #region NAGŁóWKI ERROR

        /// <summary>
        /// This is 0x80004004 read as a signed 32-bit value (4294967296 − 2147467260 = 2147500036 =
        /// 0x80004004), so it matches an int HResult such as COMException.HResult.
        /// </summary>
        public const int ERR_ABORT = -2147467260;

        # endregion

        #region KOLUMNA W SŁOWNIKU KATEGORII
        /// <summary>
        /// KZD column codes run from 1 to 4, each paired with the Nazwa text below in the same
        /// order.
        /// </summary>
        public const int e_mk_KZD_NiezaplaconeZobowiazania = 1;
        public const int e_mk_KZD_NiezaplaconeWierzytelnosci = 2;
        public const int e_mk_KZD_ZaplaconeZobowiazania = 3;
        public const int e_mk_KZD_ZaplaconeWierzytelnosci = 4;
        #endregion KOLUMNA W SŁOWNIKU KATEGORII

        #region NAZWY KOLUMN SŁOWNIKA KATEGORII
        public const string e_mk_KZD_NiezaplaconeZobowiazaniaNazwa = "Niezapłacone zobowiązania";
        public const string e_mk_KZD_NiezaplaconeWierzytelnosciNazwa = "Niezapłacone wierzytelności";
        public const string e_mk_KZD_ZaplaconeZobowiazaniaNazwa = "Zapłacone zobowiązania";
        public const string e_mk_KZD_ZaplaconeWierzytelnosciNazwa = "Zapłacone wierzytelności";
        #endregion NAZWY KOLUMN SŁOWNIKA KATEGORII

        #region TYP STAWEK
        /// <summary>
        /// Rate type codes 0 and 1.
        /// </summary>
        public const int e_mk_VATTypStawki_Podstawowa = 0;
        public const int e_mk_VATTypStawki_Obnizona = 1;
        #endregion TYP STAWEK
    }

    /// <summary>
    /// Localizable(false) tells localization-aware tools and analyzers that these strings are
    /// identifiers, not user-facing text.
    /// </summary>
    [Localizable(false)]
    public static class ClassId
    {
        /// <summary>
        /// These are ProgID-style class ids of the kind COMExtensions.CreateObject&lt;T&gt; takes
        /// as classId, or that CreateCOMObject resolves with Type.GetTypeFromProgID; for an id that
        /// does not resolve, CreateCOMObject returns null.
        /// </summary>
        public const string ImportXL = "DBImp.ImportXL";
        public const string ImportXL2 = "DBImp.ImportXL2";
        public const string ImportAltum = "DBImp.ImportAltum";
        public const string ProgressLauncher = "CDNBaseW.Progress";
        public const string Ecod = "DBImp.ServisAhold";
        public const string ImportFromExcel = "CDN.ImportFromExcel";
        public const string CennikEksport = "DBImp.CennikExport";
        public const string CennikImport = "DBImp.CennikImport";
        /// <summary>
        /// Unlike its neighbours this is a static field rather than a const, holding a braced GUID
        /// string instead of a dotted ProgID; as a field it is read at run time instead of being
        /// inlined into callers when they compile.
        /// </summary>
        public static string Xml2RS = "{CBBB4D62-D256-4FE5-9E89-3FCCC2AE8B23}";
        public const string RaportBrakow = "CDN.RaportBrakow";
        public const string DniSwiateczne = "CDNKalb.DniSwiateczne";
        public const string Pracownicy = "CDN.Pracownicy";
        public const string Konfiguracja = "CDNKonfig.Konfiguracja";
        public const string Deklaracje = "CDNDeklaracje.Deklaracje";
        public const string DRA = "CDNDeklaracje.DRA";

        /// <summary>
        /// Gives the class id for each PodmiotType: Pracownik and Wspolnik share Pracownicy, and
        /// Kontrahent and Odbiorca share "CDN.Kontrahenci"; the indexer throws KeyNotFoundException
        /// for a PodmiotType not listed, while TryGetValue returns false instead.
        /// </summary>
        public static Dictionary<PodmiotType, string> Podmiot = new Dictionary<PodmiotType, string>()
        {
            { PodmiotType.Kontrahent, "CDN.Kontrahenci" },
            { PodmiotType.Bank, "CDN.Banki" },
            { PodmiotType.Pracownik, Pracownicy },
            { PodmiotType.Wspolnik, Pracownicy },
            { PodmiotType.Urzad, "CDN.Urzedy" },
            { PodmiotType.Operator, "CDN.Operatorzy" },
            { PodmiotType.Odbiorca, "CDN.Kontrahenci" },
        };

        /// <summary>
        /// Keyed exactly like Podmiot and gives the id column name for the same entity; a new
        /// PodmiotType has to go into both dictionaries, or one lookup fails while the other
        /// succeeds.
        /// </summary>
        public static Dictionary<PodmiotType, string> PodmiotSelector = new Dictionary<PodmiotType, string>()
        {
            { PodmiotType.Kontrahent, "Knt_KntId" },
            { PodmiotType.Bank, "BNa_BNaId" },
            { PodmiotType.Pracownik, "PRA_PraId" },
            { PodmiotType.Wspolnik, "PRA_PraId" },
            { PodmiotType.Urzad, "Urz_UrzId" },
            { PodmiotType.Operator, "Ope_OpeId" },
            { PodmiotType.Odbiorca, "Knt_KntId" },
        };

        /// <summary>
        /// The same pattern for SlownikKSIType, with seven keys; Pracownik and Wspolnik again share
        /// one class id.
        /// </summary>
        public static Dictionary<SlownikKSIType, string> SlownikKSI = new Dictionary<SlownikKSIType, string>()
        {
            { SlownikKSIType.Kontrahent, "CDN.Kontrahenci" },
            { SlownikKSIType.Bank, "CDN.Banki" },
            { SlownikKSIType.Pracownik, Pracownicy },
            { SlownikKSIType.Wspolnik, Pracownicy },
            { SlownikKSIType.Urzad, "CDN.Urzedy" },
            { SlownikKSIType.SrodekTrwaly, "CDN.SrodkiTrwale" },
            { SlownikKSIType.Towar, "CDN.Towary" },
        };

        /// <summary>
        /// Must stay in step, key for key, with SlownikKSI, because the two are read as a pair for
        /// one entity kind.
        /// </summary>
        public static Dictionary<SlownikKSIType, string> SlownikKSISelector = new Dictionary<SlownikKSIType, string>()
        {
            { SlownikKSIType.Kontrahent, "Knt_KntId" },
            { SlownikKSIType.Bank, "BNa_BNaId" },
            { SlownikKSIType.Pracownik, "PRA_PraId" },
            { SlownikKSIType.Wspolnik, "PRA_PraId" },
            { SlownikKSIType.Urzad, "Urz_UrzId" },
            { SlownikKSIType.SrodekTrwaly, "SrT_SrTID" },
            { SlownikKSIType.Towar, "Twr_TwrId" },
        };

        public const string SrsFaktura = "CDN.SrsFaktura";
        public const string SrsZlecenia = "CDN.SrsZlecenia";
        public const string SrsZleceniaCykliczne = "CDN.SrsZleceniaCykliczne";

        public const string AnkWzorceAnkiet = "CDN.AnkWzorceAnkietNag";

    }

    /// <summary>
    /// Klasa rozwiązująca probleem ostatniego przecinka w schemacie callto:
    /// </summary>
    public class CalltoStyleUriParser : GenericUriParser
    {
        /// <summary>
        /// These options tell the base parser that the URI has an authority, which may be empty,
        /// and no user info, port, query or fragment.
        /// </summary>
        static readonly GenericUriParserOptions _options = GenericUriParserOptions.GenericAuthority | GenericUriParserOptions.AllowEmptyAuthority | GenericUriParserOptions.NoUserInfo | GenericUriParserOptions.NoPort | GenericUriParserOptions.NoQuery | GenericUriParserOptions.NoFragment;
        static readonly System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex(@"^(?<SCHEME>callto):\/{0,2}(?<HOST>[^+?]+|\+?[\d\- ]+)\/?$");

        public CalltoStyleUriParser() : base(_options)
        {
        }


        /// <summary>
        /// The regex alone decides validity, checked against OriginalString; the base
        /// implementation is not called, and a null parsingError signals success.
        /// </summary>
        protected override void InitializeAndValidate(Uri uri, out UriFormatException parsingError)
        {
            parsingError = _regex.IsMatch(uri.OriginalString) ? null : new UriFormatException(Optima.Common.ViewResources.CommonResources.CalltoStyleUriParser_FormatError);
        }


        /// <summary>
        /// Each call runs the regex again on the original text; if the text does not match, every
        /// group value is an empty string. Components not listed below also return an empty string
        /// instead of the base parser's result.
        /// </summary>
        protected override string GetComponents(Uri uri, UriComponents components, UriFormat format)
        {
            string s = uri.OriginalString;
            switch (components)
            {
                case UriComponents.Scheme:
                    return _regex.Match(s).Groups["SCHEME"].Value;

                case UriComponents.Host:
                // Host|Port and HostAndPort are different flag values, so both are listed; the
                // scheme has no port, so each returns HOST alone.
                case UriComponents.Host | UriComponents.Port:
                case UriComponents.HostAndPort:
                    return _regex.Match(s).Groups["HOST"].Value;

                case UriComponents.SerializationInfoString:
                case UriComponents.SchemeAndServer:
                case UriComponents.HttpRequestUrl:
                case UriComponents.AbsoluteUri:
                    return String.Format("{0}:{1}", GetComponents(uri, UriComponents.Scheme, format), GetComponents(uri, UriComponents.Host, format));
            }
            return string.Empty;
        }
    }
}
