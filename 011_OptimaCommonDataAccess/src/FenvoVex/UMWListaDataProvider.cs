/*
 * Feeds a list view of CDN.Umowy rows limited to one UMW_PraId, left-joined to CDN.TypWyplata and
 * CDN.DokDefinicje for TWP_Nazwa and DDF_Symbol. The caller sets PracownikId, which
 * MandatoryFilter turns into the row condition. UpdateRequiredFields brings in the raw columns
 * that ProcessRow reads, AddCustomColumns creates the derived columns, and ProcessRow fills
 * sOddelegowany and sOddelegowanyKraj per row from those raw values.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

// ReSharper disable once CheckNamespace
namespace Optima.Common.DataAccess.FenvoVex
{
    public class UMWListaDataProvider : ListDataProviderBase
    {
        private const string KeyFieldDatabase = "UMW_UmwId";
        private int _pracownikId;

        public UMWListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = KeyFieldDatabase;
            AddFields(new[]
                {
                    "UMW_NumerPelny",
                    "UMW_DataOd",
                    "UMW_Brutto",
                    "UMW_Splacono",
                    "UMW_DataDo",
                    "UMW_PraId",
                    "UMW_DataDok",
                    "UMW_NumerNr",
                    "UMW_NumerString",
                    "UMW_ListaPlacSymbol",
                    "UMW_Splacona",
                    "UMW_TwpId",
                    "TWP_Nazwa",
                    "TWP_TwpId",
                    "DDF_Symbol",
                    "UMW_StawkaGodz",
                    "UMW_DataZawarcia",
                    "UMW_Oddelegowany",
                    "UMW_OddelegowanyWaluta",
                    "UMW_OddelegowanyKraj"
                });
            AddExpression("case when UMW_OddelegowanyWaluta <> '' then UMW_OddelegowanyWaluta else " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " end","sWaluta");
            EnableRowProcessing = true;
            // kolumny własne nie będące bezpośrednio w połączonych tabelach
            DeclareCustomFields(new[] { "sOddelegowany", "sOddelegowanyKraj"});
        }

        /// <summary>
        /// Write-only and needed before loading: if it is never set, the field stays 0 and the
        /// filter becomes UMW_PraId = 0.
        /// </summary>
        public int PracownikId
        {
            set { _pracownikId = value; }
        }

        protected override string From
        {
            get
            {
                // Left joins keep rows whose UMW_TwpId or UMW_ListaPlacSymbol has no match, with
                // NULL TWP_ and DDF_ columns.
                return "CDN.Umowy A " +
                       " left outer join cdn.TypWyplata B on B.TWP_TwpId = A.UMW_TwpId" +
					   " left outer join cdn.DokDefinicje C on C.DDF_DdfId = A.UMW_ListaPlacSymbol"
                    ;
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            fields.AddIfNotContains( "UMW_PraId" );
            fields.AddIfNotContains( "UMW_Splacona" );
            fields.AddIfNotContains( "UMW_Splacono" );
            fields.AddIfNotContains( "UMW_Brutto" );
            fields.AddIfNotContains( "UMW_StawkaGodz" );
            fields.AddIfNotContains( "UMW_Oddelegowany" );
            fields.AddIfNotContains( "UMW_OddelegowanyKraj" );
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            // dodanie kolumn własnych
            table.Columns.AddIfNotContains("sOddelegowany");
            // sWaluta is also defined as an SQL expression; AddIfNotContains skips it when that
            // column already exists.
            table.Columns.AddIfNotContains("sWaluta");
            table.Columns.AddIfNotContains("sOddelegowanyKraj");
        }

        /// <summary>
        /// Built by plain concatenation of the int: PracownikId 42 gives the filter UMW_PraId = 42.
        /// </summary>
        protected override string MandatoryFilter
        {
            get { return "UMW_PraId = " + _pracownikId; }
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            if (args.RequiredFields.Contains("sOddelegowany"))
            {
                // Yes only when UMW_Oddelegowany is non-null and above zero; NULL or 0 gives No.
                if ((args.Row["UMW_Oddelegowany"] != System.DBNull.Value) && (System.Convert.ToInt16(args.Row["UMW_Oddelegowany"]) > 0))
                    args.Row["sOddelegowany"] = Resources.YesNoString_Yes;
                else
                    args.Row["sOddelegowany"] = Resources.YesNoString_No;
            }

            if (args.RequiredFields.Contains("sOddelegowanyKraj"))
            {
                // Same per-row country lookup as for ListyPlac rows: one query per non-empty code,
                // an empty string otherwise.
                if (args.Row["UMW_OddelegowanyKraj"] != System.DBNull.Value && System.Convert.ToString(args.Row["UMW_OddelegowanyKraj"]).Length > 0)
                    args.Row["sOddelegowanyKraj"] = dataContext.SqlUtils.GetSqlString("select NazwaKraju from cdn.CfgDietyRyczalty(GetDate()) where KodKraju = " + System.Convert.ToString(args.Row["UMW_OddelegowanyKraj"]).ToSql(), false);
                else
                    args.Row["sOddelegowanyKraj"] = "";
            }
        }
    }
}
