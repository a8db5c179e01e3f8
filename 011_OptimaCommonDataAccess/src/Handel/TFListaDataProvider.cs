/*
 * Defines the column set and SQL shape of a document list read from CDN.TraNag, restricted to one
 * document type. The constructor registers plain columns and computed SQL expressions. From
 * supplies the joins that the category, warehouse and party columns come from. The overrides then
 * fix the mandatory row filter, the filter used for totals, the default order and the columns
 * fetched even when not displayed.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class TFListaDataProvider : HaMagListaDataProvider
    {
        public TFListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Rows are identified by the document header id, so each list row stands for exactly
            // one TraNag record.
            KeyField = "TrN_TrNId";

            AddFields(
                // Kolumny
                "TRN_Numerpelny", "TRN_Datadok", "TRN_Dataope", "TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", "TRN_Podmiasto", "TRN_Opis", "TRN_Razemnetto", "TRN_Razembrutto", "TRN_Razemvat", "TRN_Bufor",
                "TRN_Korekta", "TRN_Vanid", "TRN_Fiskalna", "TRN_Rodzaj", "TRN_Dekid", "Trn_ZwrId", "TrN_TS_Export", "TRN_Isnid", "TRN_Fiskalnaerr", "TRN_Typnb",
                "TRN_Offprawodoanulowania", "TRN_Taxfreepotwierdzony", "TrN_DataPtwTaxFree", "TRN_Typdokumentu", "TRN_Numerstring", "TRN_Numernr", "TRN_Anulowany", "TRN_Podid", "TrN_PodUlica", "TrN_PodAdres2", "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "KAT_Kodszczegol", "MAG_Symbol",
                "TrN_PreDekId", "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw", "TrN_PodNipE", "TrN_PodNipKraj", 
                "TrN_RycID", "TrN_KPRID"
            );

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            // SPACE(SIGN(LEN(x))) yields one space when x has text and an empty string when LEN is
            // 0, so parts are joined without doubled or trailing spaces. For example, 'Alpha',
            // 'Beta' and '' give 'Alpha Beta'.
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            // When the operator surname is an empty string, the operator code is shown instead, so
            // the column is not blank.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");

            // Hyphens are stripped from the number, so '123-456-78-90' becomes '1234567890'.
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }

        protected override string From
        {
            get
            {
                // Left joins keep headers that have no category, warehouse or party. The party is
                // matched on both id and party type, because the id alone is compared together
                // with Pod_PodmiotTyp.
                return @"CDN.TraNag A
                        LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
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

        protected override string MandatoryFilter
        {
            // Every query of this list keeps only rows whose TrN_TypDokumentu equals 345.
            get { return "TrN_TypDokumentu = 345"; }
        }

        private readonly string[] _defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        protected override string[] DefaultSorting
        {
            get { return _defaultSorting; }
        }

        /// <summary>
        /// Base fields are added first. AddIfNotContains skips names already in the list, so a
        /// column that is both visible and required is fetched once.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TRN_Offprawodoanulowania");
            fields.AddIfNotContains("TrN_NumerPelny");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("TRN_Taxfreepotwierdzony");
            fields.AddIfNotContains("TRN_Fiskalna");
            fields.AddIfNotContains("TRN_FiskalnaErr");
            fields.AddIfNotContains("TRN_Korekta");
            fields.AddIfNotContains("TrN_DataPtwTaxFree");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_RycID");
            fields.AddIfNotContains("TrN_KPRID");
        }
    }
}
