/*
 * Defines a document list over CDN.TraNag for type 314, along with the way its purchase-value
 * total is computed. Columns and expressions are registered in the constructor, and From supplies
 * the joins they rely on. For totals, GetCustomSumExpression swaps the TrN_WartoscZakupu sum for
 * one over sub-element values, and GetFromForSummaries adds the per-document subquery that
 * provides TRS_WARTOSC. The currency column is only added when UpdateExpression is called, and it
 * uses whatever SystemCurrencySymbol holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class WKAListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// Empty after construction. It is read only by UpdateWaluta, so it must be set before
        /// UpdateExpression is called.
        /// </summary>
        public string SystemCurrencySymbol;

        public WKAListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            SystemCurrencySymbol = string.Empty;

            KeyField = "TrN_TrNId";

            AddFields(
                "TrN_NumerPelny", "TrN_DataDok", "TrN_DataOpe", "TrN_Termin", "TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", 
                "TrN_OdbNazwa1", "TrN_PodMiasto", "TrN_Opis", "TrN_RazemNetto", "TrN_RazemBrutto", "TrN_StatusInt", "TrN_RazemVAT", "TrN_RazemNettoWal", "TrN_RazemBruttoWal", "TrN_RazemVATWal", 
                "TrN_Bufor", "TrN_Fiskalna", "TrN_FaId", "TrN_Rodzaj", "TrN_StatusString", "TrN_OFFExportMag", "TrN_VaNId", "TrN_FiskalnaErr", "TrN_TypNB", "TrN_OFFPrawoDoAnulowania", "TrN_OFFPrawoDoFAPA",
                "TrN_DabId", "TrN_DekId", "TrN_TypDokumentu", "TrN_NumerString", "TrN_NumerObcy", "TrN_NumerNr", "TrN_Anulowany", "TrN_PodUlica", "TrN_PodAdres2", "TrN_DataWys", "TrN_DataOpe", 
                "TrN_ZwrID", "TrN_MagZrdId", "TrN_PodmiotTyp", "TrN_KatID", "TrN_Fiskalna", "TrN_FiskalnaErr", "Trn_Korekta", "TrN_IsNId", "Kat_KodSzczegol", "Kat_KodOgolny", "TrN_TS_Export",
                "Mag_Symbol",
                "TrN_PreDekId", "TrN_TS_Wydr", "TrN_TS_Zatw",
                "TrN_PodNipE", "TrN_PodNipKraj");    
            
            // Pod is the party alias joined in From, so this code column depends on that join.
            AddExpression("Pod.Pod_Kod", "Knt_PodKod");                  
            
            // When TrN_Korekta is 2, the purchase value is shown as 0.00. A NULL TrN_Korekta
            // counts as 0, so such a row keeps its TrN_WartoscZakupu.
            AddExpression("CASE WHEN ISNULL(TrN_Korekta, 0) = 2 THEN 0.00 ELSE TrN_WartoscZakupu END", "TrN_WartoscZakupu");
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");

            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }

        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            // An ordinal, case-sensitive comparison, so only this exact spelling gets the custom
            // total.
            if (fieldName == "TrN_WartoscZakupu")
            {
                // The total adds TRS_WARTOSC from the subquery joined in GetFromForSummaries
                // instead of the header column, still counting 0 for rows with TrN_Korekta 2. A
                // document with no sub-element values adds 0 through ISNULL. TrN_Korekta and
                // TRS_WARTOSC are passed as the fields this expression depends on.
                return new SummaryExpression(
                    SummaryExpression.CustomOrderExpression,
                    "SUM(CASE WHEN ISNULL(TrN_Korekta, 0) = 2 THEN 0.00 ELSE ISNULL(TRS_WARTOSC,0) END)",
                    "TrN_Korekta", "TRS_WARTOSC");
            }
            return base.GetCustomSumExpression(fieldName);
        }

        /// <summary>
        /// When a total needs TRS_WARTOSC, the sub-element values summed per document are joined
        /// onto the normal FROM so the sum can reach them. The match is case-sensitive, so the field name
        /// must be spelled exactly as in GetCustomSumExpression.
        /// </summary>
        protected override string GetFromForSummaries(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary,
            IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            if (fieldNames.Contains("TRS_WARTOSC"))
            {
                // The subquery sums sub-element values per header, so each header joins at most
                // one row and header totals are not multiplied. The left join keeps headers with
                // no sub-elements, and their TRS_WARTOSC is NULL. The inner join between elements
                // and sub-elements leaves out elements that have no sub-element rows.
                return String.Format(@"{0} LEFT OUTER JOIN (SELECT TRE_TRNID, SUM(TRS_WARTOSC) AS TRS_WARTOSC FROM CDN.TRAELEM
                                           JOIN CDN.TRASELEM ON TRS_TREID = TRE_TREID GROUP BY TRE_TRNID) TRS ON TRS.TRE_TRNID = TRN_TRNID", GetFrom(fieldNames, true, filterExpression, out innerQueryUsed));
            }
            // Totals that do not need TRS_WARTOSC use the base FROM unchanged.
            return base.GetFromForSummaries(fieldNames, filterExpression, groupSummary, summaryExpressions, out innerQueryUsed);
        }

        protected override string From
        {
            get
            {
                // Category, warehouse and party come in by left join, so headers lacking them
                // still list. D holds relation rows whose TrR_FaTyp is 314.
                return @"CDN.TraNag A
                        LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId
                        LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 314 
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
            }
        }

        private readonly SummaryFilter _summaryFilter =
            new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

        protected override SummaryFilter SummaryFilter
        {
            get { return _summaryFilter; }
        }

        protected override string MandatoryFilter
        {
            // Every query of this list keeps only rows whose TrN_TypDokumentu equals 314.
            get { return "TrN_TypDokumentu = 314"; }
        }

        private readonly string[] _defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        protected override string[] DefaultSorting
        {
            get { return _defaultSorting; }
        }

        /// <summary>
        /// Base fields come first, and AddIfNotContains keeps each name once.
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
            fields.AddIfNotContains("TrN_OFFExportMag");
            fields.AddIfNotContains("TrN_PreDekId");
        }

        /// <summary>
        /// A NULL or empty TrN_Waluta is shown as the system currency symbol, which the context's
        /// FieldValueConverter turns into the SQL text. For example, with 'EUR' set, a row with ''
        /// shows EUR, and a row with 'USD' keeps USD.
        /// </summary>
        private void UpdateWaluta()
        {
            AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END",
                DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol)), "TrN_Waluta");
        }

        /// <summary>
        /// The expression change is wrapped between BeginSchemaUpdate and EndSchemaUpdate so it is
        /// applied as one schema update.
        /// </summary>
        public void UpdateExpression()
        {
            BeginSchemaUpdate();

            UpdateWaluta();

            EndSchemaUpdate();
        }
    }
}
