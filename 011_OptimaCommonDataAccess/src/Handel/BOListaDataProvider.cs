/*
 * Builds a list of CDN.TraNag documents limited to TrN_TypDokumentu = 310, joined to category and
 * source-warehouse tables for their code and symbol. The constructor declares the key, the plain
 * columns and two computed operator-name columns. The overrides supply the source, filter, summary
 * filter and default sort, and UpdateRequiredFields adds the columns that must always be fetched.
 */
using System.Collections.Generic;
using System.Collections;

using Optima.Common.DataAccess.Handel;
using Optima.Common.Helpers;
using System.Resources;
using System.Linq.Expressions;

namespace Optima.Common.DataAccess.Handel
{
    public class BOListaDataProvider : HaMagListaDataProvider
    {
        public BOListaDataProvider(IDataContext dataContext) : base(dataContext)
        {

            KeyField = "TRN_Trnid";
            AddFields("TRN_Numerpelny",
                    "TRN_Datadok",
                    "TRN_Opis",
                    "TRN_Vanid",
                    "TRN_Bufor",
                    "TRN_Zwrid",
                    "TRN_Rodzaj",
                    "TRN_Dekid",
                    "TRN_Razemnetto",
                    "TRN_Typdokumentu",
                    "TRN_Numerstring",
                    "TRN_Numernr",
                    "TRN_Anulowany",
                    "TRN_Katid",
                    "TRN_Magzrdid",
                    "KAT_Kodszczegol",
                    "TrN_Korekta",
                    "MAG_Symbol", 
                    "TrN_TS_Wydr", 
                    "TrN_TS_Zatw"
                    );
            // Falls back to the operator code when the stored surname is an empty string: surname
            // '' with code 'ABC' yields 'ABC', while a non-empty surname is returned as it is; the
            // result keeps the surname column's name.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            // Same empty-string fallback, applied to the TrN_OpeZatw columns.
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
        }

        /// <summary>
        /// The left outer joins keep documents that have no category or source warehouse, and for
        /// those rows KAT_Kodszczegol and MAG_Symbol come back null.
        /// </summary>
        protected override string From =>
            @"CDN.TraNag A 
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid";

        protected override string MandatoryFilter =>
            "TrN_TypDokumentu = 310";

        #region summaryFilter
        /// <summary>
        /// Built once per instance from the condition "Trn_Anulowany = 0" and the column
        /// Trn_Anulowany, and returned unchanged by the property below.
        /// </summary>
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");
        protected override SummaryFilter SummaryFilter => summaryFilter;
        #endregion

        private readonly string[] defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        protected override string[] DefaultSorting =>
            defaultSorting;

        /// <summary>
        /// The base fields are added first. Each name below is then added only if the list does not
        /// already hold it, so these columns stay in the query whatever the caller selected.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_NumerPelny");
            fields.AddIfNotContains("TrN_Korekta");
            fields.AddIfNotContains("TrN_MagZrdId");
        }
    }
}
