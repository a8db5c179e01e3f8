/*
 * Lists CDN.DokumentyDostawyNag headers keyed by DDN_DDNID. The constructor adds the plain columns
 * and a computed status-name column, and declares the default sort columns as custom fields.
 * UpdateRequiredFields keeps the numbering, subject and status columns in every query, whatever
 * the caller selects.
 */
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Properties;

using System.Collections.Generic;


namespace Optima.Common.DataAccess.Handel
{
    public class DDListaDataProvider : ListDataProviderBaseWithSubqueryExpressions
    {
        public string SystemCurrencySymbol = string.Empty;

        public DDListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "DDN_DDNID";

            AddFields("DDN_NumerPelny", "DDN_NumerString", "DDN_NumerNr", "DDN_NumerPuesc", "DDN_Status", "DDN_DataWywozu", "DDN_DataDok", "DDN_PodId", "DDN_PodmiotTyp",
            "DDN_PodNazwa", "DDN_DataWyslaniaPuesc", "DDN_NrFaktury");

            AddStatusNazwaExpression(true);

            // defaultSorting is set by a field initializer, so it already holds its two names when
            // the constructor body runs and passes it here.
            DeclareCustomFields(defaultSorting);
        }



        protected override string From =>
            $@"CDN.DokumentyDostawyNag A 
                    ";

        private readonly string[] defaultSorting = { "DDN_NumerString", "DDN_NumerNr" };
        protected override string[] DefaultSorting => defaultSorting;

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("DDN_NumerString");
            fields.AddIfNotContains("DDN_NumerNr");
            fields.AddIfNotContains("DDN_PodmiotTyp");
            fields.AddIfNotContains("DDN_PodId");
            fields.AddIfNotContains("DDN_Status");
        }

        /// <summary>
        /// Maps DDN_Status to a resource text through a SQL CASE, with each text passed through
        /// ToSql. For example, 0 gives niewysłane, 3 gives zamknięte and 8 gives
        /// błąd_przetwarzania. Any other value, such as 9 or NULL, matches no branch and falls to
        /// zgłoszone_ręcznie. The result is exposed as DDN_StatusName.
        /// </summary>
        private void AddStatusNazwaExpression(bool c)
        {
            AddExpression($"case DDN_Status when 0 then {Resources.niewysłane.ToSql()} when 1 then {Resources.zarejestrowane.ToSql()} when 2 then {Resources.kompletne.ToSql()} when 3 then {Resources.zamknięte.ToSql()} when 4 then {Resources.anulowane.ToSql()} when 5 then {Resources.przeterminowane.ToSql()} when 6 then {Resources.pobierz_potwierdzenie_z_PUESC.ToSql()} when 7 then {Resources.wyślij_aktualizację_do_PUESC.ToSql()} when 8 then {Resources.błąd_przetwarzania.ToSql()} else {Resources.zgłoszone_ręcznie.ToSql()} end", "DDN_StatusName");
        }
    }
}
