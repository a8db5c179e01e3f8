/*
 * Builds a list query over CDN.TraNag rows joined to categories, warehouses and two PodmiotyView
 * aliases, limited to one document type. The constructor registers the key column, the plain
 * columns and the computed SQL expressions. The overrides hand the base class the join text, the
 * mandatory filter, the summary filter and the default sort. The currency expression reads
 * SystemCurrencySymbol, so callers set that field and then call UpdateExpression.
 */
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Handel
{
    public class PZListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// Shown in place of a null or empty TrN_Waluta. It starts empty and takes effect only when
        /// UpdateExpression runs after it is set.
        /// </summary>
        public string SystemCurrencySymbol;

        private readonly SummaryFilter summaryFilter;

        private readonly string[] defaultSorting;

        protected override string From
        {
            get
            {
                // Both PodmiotyView joins match on the id and the type column together, so a
                // matching id with a different type yields nulls. The Pod and Odb aliases feed the
                // Knt_PodKod and Knt_OdbKod expressions.
                return "CDN.TraNag A\r\n                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid \r\n                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid\r\n                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp\r\n                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
            }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return summaryFilter;
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // A literal condition: only rows whose TrN_TypDokumentu equals 307 are listed.
                return "TrN_TypDokumentu = 307";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return defaultSorting;
            }
        }

        public PZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            SystemCurrencySymbol = string.Empty;
            // The summary condition Trn_Anulowany = 0 is paired with the one column it reads.
            summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new string[1] { "Trn_Anulowany" });
            // Rows are sorted by TrN_NumerString, with ties broken by TrN_NumerNr and then by
            // TrN_Anulowany.
            defaultSorting = new string[3] { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
            KeyField = "TrN_TrNId";
            // The array size must match the initializer. It holds 52 names (five rows of ten plus
            // two), and any other count fails to compile.
            AddFields(new string[52]
            {
                "TRN_Numerpelny", "TRN_Dataope", "TRN_DataWys", "TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3", "TRN_Numerobcy",
                "TrN_Korekta", "TRN_Podmiasto", "TRN_Opis", "TRN_Bufor", "TRN_Vanid", "TRN_Fiskalna", "TrN_ZwrID", "TrN_ZwroconoCalaIlosc", "TRN_Offprawodoanulowania", "TRN_Rodzaj",
                "TRN_Dekid", "TRN_TS_Export", "TRN_Razemnetto", "TRN_Razembrutto", "TrN_PodUlica", "TrN_PodAdres2", "TRN_Waluta", "TRN_Razemvat", "TRN_Razemnettowal", "TRN_Razemvatwal",
                "TRN_Razembruttowal", "TrN_OFFExportMag", "TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", "TRN_Numernr", "TRN_Anulowany", "TrN_StatusInt", "TrN_ISNID", "TRN_Podid",
                "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "KAT_Kodszczegol", "MAG_Symbol", "TrN_PreDekId", "TrN_Sent", "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw",
                "TrN_PodNipE", "TrN_PodNipKraj"
            });
            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
            // SPACE(SIGN(LEN(x))) adds one space only when x is non-empty. For example, 'ABC', '',
            // 'X' gives 'ABC' + '' + '' + ' ' + 'X' = 'ABC X'.
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
            // An empty-string name falls back to the code. A NULL name fails the = '' test and
            // stays NULL. The same rule applies to the next two operator columns.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
            // Removes every hyphen, so '123-456-78' becomes '12345678'.
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The base set is added first, then these columns. AddIfNotContains skips a name
            // already in the list, so these additions add no duplicates.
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
            fields.AddIfNotContains("TrN_OFFExportMag");
            fields.AddIfNotContains("TrN_ISNID");
            fields.AddIfNotContains("TrN_Korekta");
            fields.AddIfNotContains("TRN_Offprawodoanulowania");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_Sent");
        }

        private void AddCurrencyExpression()
        {
            // The FieldValueConverter turns SystemCurrencySymbol into SQL text. A null or empty
            // TrN_Waluta shows that symbol, and a stored value is kept.
            AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TrN_Waluta");
        }

        public void UpdateExpression()
        {
            // The expression change sits between BeginSchemaUpdate and EndSchemaUpdate. Set
            // SystemCurrencySymbol before calling.
            BeginSchemaUpdate();
            AddCurrencyExpression();
            EndSchemaUpdate(false);
        }
    }
}
