/*
 * Converts numbering schemas for Optima document definitions between three forms: a
 * separator-joined string of @-tokens, an array of NumerationSchemaPart values, and a readable
 * sample number. ParseNumerationSchema and ParseNumerationSchemaETeczka split the string and look
 * each token up. GetNumerationSchema joins parts back into a string. CreateSample parses a schema
 * and replaces each part with a placeholder or a current date value. The constructor fills four
 * lookup maps once, the other methods read them, and the description getters return new
 * dictionaries rather than the maps themselves. Parsing and joining both take the separator from
 * NumerationSchemaResource.Separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.View.Definicje
{
    /// <summary>
    /// All fields are readonly maps filled by the constructor. The *Opis descriptions in
    /// PartToStringDictionary are read once there, so a later change of
    /// NumerationSchemaResource.Culture does not change them for an existing instance.
    /// </summary>
    public class NumerationSchemaUtils
    {
        /// <summary>
        /// Maps each supported OptimaType to its display name, and some types share one name
        /// (KompensataGodz with Kompensata, RaportKasaBankMaj with RaportKasaBank). A type missing
        /// here gets an empty description from GetOptimaTypeDescription, but makes the params
        /// overload of GetClassesWithDescriptions throw.
        /// </summary>
        private readonly Dictionary<OptimaType, string> OptimaTypeToDescriptionDictionary;
        private readonly Dictionary<string, NumerationSchemaPart> StringToNumerationSchemaDictionary;
        /// <summary>
        /// Inverse of StringToNumerationSchemaDictionary, plus Nieznaleziony mapped to an empty
        /// string, so GetNumerationSchema writes an unknown part as an empty token between
        /// separators.
        /// </summary>
        private readonly Dictionary<NumerationSchemaPart, string> NumerationSchemaToStringDictionary;
        /// <summary>
        /// Part-to-description map returned by GetNumerationSchemaWithDescriptions. It has no
        /// Nieznaleziony entry, so that value is not among the parts it returns.
        /// </summary>
        private readonly Dictionary<NumerationSchemaPart, string> PartToStringDictionary;
        /// <summary>
        /// Upper limit on the parts CreateSample renders. Because it is a public const, its value
        /// is compiled into code in other assemblies that reads it, and that code must be
        /// recompiled after a change.
        /// </summary>
        public const int MaxNumerationPartsCount = 5;

        public string CreateSample(string schema, string symbol, OptimaType optimaType)
        {
            // eTeczka schemas go through the parser that also accepts a lowercase "@numers" token.
            // Other types use the plain parser, where that token becomes Nieznaleziony.
            NumerationSchemaPart[] numerationSchemaParts = optimaType == OptimaType.ETeczka ? ParseNumerationSchemaETeczka(schema) : ParseNumerationSchema(schema);
            // Only the first five parsed parts are kept, and unknown and Brak parts count toward
            // the limit even though they render nothing. For example, seven parsed parts lose the
            // last two even if earlier ones were empty.
            if (numerationSchemaParts.Length > MaxNumerationPartsCount)
            {
                // obciecie listy do pierwszych 5 czesci
                numerationSchemaParts = numerationSchemaParts.Take(MaxNumerationPartsCount).ToArray();
            }

            StringBuilder stringBuilder = new StringBuilder();
            foreach (NumerationSchemaPart part in numerationSchemaParts)
            {
                // Each rendering case appends its text and exactly one separator, then ends with
                // continue, which here ends the iteration just as break would.
                switch (part)
                {
                    case NumerationSchemaPart.Symbol:
                        // A null or empty symbol falls back to the SymbolReplace placeholder, so
                        // the sample still shows where the symbol goes.
                        if (string.IsNullOrEmpty(symbol)) stringBuilder.Append(NumerationSchemaResource.SymbolReplace);
                        else stringBuilder.Append(symbol);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.Rejestr:
                        stringBuilder.Append(NumerationSchemaResource.RejestrReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.NumerZZerami:
                        stringBuilder.Append(NumerationSchemaResource.NumerZZeramiReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.NumerBezZer:
                        stringBuilder.Append(NumerationSchemaResource.NumerBezZerReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    // The month comes from DateTimeHelper.CurrentMonthSymbol, so the sample
                    // changes with the current date.
                    case NumerationSchemaPart.Mieciac:
                        stringBuilder.Append(DateTimeHelper.CurrentMonthSymbol);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    // Calendar year and fiscal year both render as the year of DateTime.Now; no
                    // fiscal year is computed here.
                    case NumerationSchemaPart.RokKal:
                    case NumerationSchemaPart.RokObr:
                        stringBuilder.Append(DateTime.Now.Year);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.Magazyn:
                        // When the KlasaWiadomosc extension returns true for the type, the
                        // @magazyn slot shows the TypReplace placeholder instead of
                        // MagazynReplace.
                        if (optimaType.KlasaWiadomosc())
                            stringBuilder.Append(NumerationSchemaResource.TypReplace);
                        else
                            stringBuilder.Append(NumerationSchemaResource.MagazynReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.Katalog:
                        stringBuilder.Append(NumerationSchemaResource.KatalogReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.AkronimPrac:
                        stringBuilder.Append(NumerationSchemaResource.AkronimPracReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    case NumerationSchemaPart.CzescETeczki:
                        stringBuilder.Append(NumerationSchemaResource.CzescETeczkiReplace);
                        stringBuilder.Append(NumerationSchemaResource.Separator);
                        continue;
                    // Brak, Nieznaleziony and any other unlisted part append neither text nor
                    // separator, so they leave no empty slot in the sample.
                    default:
                        continue;
                }
            }
            // Trim removes every leading and trailing occurrence of the separator's first
            // character, not just one. So the final separator is dropped, and so is a separator
            // character at the very start or end of a supplied symbol. An empty schema or one with
            // only unknown tokens yields an empty string.
            return stringBuilder.ToString().Trim(NumerationSchemaResource.Separator[0]);
        }

        /// <summary>
        /// Returns string.Empty instead of throwing when the type has no entry in the description
        /// map.
        /// </summary>
        public string GetOptimaTypeDescription(OptimaType klasa)
        {
            if (!OptimaTypeToDescriptionDictionary.ContainsKey(klasa))
                return string.Empty;
            return OptimaTypeToDescriptionDictionary[klasa];
        }

        /// <summary>
        /// Returns a new dictionary copied from the map, so callers may add or remove entries
        /// without affecting this instance.
        /// </summary>
        public IDictionary<OptimaType, string> GetClassesWithDescriptions()
        {
            return new Dictionary<OptimaType, string>(OptimaTypeToDescriptionDictionary);
        }

        /// <summary>
        /// Builds descriptions only for the requested types. A repeated type is added once, and an
        /// empty argument list gives an empty dictionary. A type absent from
        /// OptimaTypeToDescriptionDictionary makes the indexer lookup throw KeyNotFoundException.
        /// </summary>
        public IDictionary<OptimaType, string> GetClassesWithDescriptions(params OptimaType[] classes)
        {
            Dictionary<OptimaType, string> resultDictionary = new Dictionary<OptimaType, string>();
            foreach (OptimaType optimaType in classes)
            {
                // This check keeps Add from throwing ArgumentException on a repeated argument such
                // as (Dokument, Dokument).
                if (resultDictionary.ContainsKey(optimaType))
                    continue;

                resultDictionary.Add(optimaType, OptimaTypeToDescriptionDictionary[optimaType]);
            }
            return resultDictionary;
        }

        /// <summary>
        /// Returns a copy of PartToStringDictionary, so changes by the caller stay local;
        /// Nieznaleziony is not included.
        /// </summary>
        public IDictionary<NumerationSchemaPart, string> GetNumerationSchemaWithDescriptions()
        {
            return new Dictionary<NumerationSchemaPart, string>(PartToStringDictionary);
        }

        public string GetNumerationSchema(NumerationSchemaPart[] parts)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var numerationSchemaPart in parts)
            {
                // A part without an entry in NumerationSchemaToStringDictionary throws
                // KeyNotFoundException here.
                stringBuilder.Append(NumerationSchemaToStringDictionary[numerationSchemaPart]);
                stringBuilder.Append(NumerationSchemaResource.Separator);
            }
            // Removes exactly one character, which is the whole trailing separator only when the
            // separator is a single character.
            stringBuilder.Remove(stringBuilder.Length - 1, 1);

            return stringBuilder.ToString();
        }

        public NumerationSchemaPart[] ParseNumerationSchema(string schema)
        {
            return Array.ConvertAll(schema.Split(new string[] { NumerationSchemaResource.Separator }, StringSplitOptions.None),
                        NumerationSchemaPartConverter);
        }

        public NumerationSchemaPart[] ParseNumerationSchemaETeczka(string schema)
        {
            string[] tokens = schema.Split(new string[] { NumerationSchemaResource.Separator }, StringSplitOptions.None);
            // Only the token whose index IndexOf returns is rewritten. A result of -1 means no
            // such token, and the tokens are converted unchanged.
            int index = tokens.IndexOf("@numers");
            if (index != -1) tokens[index] = "@numerS";

            return Array.ConvertAll(tokens,
            NumerationSchemaETeczkaPartConverter);
        }

        /// <summary>
        /// Dictionary lookup that falls back to Nieznaleziony instead of throwing
        /// KeyNotFoundException, so a schema string with unknown or empty tokens still parses.
        /// </summary>
        private NumerationSchemaPart NumerationSchemaPartConverter(string scheme)
        {
            if (!StringToNumerationSchemaDictionary.ContainsKey(scheme))
                return NumerationSchemaPart.Nieznaleziony;
            return StringToNumerationSchemaDictionary[scheme];
        }

        /// <summary>
        /// Performs the same lookup against the same map as NumerationSchemaPartConverter. eTeczka
        /// parsing differs only by the token rewrite done before conversion.
        /// </summary>
        private NumerationSchemaPart NumerationSchemaETeczkaPartConverter(string scheme)
        {
            if (!StringToNumerationSchemaDictionary.ContainsKey(scheme))
                return NumerationSchemaPart.Nieznaleziony;
            return StringToNumerationSchemaDictionary[scheme];
        }

        /// <summary>
        /// Builds all four maps. Collection initializers call Add, so listing a key twice in any of
        /// them makes construction throw ArgumentException. Descriptions are read from
        /// OptimaTypeResource and NumerationSchemaResource here, once per instance.
        /// </summary>
        public NumerationSchemaUtils()
        {
            // Adding an OptimaType here makes it available to GetOptimaTypeDescription and both
            // GetClassesWithDescriptions overloads. The eTeczka entry at the end is the type for
            // which CreateSample uses the eTeczka parser.
            OptimaTypeToDescriptionDictionary = new Dictionary<OptimaType, string>
                {
                    { OptimaType.ArkuszInwent, OptimaTypeResource.ArkuszInwent },
                    { OptimaType.KontoKsiegowe, OptimaTypeResource.KontoKsiegowe },
                    { OptimaType.BudzetKonta, OptimaTypeResource.BudzetKonta },
                    { OptimaType.KragKosztow, OptimaTypeResource.KragKosztow },
                    { OptimaType.SchematKsiegowy, OptimaTypeResource.SchematKsiegowy},
                    { OptimaType.SzablonDekretacji, OptimaTypeResource.SzablonDekretacji },
                    { OptimaType.GrupaKont, OptimaTypeResource.GrupaKont },
                    { OptimaType.RozrachunekKH, OptimaTypeResource.RozrachunekKH},
                    { OptimaType.WymiarAnalityczny, OptimaTypeResource.WymiarAnalityczny},
                    { OptimaType.BilansOtwarcia, OptimaTypeResource.BilansOtwarcia },
                    { OptimaType.BilansOtwarciaMagazynu, OptimaTypeResource.BilansOtwarciaMagazynu },
                    { OptimaType.Dokument, OptimaTypeResource.Dokument },
                    { OptimaType.DokumentWspolny, OptimaTypeResource.DokumentWspolny },
                    { OptimaType.EwidencjaDodatkowaKosztow, OptimaTypeResource.EwidencjaDodatkowaKosztow },
                    { OptimaType.EwidencjaDodatkowaPrzychodow, OptimaTypeResource.EwidencjaDodatkowaPrzychodow },
                    { OptimaType.FakturaProForma, OptimaTypeResource.FakturaProForma },
                    { OptimaType.FakturaSprzedazy, OptimaTypeResource.FakturaSprzedazy },
                    { OptimaType.FakturaWewSprzedazy, OptimaTypeResource.FakturaWewSprzedazy },
                    { OptimaType.FakturaWewZakupu, OptimaTypeResource.FakturaWewZakupu },
                    { OptimaType.FakturaZakupu, OptimaTypeResource.FakturaZakupu },
                    { OptimaType.FakturaZakupuRolRycz, OptimaTypeResource.FakturaZakupuRolRycz },
                    { OptimaType.Sent, OptimaTypeResource.Sent },
                    { OptimaType.DokumentDostawy, OptimaTypeResource.DokumentDostawy },
                    { OptimaType.Kontakt, OptimaTypeResource.Kontakt },
                    { OptimaType.Ankieta, OptimaTypeResource.Ankieta },
                    { OptimaType.ListaPlac, OptimaTypeResource.ListaPlac },
                    { OptimaType.ListaPlacKoryg, OptimaTypeResource.ListaPlacKoryg },
                    { OptimaType.NotaOdsetkowa, OptimaTypeResource.NotaOdsetkowa },
                    { OptimaType.NotaOdsetkowaKB, OptimaTypeResource.NotaOdsetkowaKB },
                    { OptimaType.Kompensata, OptimaTypeResource.Kompensata },
                    { OptimaType.KompensataGodz, OptimaTypeResource.Kompensata },
                    { OptimaType.Oferta, OptimaTypeResource.Oferta },
                    { OptimaType.Paragon, OptimaTypeResource.Paragon },
                    { OptimaType.PonaglenieZaplaty, OptimaTypeResource.PonaglenieZaplaty },
                    { OptimaType.PonaglenieZaplatyKB, OptimaTypeResource.PonaglenieZaplatyKB },
                    { OptimaType.PotwierdzenieSalda, OptimaTypeResource.PotwierdzenieSalda },
                    { OptimaType.PotwierdzenieSaldaKB, OptimaTypeResource.PotwierdzenieSaldaKB },
                    { OptimaType.PrzesuniecieMiedzyMag, OptimaTypeResource.PrzesuniecieMiedzyMag },
                    { OptimaType.PrzyjecieKaucji, OptimaTypeResource.PrzyjecieKaucji },
                    { OptimaType.PrzyjecieWewnetrzne, OptimaTypeResource.PrzyjecieWewnetrzne },
                    { OptimaType.PrzyjecieWewProduktow, OptimaTypeResource.PrzyjecieWewProduktow },
                    { OptimaType.PrzyjecieZewnetrzne, OptimaTypeResource.PrzyjecieZewnetrzne },
                    { OptimaType.RaportKasaBank, OptimaTypeResource.RaportKasaBank },
                    { OptimaType.RaportKasaBankMaj, OptimaTypeResource.RaportKasaBank },
                    { OptimaType.RezerwacjaOdbiorcy, OptimaTypeResource.RezerwacjaOdbiorcy },
                    { OptimaType.RozchodWewnetrzny, OptimaTypeResource.RozchodWewnetrzny },
                    { OptimaType.RozchodWewSklad, OptimaTypeResource.RozchodWewSklad },
                    { OptimaType.RoznicaKursowa, OptimaTypeResource.RoznicaKursowa },
                    { OptimaType.RoznicaKursowaMW, OptimaTypeResource.RoznicaKursowaMW },
                    { OptimaType.ZlecenieSerwisowe, OptimaTypeResource.Serwis },
                    { OptimaType.KSeF, OptimaTypeResource.KSeF },
                    { OptimaType.TaxFree, OptimaTypeResource.TaxFree },
                    { OptimaType.Umowa, OptimaTypeResource.Umowa },
                    { OptimaType.UmowaB2B, OptimaTypeResource.UmowaB2B },
                    { OptimaType.Wplata, OptimaTypeResource.Wplata },
                    { OptimaType.WydanieKaucji, OptimaTypeResource.WydanieKaucji },
                    { OptimaType.WydanieZewnetrzne, OptimaTypeResource.WydanieZewnetrzne },
                    { OptimaType.Wyplata, OptimaTypeResource.Wyplata },
                    { OptimaType.ZamowienieUDostawcy, OptimaTypeResource.ZamowienieUDostawcy },
                    { OptimaType.KlasaRejestrVat, OptimaTypeResource.RejestrVat },
                    { OptimaType.ZapisyKasowe, OptimaTypeResource.ZapisyKasowe },
                    { OptimaType.Preliminarz, OptimaTypeResource.Preliminarz },
                    { OptimaType.Ponaglenie, OptimaTypeResource.Ponaglenie },
                    { OptimaType.KlasaEwidencjaDodatkowa, OptimaTypeResource.EwidencjaDodatkowa },
                    { OptimaType.OptimaObjectType_SrodekTrwaly, OptimaTypeResource.SrodkiTrwale },
                    { OptimaType.OptimaObjectType_Wyposazenie, OptimaTypeResource.Wyposazenie },
                    { OptimaType.KlasaPolecenieKsiegowania, OptimaTypeResource.PolecenieKsiegowania },
                    { OptimaType.OptimaObjectType_DokumentST, OptimaTypeResource.DokumentSrodkaTrwalego },
                    { OptimaType.KlasaZapisKPiR, OptimaTypeResource.ZapisKPiR },
                    { OptimaType.KlasaZapisEwidencjiRycz, OptimaTypeResource.ZapisEwidencjiRycz },
                    { OptimaType.IdentyfikatorKsiegowy, OptimaTypeResource.IdentyfikatorKsiegowy },
                    { OptimaType.WiadomoscPrzychodzaca, OptimaTypeResource.WiadomoscPrzychodzaca },
                    { OptimaType.WiadomoscWychodzaca, OptimaTypeResource.WiadomoscWychodzaca },
                    { OptimaType.WatekEMail, OptimaTypeResource.WatekEMail },
                    { OptimaType.Wynagrodzenie, OptimaTypeResource.Wynagrodzenie },
                    { OptimaType.Delegacje, OptimaTypeResource.Delegacje },
                    { OptimaType.KH_Kompensaty, OptimaTypeResource.KH_Kompensaty },
                    { OptimaType.KH_RoznicaKursowa, OptimaTypeResource.KH_RoznicaKursowa },
                    { OptimaType.SrTAI, OptimaTypeResource.SrTAI },
                    { OptimaType.WypAI, OptimaTypeResource.WypAI },
                    { OptimaType.ZamowienieNadaniaPaczki, OptimaTypeResource.ZamowienieNadaniaPaczki },
                    { OptimaType.Zaklad, OptimaTypeResource.Zaklad },
                    { OptimaType.WynagrodzenieUpr, OptimaTypeResource.WynagrodzenieUpr },
                    { OptimaType.OptimaObjectType_Przejazd, OptimaTypeResource.Przejazd},
                    { OptimaType.OptimaObjectType_KosztPrzejazdu, OptimaTypeResource.KosztPrzejazdu},
                    { OptimaType.OptimaObjectType_RozliczeniePrzejazdu, OptimaTypeResource.RozliczeniePrzejazdu},
                    { OptimaType.OptimaObjectType_Samochod, OptimaTypeResource.Samochod},
                    { OptimaType.OptimaObjectType_Trasa, OptimaTypeResource.Trasa},
                    { OptimaType.KlasaRemanent, OptimaTypeResource.Remanent},


					// Deklaracje
                    { OptimaType.OptimaObjectType_DeklNag_CIT2, OptimaTypeResource.DeklNag_CIT2 },
                    { OptimaType.OptimaObjectType_DeklNag_CIT8, OptimaTypeResource.DeklNag_CIT8 },
                    { OptimaType.OptimaObjectType_DeklNag_IFT1, OptimaTypeResource.DeklNag_IFT1 },
                    { OptimaType.OptimaObjectType_DeklNag_IFT1R, OptimaTypeResource.DeklNag_IFT1R },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_INFD, OptimaTypeResource.DeklNag_PFRON_INFD },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_INFDP, OptimaTypeResource.DeklNag_PFRON_INFDP },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_INFDP2, OptimaTypeResource.DeklNag_PFRON_INFDP2 },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_INFDZ, OptimaTypeResource.DeklNag_PFRON_INFDZ },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_INFUP, OptimaTypeResource.DeklNag_PFRON_INFUP },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_WND, OptimaTypeResource.DeklNag_PFRON_WND },
                    { OptimaType.OptimaObjectType_DeklNag_PFRON_WNU, OptimaTypeResource.DeklNag_PFRON_WNU },
                    { OptimaType.OptimaObjectType_DeklNag_PIT11, OptimaTypeResource.DeklNag_PIT11 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT28, OptimaTypeResource.DeklNag_PIT28 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT36, OptimaTypeResource.DeklNag_PIT36 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT36S, OptimaTypeResource.DeklNag_PIT36S },
                    { OptimaType.OptimaObjectType_DeklNag_PIT36L, OptimaTypeResource.DeklNag_PIT36L },
                    { OptimaType.OptimaObjectType_DeklNag_PIT36LS, OptimaTypeResource.DeklNag_PIT36LS },
                    { OptimaType.OptimaObjectType_DeklNag_PIT37, OptimaTypeResource.DeklNag_PIT37 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT4, OptimaTypeResource.DeklNag_PIT4 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT40, OptimaTypeResource.DeklNag_PIT40 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT4R, OptimaTypeResource.DeklNag_PIT4R },
                    { OptimaType.OptimaObjectType_DeklNag_PIT5, OptimaTypeResource.DeklNag_PIT5 },
                    { OptimaType.OptimaObjectType_DeklNag_PIT5L, OptimaTypeResource.DeklNag_PIT5L },
                    { OptimaType.OptimaObjectType_DeklNag_PIT8A, OptimaTypeResource.DeklNag_PIT8A },
                    { OptimaType.OptimaObjectType_DeklNag_PIT8AR, OptimaTypeResource.DeklNag_PIT8AR },
                    { OptimaType.OptimaObjectType_DeklNag_PIT8B, OptimaTypeResource.DeklNag_PIT8B },
                    { OptimaType.OptimaObjectType_DeklNag_PIT8C, OptimaTypeResource.DeklNag_PIT8C },
                    { OptimaType.OptimaObjectType_DeklNag_VAT7, OptimaTypeResource.DeklNag_VAT7 },
                    { OptimaType.OptimaObjectType_DeklNag_VAT27, OptimaTypeResource.DeklNag_VAT27 },
                    { OptimaType.OptimaObjectType_DeklNag_VATUE, OptimaTypeResource.DeklNag_VATUE },
                    { OptimaType.OptimaObjectType_DeklNag_VATUEA, OptimaTypeResource.DeklNag_VATUEA },
                    { OptimaType.OptimaObjectType_DeklNag_VATUEB, OptimaTypeResource.DeklNag_VATUEB },
                    { OptimaType.OptimaObjectType_DeklNag_VATUEC, OptimaTypeResource.DeklNag_VATUEC },
                    { OptimaType.OptimaObjectType_DeklNag_VATUEK, OptimaTypeResource.DeklNag_VATUEK },
                    { OptimaType.OptimaObjectType_DeklNag_ZNPR, OptimaTypeResource.DeklNag_ZNPR },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_DRA, OptimaTypeResource.DeklNag_ZUS_DRA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_IWA, OptimaTypeResource.DeklNag_ZUS_IWA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_RCA, OptimaTypeResource.DeklNag_ZUS_RCA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_RGA, OptimaTypeResource.DeklNag_ZUS_RGA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_RNA, OptimaTypeResource.DeklNag_ZUS_RNA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_RSA, OptimaTypeResource.DeklNag_ZUS_RSA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_RZA, OptimaTypeResource.DeklNag_ZUS_RZA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZAA, OptimaTypeResource.DeklNag_ZUS_ZAA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZBA, OptimaTypeResource.DeklNag_ZUS_ZBA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZCNA, OptimaTypeResource.DeklNag_ZUS_ZCNA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZCZA, OptimaTypeResource.DeklNag_ZUS_ZCZA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZFA, OptimaTypeResource.DeklNag_ZUS_ZFA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZIPA, OptimaTypeResource.DeklNag_ZUS_ZIPA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZIUA, OptimaTypeResource.DeklNag_ZUS_ZIUA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZPA, OptimaTypeResource.DeklNag_ZUS_ZPA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZSWA, OptimaTypeResource.DeklNag_ZUS_ZSWA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZUA, OptimaTypeResource.DeklNag_ZUS_ZUA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZWPA, OptimaTypeResource.DeklNag_ZUS_ZWPA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZWUA, OptimaTypeResource.DeklNag_ZUS_ZWUA },
                    { OptimaType.OptimaObjectType_DeklNag_ZUS_ZZA, OptimaTypeResource.DeklNag_ZUS_ZZA },

                    // Teczka EZD
                    { OptimaType.ETeczka, OptimaTypeResource.ETeczka },
                };

            // Tokens recognised when parsing. They are kept in step with
            // NumerationSchemaToStringDictionary so that GetNumerationSchema output parses back to
            // the same parts.
            StringToNumerationSchemaDictionary = new Dictionary<string, NumerationSchemaPart>
            {
                { "@brak", NumerationSchemaPart.Brak },
                { "@symbol", NumerationSchemaPart.Symbol },
                { "@rejestr", NumerationSchemaPart.Rejestr },
                { "@numer", NumerationSchemaPart.NumerZZerami },
                { "@numerS", NumerationSchemaPart.NumerBezZer },
                { "@miesiac", NumerationSchemaPart.Mieciac },
                { "@rok_kal", NumerationSchemaPart.RokKal },
                { "@rok_obr", NumerationSchemaPart.RokObr },
                { "@magazyn", NumerationSchemaPart.Magazyn },
                { "@katalog", NumerationSchemaPart.Katalog },
                { "@akr_prac", NumerationSchemaPart.AkronimPrac },
                { "@czesc_et", NumerationSchemaPart.CzescETeczki },
            };

            // Tokens written by GetNumerationSchema. Nieznaleziony maps to an empty string, which
            // ParseNumerationSchema turns back into Nieznaleziony, so arrays containing it survive
            // a round trip.
            NumerationSchemaToStringDictionary = new Dictionary<NumerationSchemaPart, string>
            {
                { NumerationSchemaPart.Nieznaleziony, string.Empty},
                { NumerationSchemaPart.Brak, "@brak" },
                { NumerationSchemaPart.Symbol, "@symbol" },
                { NumerationSchemaPart.Rejestr, "@rejestr" },
                { NumerationSchemaPart.NumerZZerami, "@numer" },
                { NumerationSchemaPart.NumerBezZer, "@numerS" },
                { NumerationSchemaPart.Mieciac, "@miesiac" },
                { NumerationSchemaPart.RokKal, "@rok_kal" },
                { NumerationSchemaPart.RokObr, "@rok_obr" },
                { NumerationSchemaPart.Magazyn, "@magazyn" },
                { NumerationSchemaPart.Katalog, "@katalog" },
                { NumerationSchemaPart.AkronimPrac, "@akr_prac" },
                { NumerationSchemaPart.CzescETeczki, "@czesc_et" },
            };

            // A part added to the token maps but not here is parsed and rendered, yet is not
            // returned by GetNumerationSchemaWithDescriptions.
            PartToStringDictionary = new Dictionary<NumerationSchemaPart, string>()
            {
                {NumerationSchemaPart.Brak, NumerationSchemaResource.BrakOpis},
                {NumerationSchemaPart.Symbol, NumerationSchemaResource.SymbolOpis},
                {NumerationSchemaPart.Rejestr, NumerationSchemaResource.RejestrOpis},
                {NumerationSchemaPart.NumerZZerami, NumerationSchemaResource.NumerZZeramiOpis},
                {NumerationSchemaPart.NumerBezZer, NumerationSchemaResource.NumerBezZerOpis},
                {NumerationSchemaPart.Mieciac, NumerationSchemaResource.MieciacOpis},
                {NumerationSchemaPart.RokKal, NumerationSchemaResource.RokKalOpis},
                {NumerationSchemaPart.RokObr, NumerationSchemaResource.RokObrOpis},
                {NumerationSchemaPart.Magazyn, NumerationSchemaResource.MagazynOpis},
                {NumerationSchemaPart.Katalog, NumerationSchemaResource.KatalogOpis},
                {NumerationSchemaPart.AkronimPrac, NumerationSchemaResource.AkronimPracOpis},
                {NumerationSchemaPart.CzescETeczki, NumerationSchemaResource.CzescETeczkiOpis},
            };
        }
    }
}
