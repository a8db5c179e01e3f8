/*
 * Defines a second TraNag document list with another fixed document type, plus the
 * HaMagListaDataProvider base that both lists inherit. Compared with the first list, it adds a
 * recipient join, a relation column TrN_FZRel and a DoZaplaty column computed from bank events.
 * The bank restriction check inside DoZaplaty depends on licence and login state read once in the
 * constructor. The currency column is not built by the constructor: callers set
 * SystemCurrencySymbol and then call UpdateExpression.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.Licensing;

namespace Optima.Common.DataAccess.Handel
{
    public class FZListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// Read only when AddCurrencyExpression runs, so it must be set before UpdateExpression.
        /// Changing it later has no effect until UpdateExpression runs again.
        /// </summary>
        public string SystemCurrencySymbol = string.Empty;
        private readonly string[] defaultSortFields = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

        #region Constructors

        public FZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "TrN_TrNId";
            // Kat_KodSzczegol, Kat_KodOgolny and Mag_Symbol resolve through the B and C joins, and
            // TrN_FZRel resolves through the RelacjaPZ derived table in From.
            AddFields(
                "TrN_NumerPelny",
                "TrN_DataDok",
                "TrN_DataOpe",
                "TrN_Termin",
                "TrN_PodNazwa1",
                "TrN_PodNazwa2",
                "TrN_PodNazwa3",
                "TrN_OdbNazwa1",
                "TrN_OdbNazwa2",
                "TrN_OdbNazwa3",
                "TrN_PodMiasto",
                "TrN_Opis",
                "TrN_RazemNetto",
                "TrN_RazemBrutto",
                "TrN_RazemVAT",
                "TrN_RazemNettoWal",
                "TrN_RazemBruttoWal",
                "TrN_RazemVATWal",
                "TrN_Bufor",
                "TrN_Fiskalna",
                "TrN_FaId",
                "TrN_Rodzaj",
                "TrN_StatusString",
                "TrN_DabId",
                "TrN_FiskalnaErr",
                "TrN_TypNB",
                "TrN_OFFPrawoDoAnulowania",
                "TrN_OFFPrawoDoFAPA",
                "TrN_StatusInt",
                "TrN_TypDokumentu",
                "TrN_NumerString",
                "TrN_NumerObcy",
                "TrN_NumerNr",
                "TrN_Anulowany",
                "TrN_PodUlica",
                "TrN_PodAdres2",
                "TrN_DataWys",
                "TrN_DataOpe",
                "TrN_ZwrID",
                "TrN_MagZrdId",
                "TrN_PodmiotTyp",
                "TrN_KatID",
                "TrN_Fiskalna",
                "TrN_FiskalnaErr",
                "Trn_Korekta",
                "TrN_IsNId",
                "Kat_KodSzczegol",
                "Kat_KodOgolny",
                "TrN_TS_Export",
                "TrN_DekId",
                "TrN_VaNId",
                "Mag_Symbol",
                "TrN_PreDekId",
                "Trn_Sent",
                "TrN_TS_Wydr",
                "TrN_TS_EMail",
                "TrN_TS_Zatw",
                "TrN_PodNipE",
                "TrN_PodNipKraj",
                "TrN_RycID",
                "TrN_KPRID",
                "TrN_NrKSeF",
                "TrN_KSeFDataPrzyjecia",
                "TrN_FZRel"
                );

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            // Uses the same space-joining rule as the subject name, applied to the recipient name
            // parts.
            AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
            // These three operator columns each fall back to the operator code when the surname is
            // an empty string.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
            AddExpression(KodyJPKV7(), "KodyJPKV7");
            // The operator id and the licence check are evaluated once here, so this text stays
            // fixed for the life of the provider. With full restrictions, an event is excluded
            // only when the operator's restriction row for that account sets every listed flag to
            // 1. Otherwise, any restriction row for that operator and account excludes it.
            var whereClause = UseFullBankRestrictions()
                ? @"NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = " + Context.LoginData.OperatorId +
                  " AND BRZ_RachL = 1 AND BRZ_RachP = 1 AND BRZ_RachZ = 1 AND BRZ_RachR = 1 AND BRZ_RachU = 1 AND " +
                  "BRZ_RapD = 1 AND BRZ_RapP = 1 AND BRZ_RapZ = 1 AND BRZ_RapU = 1 AND BRZ_ZdarzD = 1 AND BRZ_ZdarzP = 1 " +
                  "AND BRZ_ZdarzZ = 1 AND BRZ_ZdarzU = 1 AND BRZ_ZapD = 1 AND BRZ_ZapP = 1 AND BRZ_ZapZ = 1 AND BRZ_ZapU = 1)"
                : string.Format(@"NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0})", Context.LoginData.OperatorId);
            // Sums kierunek × (KwotaRozSys − KwotaSys) over this document's events with
            // Bzd_Rozliczono = 1 that pass the restriction check, and ISNULL turns an empty set
            // into 0. For example, kierunek −1, KwotaSys 100 and KwotaRozSys 40 give 60. The alias
            // bnkzadl must match the one used in whereClause.
            AddExpression("(SELECT IsNull(sum(-bzd_kierunek * BZd_KwotaSys +bzd_kierunek * bzd_kwotarozsys), 0) "
                + "FROM cdn.BnkZdarzenia bnkzadl "
                + "WHERE bnkzadl.Bzd_Rozliczono= 1  AND bnkzadl.BZd_DokumentTyp = "
                + "1"
                + " AND bnkzadl.BZd_DokumentID = A.TrN_TrNId "
                + " AND " + whereClause + ")", "DoZaplaty");
        }
        #endregion Constructors
        #region Methods

        #region Overrides

        protected override string From
        {
            get
            {
                // RelacjaPZ yields each document id that has a relation row of the given types.
                // DISTINCT keeps one row per id so the join cannot duplicate documents, and
                // TrN_FZRel equals the document's own id when such a relation exists, otherwise
                // NULL. The recipient join Odb mirrors the subject join on id and type.
                return @"CDN.TraNag A 
                        LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId
                        LEFT OUTER JOIN (select distinct TrR_TrnId as TrN_FZRel from CDN.TraNagRelacje where TrR_FaTyp = 307 and TrR_TrNTyp = 301) RelacjaPZ   ON RelacjaPZ.TrN_FZRel = A.TrN_TrNId 
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                        LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return "TrN_TypDokumentu = 301";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return defaultSortFields;
            }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return summaryFilter;
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The base adds its fields first, and these columns are then appended so they load
            // with every query.
            base.UpdateRequiredFields(fields);
            #region pola edytory

            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            #endregion
            #region pola specyficzne
            fields.AddIfNotContains("TrN_TypNB");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_DabId");
            fields.AddIfNotContains("TrN_Fiskalna");
            fields.AddIfNotContains("TrN_FiskalnaErr");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_IsNId");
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
            fields.AddIfNotContains("TrN_RazemBrutto");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_Sent");
            fields.AddIfNotContains("TrN_RycID");
            fields.AddIfNotContains("TrN_KPRID");
            fields.AddIfNotContains("TrN_FZRel");
            #endregion
        }

        #endregion Overrides
        #region Methods

        /// <summary>
        /// ISNULL(…, '') treats NULL and empty alike, and in that case the system symbol is
        /// substituted after the context's FieldValueConverter renders it as a SQL value. A
        /// document with its own currency keeps it.
        /// </summary>
        private void AddCurrencyExpression()
        {
            AddExpression(
                string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)),
                "TrN_Waluta");
        }

        /// <summary>
        /// Adds the currency column between BeginSchemaUpdate and EndSchemaUpdate.
        /// SystemCurrencySymbol must already hold the wanted symbol.
        /// </summary>
        public void UpdateExpression()
        {
            BeginSchemaUpdate();
            AddCurrencyExpression();
            EndSchemaUpdate(false);
        }

        /// <summary>
        /// Joins the document's linked codes into one string such as 'A; B', or returns NULL when
        /// there are none.
        /// </summary>
        internal static string KodyJPKV7()
        {
            return
                "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = TrN_TrNID FOR XML PATH('')) , 1, 2, ''))";
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true with the KasaBankPlus licence alone.
        /// It is also true in read-only mode when KasaBank is among the current modules.
        /// </summary>
        private bool UseFullBankRestrictions()
        {
            return Context.LicenseManager.HasLicense(License.KasaBankPlus)
                || Context.LoginData.ReadOnlyMode && Context.LoginData.CurrentModules.Contains(Module.KasaBank);
        }

        #endregion Methods
        #endregion Methods
    }

    /// <summary>
    /// Shared base of both document lists that maps each attribute column to its text value in
    /// CDN.DokAtrybuty. The three overrides supply the column, table and condition of each
    /// per-attribute expression.
    /// </summary>
    public abstract class HaMagListaDataProvider : ListDataProviderBaseWithAttributesExpressions
    {

        #region Constructors

        /// <summary>
        /// Passes false for useConfigDatabase.
        /// </summary>
        protected HaMagListaDataProvider(IDataContext dataContext)
            : this(dataContext, false)
        {
        }

        protected HaMagListaDataProvider(IDataContext dataContext, bool useConfigDatabase)
            : base(dataContext, useConfigDatabase)
        {
        }
        #endregion Constructors

        protected override string CreateAttributeExpressionField(int attributeId)
        {
            return "DAt_WartoscTxt";
        }

        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.DokAtrybuty";
        }

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            // Correlates on the outer row's TrN_TrNId. For example, attribute id 7 gives
            // "DAt_TrNId = TrN_TrNId AND DAt_DeAId = 7".
            return string.Format("DAt_TrNId = TrN_TrNId AND DAt_DeAId = {0}", attributeId);
        }
    }
}
