/*
 * Defines a document list over CDN.TraNag for type 306, showing both the party and the recipient.
 * The constructor registers columns and expressions, which rely on the two PodmiotyView joins in
 * From. For totals, GetCustomSumExpression replaces the TrN_WartoscZakupu sum with one over
 * TRS_WARTOSC, which GetFromForSummaries supplies through a per-document subquery. The currency
 * expression is added by UpdateExpression, which uses the current SystemCurrencySymbol, so the
 * symbol has to be set before that call.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class WZListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// Empty after construction. It is read only by UpdateWaluta when UpdateExpression runs.
        /// </summary>
        public string SystemCurrencySymbol;

        public WZListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            SystemCurrencySymbol = string.Empty;

            KeyField = "TrN_TrNId";

            AddFields(
                "TRN_Numerpelny", "TRN_Dataope", "TRN_DataWys", "TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3",
                "TrN_ISNID", "TrN_Korekta", "TRN_Podmiasto", "TRN_Opis", "TRN_Bufor", "TRN_Vanid", "TRN_Fiskalna", "TrN_ZwrID", "TrN_ZwroconoCalaIlosc", "TRN_Offprawodoanulowania", "TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export",
                "TRN_Razemnetto", "TRN_Razembrutto", "TrN_PodUlica", "TrN_PodAdres2", "TRN_Waluta", "TRN_Razemvat", "TRN_Razemnettowal", "TRN_Razemvatwal", "TRN_Razembruttowal", "TrN_OFFExportMag",
                "TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", "TRN_Numernr", "TRN_Anulowany", "TrN_StatusInt", "TrN_WartoscZakupu", "TRN_Podid", "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "KAT_Kodszczegol", "MAG_Symbol",
                "TrN_PreDekId", 
                "TrN_BzpId",
                "Mag_Typ", "TrN_Sent",
                "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw", "TrN_eSklepPaczkomatKodPaczki",
                "TrN_PodNipE", "TrN_PodNipKraj");

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            // Odb is the second PodmiotyView join, matched on the recipient id and recipient type,
            // so this is the recipient's code.
            AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            // Built like Trn_PodNazwa from the three recipient name parts. A space is inserted
            // only before a non-empty part, so 'North', '', 'Depot' give 'North Depot'.
            AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");

            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }

        protected override string From
        {
            get
            {
                // All joins are left joins, so headers lacking a category, warehouse, party or
                // recipient still list. PodmiotyView is joined twice under separate aliases so the
                // party and the recipient can differ.
                return @"CDN.TraNag A
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
            }
        }

        /// <summary>
        /// Totals count only rows where Trn_Anulowany is 0.
        /// </summary>
        private readonly SummaryFilter _summaryFilter =
            new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

        protected override SummaryFilter SummaryFilter
        {
            get { return _summaryFilter; }
        }

        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            // Both sides are upper-cased, so any letter case of TrN_WartoscZakupu matches.
            if (fieldName.ToUpper() == "TrN_WartoscZakupu".ToUpper())
            {
                // Adds the per-document TRS_WARTOSC from the subquery, with 0 for a document that
                // has no joined row. Unlike the header column, no row is zeroed here because of
                // TrN_Korekta.
                return new SummaryExpression(
                    SummaryExpression.CustomOrderExpression,
                    "SUM(COALESCE(TRS_WARTOSC,0))",
                    "TRS_WARTOSC");
            }
            return base.GetCustomSumExpression(fieldName);
        }

        protected override string GetFromForSummaries(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            // Returns on the first field whose name contains TRS_WARTOSC as a case-sensitive
            // substring, so the subquery is joined once.
            foreach (string fieldName in fieldNames)
            {
                // Each element contributes TRE_KOSZTUSLUGI when it is non-zero, and its
                // sub-element value otherwise. For example, an element with cost 5 adds 5, while
                // an element with cost 0 and sub-element value 12.50 adds 12.50. The left join to
                // TRASELEM keeps elements without sub-elements.
                if (fieldName.Contains("TRS_WARTOSC"))
                {
                    // Element values are summed per document first, so header rows are not
                    // multiplied and the other header totals stay right.
                    return String.Format(@"{0} LEFT OUTER JOIN (SELECT TRE_TRNID, SUM(CASE WHEN ISNULL(TRE_KOSZTUSLUGI,0) != 0 THEN ISNULL(TRE_KOSZTUSLUGI,0) ELSE ISNULL(TRS_WARTOSC,0) END ) AS TRS_WARTOSC FROM CDN.TRAELEM
                                           LEFT OUTER JOIN CDN.TRASELEM ON TRS_TREID = TRE_TREID GROUP BY TRE_TRNID) TRS ON TRS.TRE_TRNID = TRN_TRNID", GetFrom(fieldNames, true, filterExpression, out innerQueryUsed));
                }
            }

            // Totals that do not need TRS_WARTOSC use the base FROM unchanged.
            return base.GetFromForSummaries(fieldNames, filterExpression, groupSummary, summaryExpressions, out innerQueryUsed);
        }

        protected override string MandatoryFilter
        {
            // Every query of this list keeps only rows whose TrN_TypDokumentu equals 306.
            get { return "TrN_TypDokumentu = 306"; }
        }

        private readonly string[] _defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        protected override string[] DefaultSorting
        {
            get { return _defaultSorting; }
        }

        /// <summary>
        /// Base fields come first, and AddIfNotContains keeps each name once, including Mag_Typ,
        /// which comes from the warehouse join.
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
            fields.AddIfNotContains("TrN_DataWys");
            fields.AddIfNotContains("TrN_ISNID");
            fields.AddIfNotContains("TrN_OFFExportMag");
            fields.AddIfNotContains("TRN_Offprawodoanulowania");
            fields.AddIfNotContains("TrN_Korekta");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_BzpId");
            fields.AddIfNotContains("Mag_Typ");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("TrN_Sent");
            fields.AddIfNotContains("TrN_eSklepPaczkomatKodPaczki");

        }

        /// <summary>
        /// A NULL or empty TrN_Waluta is shown as the system symbol, which FieldValueConverter
        /// renders into the SQL. For example, with 'EUR' set, a row with '' shows EUR.
        /// </summary>
        private void UpdateWaluta()
        {
            AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END",
                DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol)), "TrN_Waluta");
        }

        /// <summary>
        /// Wrapped between BeginSchemaUpdate and EndSchemaUpdate so the expression is applied as
        /// one schema update.
        /// </summary>
        public void UpdateExpression()
        {
            BeginSchemaUpdate();

            UpdateWaluta();

            EndSchemaUpdate();
        }
    }
}
