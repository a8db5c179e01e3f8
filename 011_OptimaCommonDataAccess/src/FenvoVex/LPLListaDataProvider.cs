/*
 * Feeds a list view of CDN.ListyPlac rows, left-joined to CDN.Dzialy and CDN.Zaklady, with stored
 * fields, SQL expressions and three values computed per row. UpdateRequiredFields forces in the
 * raw columns that ProcessRow reads, AddCustomColumns creates the columns it writes, and
 * ProcessRow fills sE, sOddelegowani and sOddelegowaniKraj. The overrides are tied together by
 * column names: a field read in ProcessRow but never required would make the DataRow indexer throw
 * for an unknown column.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

// ReSharper disable once CheckNamespace
namespace Optima.Common.DataAccess.FenvoVex
{
    public class LPLListaDataProvider : ListDataProviderBase
    {
        private const string KeyFieldDatabase = "LPL_LplId";

        public LPLListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = KeyFieldDatabase;
            AddFields(new[]
                {
                    "LPL_NumerPelny",
                    "LPL_Zamknieta",
                    "LPL_DataDok",
                    "LPL_Rok",
                    "LPL_DekId",
                    "LPL_PreDekId",
                    "LPL_KprId",
                    "LPL_Tryb",
                    "LPL_ParentId",
                    "LPL_TS_Export",
                    "LPL_Miesiac",
                    "LPL_Kategoria",
                    "LPL_Nazwa",
                    "LPL_Waluta",
                    "LPL_Zaksiegowana",
                    "LPL_Oddelegowani",
                    "LPL_OddelegowaniKraj",
                    "LPL_DzlId",
                    "LPL_ZakId",
                    "Zak_Symbol",
					"LPL_Tymczasowi",
					"LPL_OddelegowaniUmowa"
                });
            // NULL and empty LPL_Waluta both reach the else branch, since NULL <> '' is not true
            // in SQL, so such lists show the system currency symbol.
            AddExpression("case when LPL_Waluta <> '' then LPL_Waluta else " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " end", "sWaluta");
            AddExpression("CDN.MonthName(LPL_Miesiac)", "Miesiac");
            // B is the CDN.Dzialy alias set in From; renaming that alias there breaks this
            // expression.
            AddExpression("B.DZL_Kod", "DZL_Kod");
            EnableRowProcessing = true;
            // kolumny własne nie będące bezpośrednio w połączonych tabelach
            DeclareCustomFields(new[] { "sTryb", "sE", "sOddelegowani", "sOddelegowaniKraj" });
            Localizable = true;
        }

        /// <summary>
        /// sTryb and sE get a column only when requested, while both sOddelegowani columns are
        /// added on every call; AddIfNotContains leaves an already existing column untouched.
        /// </summary>
        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            var enumerable = requiredFields as IList<string> ?? requiredFields.ToList();
            if (enumerable.Contains("sTryb"))
            {
                table.Columns.AddIfNotContains("sTryb");
            }
            if (enumerable.Contains("sE"))
            {
                table.Columns.AddIfNotContains("sE");
            }
            table.Columns.AddIfNotContains("sOddelegowani");
            // dodanie kolumn własnych
            table.Columns.AddIfNotContains("sOddelegowaniKraj");
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("LPL_Tryb");
            fields.AddIfNotContains("LPL_Zamknieta");
            fields.AddIfNotContains("LPL_DekId");
            fields.AddIfNotContains("LPL_PreDekId");
            fields.AddIfNotContains("LPL_KprId");
            fields.AddIfNotContains("LPL_ParentId");
            fields.AddIfNotContains("LPL_TS_Export");
            fields.AddIfNotContains("sE");
            fields.AddIfNotContains("LPL_Waluta");
            fields.AddIfNotContains("LPL_Zaksiegowana");
            fields.AddIfNotContains("LPL_Oddelegowani");
            fields.AddIfNotContains("LPL_OddelegowaniKraj");
            fields.AddIfNotContains("LPL_DzlId");
            fields.AddIfNotContains("LPL_Kategoria");
            fields.AddIfNotContains("LPL_Tymczasowi");
            fields.AddIfNotContains("LPL_ZakId");
            fields.AddIfNotContains("LPL_OddelegowaniUmowa");
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            if (args.RequiredFields.Contains("sE"))
            {
                // A NULL timestamp clears sE; a non-null one sets E only when it is later than 1
                // Jan 1900, so a value equal to that date leaves sE as it was.
                if ((args.Row["LPL_TS_Export"] != System.DBNull.Value) && (args.Row["LPL_TS_Export"] != null))
                {
                    if (System.Convert.ToDateTime(args.Row["LPL_TS_Export"]) > new System.DateTime(1900, 1, 1))
                        args.Row["sE"] = "E";
                }
                else
                {
                    args.Row["sE"] = string.Empty;
                }
            }

            if (args.RequiredFields.Contains("sOddelegowani"))
            {
                // && binds tighter than ||, so the row is Yes when either LPL_Oddelegowani or
                // LPL_OddelegowaniUmowa is non-null and above zero: 0 and 2 gives Yes, NULL and 0
                // gives No.
                if ((args.Row["LPL_Oddelegowani"] != System.DBNull.Value) && (System.Convert.ToInt16(args.Row["LPL_Oddelegowani"]) > 0) ||
                    (args.Row["LPL_OddelegowaniUmowa"] != System.DBNull.Value) && (System.Convert.ToInt16(args.Row["LPL_OddelegowaniUmowa"]) > 0))
                    args.Row["sOddelegowani"] = Resources.YesNoString_Yes;
                else
                    args.Row["sOddelegowani"] = Resources.YesNoString_No;
            }

            if (args.RequiredFields.Contains("sOddelegowaniKraj"))
            {
                // Runs one extra SQL query per row with a non-empty code, reading NazwaKraju from
                // cdn.CfgDietyRyczalty at the server's current date, with the code quoted through
                // ToSql; a NULL or empty code gives an empty string and no query.
                if (args.Row["LPL_OddelegowaniKraj"] != System.DBNull.Value && System.Convert.ToString(args.Row["LPL_OddelegowaniKraj"]).Length > 0)
                    args.Row["sOddelegowaniKraj"] = dataContext.SqlUtils.GetSqlString("select NazwaKraju from cdn.CfgDietyRyczalty(GetDate()) where KodKraju = " + System.Convert.ToString(args.Row["LPL_OddelegowaniKraj"]).ToSql(), false);
                else
                    args.Row["sOddelegowaniKraj"] = "";
            }
        }

        protected override string From
        {
            get
            {
                return "CDN.ListyPlac A" +
                       " LEFT OUTER JOIN CDN.Dzialy B" +
                       " ON A.LPL_DzlId = B.DZL_DzlId" +
                       " LEFT OUTER JOIN CDN.Zaklady Z" +
                       " ON Z.Zak_ZakID = A.LPL_ZakID";
            }
        }
    }
}
