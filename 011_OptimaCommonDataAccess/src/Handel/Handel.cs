/*
 * Defines list providers that build SQL list queries over document and text tables. Each provider
 * does this through overrides and constructor calls rather than by running queries itself. The
 * constructor sets the key column, plain columns and computed expressions with their aliases. The
 * overridden properties supply the FROM clause with its joins, a mandatory filter on the document
 * type code, a summary filter and default sorting. UpdateRequiredFields adds the columns each
 * provider needs on top of the base set. PFListaDataProvider also lets callers rebuild its
 * currency expression after setting a public field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class JDPTekstyListaDataProvider : ListDataProviderBase
    {
        #region Constructors
		/// <summary>
		/// Reads the key column and two text columns from the CDN.OfertyFrag table, which has the
		/// alias A.
		/// </summary>
		public JDPTekstyListaDataProvider(IDataContext dataContext) : base(dataContext, true)
        {
            KeyField = "Ofe_OfeID";
            AddFields(new [] { "Ofe_Nazwa", "Ofe_Text" });
        }
        #endregion

        #region Protected properties
        protected override string From
        {
            get { return "CDN.OfertyFrag A"; }
        }
        #endregion
    }

    /// <summary>
    /// Lists documents from CDN.TraNag with document type code 312. Each row is joined with its
    /// category and with two warehouses: the source warehouse (alias MZrd) and the target warehouse
    /// (alias MDoc).
    /// </summary>
    public class MMListaDataProvider : HaMagListaDataProvider
    {
        #region Fields
        /// <summary>
        /// Sorts by the number string, then the numeric number, then the cancelled flag, so
        /// documents in the same series are ordered numerically.
        /// </summary>
        private readonly string[] defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
        /// <summary>
        /// Pairs the condition "Trn_Anulowany = 0" with the one column it reads. The same pairing
        /// is repeated in the other two TraNag providers.
        /// </summary>
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new[] { "Trn_Anulowany" });
        #endregion

        #region Constructors
		public MMListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "TrN_TrNId";

            AddFields(new[]
                          {
                              "TRN_Numerpelny", "TRN_Dataope", "TRN_Opis", "TRN_Bufor", "TRN_Zwrid", "TrN_StatusInt",
                              "TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export", "TRN_Isnid", "TRN_Razemnetto", "TrN_VaNId",
                              "TrN_ZwroconoCalaIlosc", "TRN_Offprawodoanulowania", "TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", 
                              "TRN_Numernr", "TRN_Anulowany", "TRN_Katid", "KAT_Kodszczegol", "TRN_MagZrdId", "TRN_MagDocId", "TrN_PreDekId", 
                              "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw"
                          });

            // The Magazyny table is joined twice in From, so each warehouse column needs a table
            // alias and a distinct result alias. Without them, MZrd and MDoc would clash.
            AddExpression("MZrd.Mag_Symbol", "MZrd_Symbol");
            AddExpression("MDoc.Mag_Symbol", "MDoc_Symbol");
            AddExpression("MZrd.Mag_Typ", "MZrd_Typ");
            AddExpression("MDoc.Mag_Typ", "MDoc_Typ");
            // Shows the operator's surname, or the operator's code when the surname is an empty
            // string. A NULL surname fails the equality test, so the CASE returns that NULL. The
            // same pattern is used for the approval and e-mail operators below.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
        }
        #endregion

        #region Protected properties
        protected override string From
        {
            get
            {
                // All joins are LEFT OUTER, so a document with no category or warehouse is still
                // listed, and the joined columns come back as NULL.
                return @"CDN.TraNag A
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny MZrd ON MZrd.MAG_Magid = A.TRN_MagZrdId
                    LEFT OUTER JOIN CDN.Magazyny MDoc ON MDoc.Mag_MagId = A.Trn_MagDocId";
            }
        }

        protected override string MandatoryFilter
        {
            // Restricts every query of this provider to one document type code on the shared
            // TraNag table. The sibling providers use 305 and 320.
            get { return "TrN_TypDokumentu = 312"; }
        }

        protected override string[] DefaultSorting
        {
            get { return this.defaultSorting; }
        }
        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return this.summaryFilter;
            }
        }
        #endregion
        /// <summary>
        /// Calls the base method first, then appends the provider's own columns. MZrd_Typ and
        /// MDoc_Typ are the expression aliases defined in the constructor, not physical columns.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_ZwroconoCalaIlosc");
            fields.AddIfNotContains("TRN_Isnid");
            fields.AddIfNotContains("TRN_Offprawodoanulowania");
            fields.AddIfNotContains("TRN_MagZrdId");
            fields.AddIfNotContains("TRN_MagDocId");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("MZrd_Typ");
            fields.AddIfNotContains("MDoc_Typ");
        }
    }

    /// <summary>
    /// Lists documents with type code 305. Besides the plain columns, it computes the party codes,
    /// joined party names, tax number without dashes, a string of aggregated codes, and a DoZaplaty
    /// amount from bank events.
    /// </summary>
    public class PAListaDataProvider : HaMagListaDataProvider
    {
        #region Fields
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new[] { "Trn_Anulowany" });
        private readonly string[] defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
        #endregion

        #region Constructors
		public PAListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "TrN_TrNId";
            
            AddFields(new[]
            {
                "TrN_NumerPelny", "TrN_DataDok", "TrN_DataOpe", "TrN_Termin", "TrN_PodNazwa1", "TrN_PodNazwa2",
                "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3", "TrN_PodMiasto", "TrN_Opis",
                "TrN_RazemNetto", "TrN_RazemBrutto", "TrN_RazemVAT", "TrN_Bufor", "TrN_Fiskalna", "TrN_FaId",
                "TrN_Rodzaj", "TrN_TS_Export", "TrN_StatusString", "TrN_IsNId", "TrN_FiskalnaErr", "TrN_TypNB",
                "TrN_OFFPrawoDoAnulowania", "TrN_OFFPrawoDoFAPA", "TrN_Waluta", "TrN_DabId", "TrN_TypDokumentu",
                "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany", "TrN_Waluta", "TrN_PodUlica", "TrN_PodAdres2",
                "TrN_StatusInt", "TrN_DataWys", "TrN_DataOpe", "TrN_FPlID", "TrN_PodmiotTyp", "TrN_PodId", "TrN_KatID", 
                "Kat_KodSzczegol", "Trn_Korekta", "TrN_DekId", "Kat_KodOgolny", "Mag_Symbol", "Mag_Typ", "TrN_Fiskalna", 
                "TrN_FiskalnaErr", "TrN_PodAdres2", "TrR_FaId", "TrN_PreDekId", "TrN_TrSTyp", "TrN_ZwolnionyZAkcyzy", 
                "TrN_TS_Wydr", "TrN_TS_Zatw", "TrN_TS_EMail", "TrN_eSklepPaczkomatKodPaczki", "TrN_NieNaliczajOplataCukrowa",
                "TrN_PodNipE", "TrN_PodNipKraj", "TrN_RycID", "TrN_KPRID"
            });

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
            // Wraps nullable ids in ISNULL under their own names, so callers read 0 instead of
            // NULL. The same applies to the next two expressions.
            AddExpression("ISNULL(TrN_ZwrId, 0)", "TrN_ZwrId");
            AddExpression("ISNULL(TrN_VaNId, 0)", "TrN_VaNId");
            AddExpression("ISNULL(TrN_MagZrdId, 0)", "TrN_MagZrdId");
            // SPACE(SIGN(LEN(x))) inserts one space only when the next part is non-empty. For
            // example, "Jan", "Kowalski" and "" give LEN 8 → SIGN 1 → one space, then LEN 0 → no
            // space, so the result is "Jan Kowalski". A NULL part makes the whole value NULL.
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
            // Strips dashes from the tax number. For example, "123-456-78-90" becomes
            // "1234567890".
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
            AddExpression(KodyJPKV7(), "KodyJPKV7");

            // Tworzymy warunek sprawdzający czy jest prawa do operacji rozliczanie /zarządzanie zakresem operacji
            // Sprawdzamy czy są prawa bez restrykcji (właściciel) czy też z tyloma prawami ile się stosuje w Optima Finanse
            string zakloadOpen;
            // FinanseLicense is read once, here in the constructor, so the chosen condition stays
            // fixed for the provider's lifetime. Context must already be set by the base
            // constructor.
            if (FinanseLicense)
            {
                // With the license, a bank event is hidden only when this operator has a
                // restriction row with every listed flag set to 1. The first string ends in "AND "
                // so the verbatim remainder continues the same condition.
                zakloadOpen = String.Format(
                    "NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0} AND BRZ_RachL = 1 AND BRZ_RachP = 1 AND BRZ_RachZ = 1 AND BRZ_RachR = 1 AND BRZ_RachU = 1 AND ",
                    Context.LoginData.OperatorId)
                    + @"BRZ_RapD = 1 AND BRZ_RapP = 1 AND BRZ_RapZ = 1 AND BRZ_RapU = 1 AND BRZ_ZdarzD = 1 AND BRZ_ZdarzP = 1 AND BRZ_ZdarzZ = 1 AND BRZ_ZdarzU = 1 AND BRZ_ZapD = 1 AND BRZ_ZapP = 1 AND BRZ_ZapZ = 1 AND BRZ_ZapU = 1)";
            }
            else
            {
                // Without the license, any restriction row for the operator's bank account hides
                // that account's events.
                zakloadOpen = String.Format(
                    "NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0})",
                    Context.LoginData.OperatorId);
            }

            // Correlated subquery per document: it sums kierunek × (KwotaSys − KwotaRozSys) over
            // settled events (Rozliczono = 1, DokumentTyp = 1) that point at A.TrN_TrNId and pass
            // the restriction condition. For example, 1 × 100 − 1 × 40 gives 60. IsNull returns 0
            // when no event matches.
            AddExpression(
                "(SELECT IsNull(sum(bzd_kierunek * BZd_KwotaSys -bzd_kierunek * bzd_kwotarozsys), 0) FROM cdn.BnkZdarzenia bnkzadl " +
                "WHERE bnkzadl.Bzd_Rozliczono= 1  AND bnkzadl.BZd_DokumentTyp = 1 AND bnkzadl.BZd_DokumentID = A.TrN_TrNId  AND " +
                zakloadOpen + ")", "DoZaplaty");
        }
        #endregion

        #region Protected properties
        protected override string From
        {
            get
            {
                // The relation join matches only rows with TrR_FaTyp = 302. Each matching relation
                // row yields its own result row. The party views are matched on both id and party
                // type, because ids alone are not unique across types.
                return @"CDN.TraNag A LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId
                        LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 302 
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                        LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
            }
        }

        protected override string MandatoryFilter
        {
            get { return "TrN_TypDokumentu = 305"; }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return this.summaryFilter;
            }
        }
        
        protected override string[] DefaultSorting
        {
            get { return this.defaultSorting; }
        }

        #endregion
        /// <summary>
        /// Base fields come first. The list includes TrR_FaId from the relation join and Mag_Typ
        /// from the warehouse join, so From must keep both joins.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_TypNB");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_Fiskalna");
            fields.AddIfNotContains("TrN_FiskalnaErr");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_DabId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_FaId");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_OFFPrawoDoAnulowania");
            fields.AddIfNotContains("TrN_OFFPrawoDoFAPA");
            fields.AddIfNotContains("TrN_NumerPelny");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("Trn_Korekta");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_FPlID");
            fields.AddIfNotContains("TrN_PodmiotTyp");
            fields.AddIfNotContains("TrN_PodId");
            fields.AddIfNotContains("TrR_FaId");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_DataOpe");
            fields.AddIfNotContains("TrN_TrSTyp");
            fields.AddIfNotContains("TrN_ZwolnionyZAkcyzy");
            fields.AddIfNotContains("Mag_Typ");
            fields.AddIfNotContains("TrN_eSklepPaczkomatKodPaczki");
            fields.AddIfNotContains("TrN_NieNaliczajOplataCukrowa");
            fields.AddIfNotContains("TrN_RycID");
            fields.AddIfNotContains("TrN_KPRID");
        }

        /// <summary>
        /// Builds a correlated subquery that concatenates the document's codes, each prefixed with
        /// "; ", using FOR XML PATH(''). STUFF then removes the first two characters. For example,
        /// codes A and B give "; A; B" and then "A; B". With no codes, the value is NULL. The
        /// subquery refers to TrN_TrNID of the outer row.
        /// </summary>
        internal static string KodyJPKV7()
        {
            return @"(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = TrN_TrNID FOR XML PATH('')) , 1, 2, ''))";
        }

        /// <summary>
        /// True when the BasicBilling license is present, or when the login is read-only and the
        /// Serwis module is among the current modules.
        /// </summary>
        private bool FinanseLicense
        {
            get
            {
                return
                    Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.BasicBilling) ||
                    (Context.LoginData.ReadOnlyMode &&
                     Context.LoginData.CurrentModules.Contains(Optima.Common.Module.Serwis));
            }
        }
    }

    /// <summary>
    /// Lists documents with type code 320, with party codes, joined party names and a dash-free tax
    /// number. Its currency column is added only when UpdateExpression is called.
    /// </summary>
    public class PFListaDataProvider : HaMagListaDataProvider
    {
        #region Public fields
        /// <summary>
        /// Starts as empty. Set it before calling UpdateExpression, because the expression copies
        /// the value in at that moment. Later changes have no effect until the method is called
        /// again.
        /// </summary>
        public string SystemCurrencySymbol;
        #endregion

        #region Fields
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new[] { "Trn_Anulowany" });
        private readonly string[] defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
        #endregion

        #region Constructors
		public PFListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            SystemCurrencySymbol = String.Empty;
            KeyField = "TrN_Trnid";
            
            AddFields(new[]
            {
                "TrN_Numerpelny", "TRN_Datadok", "TRN_Dataope", "TRN_Termin", "TrN_PodNazwa1", "TrN_PodNazwa2",
                "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3", "TRN_Podmiasto", "TRN_Opis",
                "TRN_Razemnetto", "TRN_Razembrutto", "TRN_Datawys", "TRN_Razemvat", "TRN_Razemnettowal", "TRN_Razembruttowal",
                "TRN_Razemvatwal", "TRN_Bufor", "TRN_Vanid", "TRN_Fiskalna", "TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export", 
                "TrN_ZwrId", "TrN_DabId", "TRN_Statusstring", "TRN_Statusint", "TRN_Typdokumentu", "TRN_Numerstring", 
                "TrN_IsNId", "TRN_Numernr", "TRN_Anulowany", "TRN_Podid", "TRN_Podmiottyp", "TRN_Katid", "TrN_PodAdres2",
                "TrN_PodUlica", "TRN_Magzrdid", "KAT_Kodszczegol", "MAG_Symbol", "TrN_ZwroconoCalaIlosc", 
                "TrN_TS_Export", "TrN_OFFPrawoDoAnulowania", "TrN_TS_Wydr", "TrN_TS_Zatw", "TrN_TS_EMail", 
                "TrN_eSklepPaczkomatKodPaczki", "TrN_PodNipE", "TrN_PodNipKraj"
            });

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// Unlike the 305 provider, there is no relation join here, so TrR_FaId is not available.
        /// </summary>
        protected override string From
        {
            get { return @"CDN.TraNag A
                        LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                        LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp"; 
            }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return this.summaryFilter;
            }
        }

        protected override string MandatoryFilter
        {
            // Same TraNag table as the other providers, restricted to type code 320.
            get { return "TrN_TypDokumentu = 320"; }
        }

        protected override string[] DefaultSorting
        {
            get { return this.defaultSorting; }
        }
        #endregion
        /// <summary>
        /// Calls the base method first, then appends the columns this list needs.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_DabId");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_IsNId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_OFFPrawoDoAnulowania");
            fields.AddIfNotContains("TrN_NumerPelny");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("TrN_DataWys");
            fields.AddIfNotContains("TrN_ZwroconoCalaIlosc");
            fields.AddIfNotContains("TrN_eSklepPaczkomatKodPaczki");
        }

        #region UpdateExpression
        /// <summary>
        /// Substitutes the system currency for a NULL or empty TrN_Waluta, and keeps the document's
        /// own currency otherwise. SystemCurrencySymbol is passed through
        /// DataContext.FieldValueConverter.ConvertValue before being placed in the SQL. TrN_Waluta
        /// is not among the plain fields, so this expression is its only source.
        /// </summary>
        private void updateTrN_WalutaExpression()
        {
            AddExpression(String.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TrN_Waluta");
        }

        /// <summary>
        /// Wraps the change in BeginSchemaUpdate and EndSchemaUpdate so the expression is replaced
        /// as one schema update. The false argument is passed straight through to EndSchemaUpdate.
        /// </summary>
        public void UpdateExpression()
        {
            this.BeginSchemaUpdate();
            updateTrN_WalutaExpression();
            this.EndSchemaUpdate(false);
        }

        #endregion UpdateExpression
    }
}
