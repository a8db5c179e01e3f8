/*
 * Lists rows of CDN.PracEtaty, left-joined to departments, centres, danekadmod and Zaklady, and
 * adds display columns computed for each row. The constructor registers the selected fields, two
 * SQL expressions (sPracodawca, sWaluta) and the custom field names, and From supplies the join.
 * UpdateRequiredFields forces in the raw columns that ProcessRow reads, AddCustomColumns creates
 * the columns it writes, and ProcessRow fills them. ProcessRow also depends on the operator
 * parameters in Context and on dataContext for per-row SQL lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CDNBase;
using Optima.Common.Helpers;
using Optima.Common.ViewResources;
using Optima.Common.DataAccess.Properties;


namespace Optima.Common.DataAccess.FenvoVex
{
    /// <summary>
    /// Provides data access to employee historical records.
    /// </summary>
    public class PREHistoriaListaDataProvider : ListDataProviderBase
    {
        public PREHistoriaListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Assigned once here and returned unchanged by DefaultSorting, so rows come back
            // ordered by PRE_DataOd unless the caller sorts otherwise.
            m_DefaultSorting = new[] { "PRE_DataOd" };
            base.KeyField = "PRE_PreId";
            base.AddFields("PRE_Kod", "DKM_Nazwa", "PRE_DataOd", "PRE_DataDo", "PRE_ETAStawka", "PRE_Nazwisko", "PRE_Imie1", "PRE_ETAEtatL", "PRE_ETAEtatM", "PRE_ETAWymiar", "PRE_ZatrudnionyOd", "PRE_ZatrudnionyDo",
                "PRE_PraId", "DZL_DzlId", "DZL_Kod", "CNT_CntId", "CNT_Kod", "PRE_TypPracownika", "PRE_Tymczasowy", "PRE_DkmIdPracodawca", "PRE_PRMPracaRodzic", "PRE_Oddelegowany", "PRE_OddelegowanyWaluta", "PRE_OddelegowanyKraj",
                "PRE_ZakId", "Zak_Symbol");
            base.AddFields("PRE_DzlId", "PRE_ETAMinimalna", "PRE_ETARodzajZatrudnienia", "PRE_WlascPodstSklSpol");
            // Names columns that are filled in by ProcessRow rather than selected from the joined
            // tables.
            base.DeclareCustomFields("sRodzaj", "sWymiar");
            // Correlated subquery that reads the danekadmod name matching pre_dkmidpracodawca from
            // the company database. It prefixes the database with [ServerName]. only when the
            // session is remote, so the same expression also works when the database is local.
            base.AddExpression("(select dkm_nazwa from " + (this.m_Access.SessionParameters.IsRemote ? "[" + this.m_Access.CompanyDatabase.ServerName + "]." : "") + "[" + m_Access.CompanyDatabase.DatabaseName + "].cdn.danekadmod where dkm_dkmid = A.pre_dkmidpracodawca)", "sPracodawca");
            // An empty PRE_OddelegowanyWaluta falls back to the system currency symbol. A NULL
            // also falls back, because NULL <> '' is not true in SQL.
            base.AddExpression("case when PRE_OddelegowanyWaluta <> '' then PRE_OddelegowanyWaluta else " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " end", "sWaluta");
            base.EnableRowProcessing = true;
            DeclareCustomFields(new string[] { "sTymczasowy", "sPracaRodzic", "sOddelegowany", "sOddelegowanyKraj" });
        }

        protected override string From
        {
            get
            {
                // All joins are outer, so a row of A with no matching department, centre,
                // danekadmod entry or Zaklady entry is still listed, with NULLs in the joined
                // columns.
                return "CDN.PracEtaty A LEFT OUTER JOIN CDN.Dzialy ON A.PRE_DzlId = DZL_DzlId" +
                       " LEFT OUTER JOIN CDN.Centra ON A.PRE_CntId = CNT_CntId" +
					   " left outer join cdn.danekadmod on A.PRE_ETADkmIdStanowisko = DKM_DkmId" +
                       " LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.PRE_ZakID";
            }
        }

        private readonly string[] m_DefaultSorting;
        protected override string[] DefaultSorting
        {
            get { return m_DefaultSorting; }
        }

        /// <summary>
        /// ProcessRow reads these raw columns even when the caller asked only for the computed
        /// s-columns, so they are added to the field list unless already present.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("PRE_DataOd");
            fields.AddIfNotContains("PRE_DataDo");
            fields.AddIfNotContains("PRE_ETAWymiar");
            fields.AddIfNotContains("PRE_ZatrudnionyOd");
            fields.AddIfNotContains("PRE_ZatrudnionyDo");
            fields.AddIfNotContains("PRE_ETAStawka");
            fields.AddIfNotContains("PRE_PraId");
            fields.AddIfNotContains("PRE_ETAEtatL");
            fields.AddIfNotContains("PRE_ETAEtatM");
            fields.AddIfNotContains("PRE_TypPracownika");
            fields.AddIfNotContains("DKM_Nazwa");
            fields.AddIfNotContains("PRE_Tymczasowy");
            fields.AddIfNotContains("PRE_DkmIdPracodawca");
            fields.AddIfNotContains("PRE_PRMPracaRodzic");
            fields.AddIfNotContains("PRE_Oddelegowany");
            fields.AddIfNotContains("PRE_OddelegowanyKraj");
            fields.AddIfNotContains("PRE_ETAMinimalna");
            fields.AddIfNotContains("PRE_ETARodzajZatrudnienia");
            fields.AddIfNotContains("PRE_WlascPodstSklSpol");
            fields.AddIfNotContains("PRE_ZakId");
            fields.AddIfNotContains("PRE_DzlId");
        }

        /// <summary>
        /// Adds the required custom columns to a data table.
        /// </summary>
        /// <param name="table">The data table to add the custom columns to.</param>
        /// <param name="requiredFields">The collection of fields that will be used by the caller.</param>
        /// <param name="context">The data loading context.</param>
        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            // Creates every column that ProcessRow writes, including sZaklad. AddIfNotContains
            // skips names that already exist, such as PRE_ZatrudnionyOd when it is also selected.
            base.AddCustomColumns(table, requiredFields, context);
            table.Columns.AddIfNotContains("sRodzaj");
            table.Columns.AddIfNotContains("sWymiar");
            table.Columns.AddIfNotContains("sTymczasowy");
            table.Columns.AddIfNotContains("sPracodawca");
            table.Columns.AddIfNotContains("sPracaRodzic");
            table.Columns.AddIfNotContains("PRE_ZatrudnionyOd");
            table.Columns.AddIfNotContains("DKM_Nazwa");
            table.Columns.AddIfNotContains("PRE_Tymczasowy");
            table.Columns.AddIfNotContains("PRE_ETAStawka");
            table.Columns.AddIfNotContains("PRE_ETAWymiar");
            table.Columns.AddIfNotContains("PRE_ETAStawkaL");
            table.Columns.AddIfNotContains("PRE_ETAStawkaM");
            table.Columns.AddIfNotContains("sOddelegowany");
            table.Columns.AddIfNotContains("sOddelegowanyKraj");
            table.Columns.AddIfNotContains("sWaluta");
            table.Columns.AddIfNotContains("sZaklad");
        }

        /// <summary>
        /// Processes a single row of the input data table.
        /// </summary>
        /// <param name="args">The row processing event argument.</param>
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
            // Only rows whose PRE_ZatrudnionyOd is set and later than 1900-01-01 get sRodzaj and
            // sWymiar. Any other row has both of them, and DKM_Nazwa, blanked.
            if ((args.Row["PRE_ZatrudnionyOd"] != DBNull.Value) && ((DateTime)args.Row["PRE_ZatrudnionyOd"] > new DateTime(1900, 1, 1)))
            {
                // When both operator restriction parameters are positive, the amount is left out
                // and only the unit is shown. A PRE_ETAWymiar of exactly 1 gives "/" plus
                // MonthShortcut, and any other value gives "/" plus HourShortcut.
                if (Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych > 0
                    && Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowychStawka > 0)
                {
                    args.Row["sRodzaj"] = "/" + (Convert.ToInt32(args.Row["PRE_ETAWymiar"]) == 1 ? CommonResources.MonthShortcut : CommonResources.HourShortcut);
                }
                else if ((args.RequiredFields.Contains("PRE_TypPracownika")
                          && int.Parse(args.Row["PRE_TypPracownika"].ToString()) == 0
                          && args.RequiredFields.Contains("PRE_ETAMinimalna")
                          && int.Parse(args.Row["PRE_ETAMinimalna"].ToString()) == 1)
                         || (args.RequiredFields.Contains("PRE_TypPracownika")
                          && int.Parse(args.Row["PRE_TypPracownika"].ToString()) == 1
                          && args.RequiredFields.Contains("PRE_WlascPodstSklSpol")
		                  && int.Parse(args.Row["PRE_WlascPodstSklSpol"].ToString()) != 0))
                {
                    args.Row["sRodzaj"] = PREListaDataProvider.GetMinSalary(args.Row, DateTime.Now, true);
                }
                else
                {
                    // Shows the amount followed by its unit, and here any PRE_ETAWymiar below 2
                    // counts as monthly. Example: a stawka of 3500 with wymiar 1 gives "3500/"
                    // plus MonthShortcut, and wymiar 2 gives "3500/" plus HourShortcut.
                    args.Row["sRodzaj"] = args.Row["PRE_ETAStawka"].ToString() + "/" + (Convert.ToInt32(args.Row["PRE_ETAWymiar"]) < 2 ? CommonResources.MonthShortcut : CommonResources.HourShortcut);
                }
                // Joins the two parts with a slash, e.g. PRE_ETAEtatL 1 and PRE_ETAEtatM 2 give
                // "1/2".
                args.Row["sWymiar"] = args.Row["PRE_ETAEtatL"].ToString() + "/" + args.Row["PRE_ETAEtatM"].ToString();
            }
            else
            {
                args.Row["sRodzaj"] = string.Empty;
                args.Row["sWymiar"] = string.Empty;
                args.Row["DKM_Nazwa"] = string.Empty;
            }

            // Each flag column below is computed only when requested. A positive source value
            // gives Yes, while zero, a negative value or DBNull gives No.
            if (args.RequiredFields.Contains("sTymczasowy"))
            {
                if (args.Row["PRE_Tymczasowy"] != DBNull.Value && Convert.ToInt16(args.Row["PRE_Tymczasowy"]) > 0)
                {
                    args.Row["sTymczasowy"] = Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sTymczasowy"] = Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sPracaRodzic"))
            {
                if (args.Row["PRE_PRMPracaRodzic"] != DBNull.Value && Convert.ToInt16(args.Row["PRE_PRMPracaRodzic"]) > 0)
                {
                    args.Row["sPracaRodzic"] = Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sPracaRodzic"] = Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sOddelegowany"))
            {
                if (args.Row["PRE_Oddelegowany"] != DBNull.Value && Convert.ToInt16(args.Row["PRE_Oddelegowany"]) > 0)
                {
                    args.Row["sOddelegowany"] = Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sOddelegowany"] = Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sOddelegowanyKraj"))
            {
                // A non-empty country code is resolved to NazwaKraju through cdn.CfgDietyRyczalty
                // evaluated at the server's current date. Single quotes in the code are doubled so
                // that it stays inside the SQL string literal. An empty or missing code gives an
                // empty string.
                if (args.Row["PRE_OddelegowanyKraj"] != DBNull.Value && Convert.ToString(args.Row["PRE_OddelegowanyKraj"]).Length > 0)
                {
                    args.Row["sOddelegowanyKraj"] = dataContext.SqlUtils.GetSqlString("select NazwaKraju from cdn.CfgDietyRyczalty(GetDate()) where KodKraju = '"
                                                                                      + args.Row["PRE_OddelegowanyKraj"].ToString().Replace("'", "''") + "'", false);
                }
                else
                {
                    args.Row["sOddelegowanyKraj"] = "";
                }
            }

            if (args.RequiredFields.Contains("sZaklad"))
            {
                // A positive PRE_ZakId is looked up with a separate query for ZAK_Symbol. A null
                // or non-positive id leaves sZaklad empty.
                if (args.Row["PRE_ZakId"] != DBNull.Value && Convert.ToInt32(args.Row["PRE_ZakId"]) > 0)
                {
                    args.Row["sZaklad"] = dataContext.SqlUtils.GetSqlString("select ZAK_Symbol from cdn.Zaklady where ZAK_ZakId = '" + args.Row["PRE_ZakId"].ToString() + "'", false);
                }
                else
                {
                    args.Row["sZaklad"] = "";
                }
            }
        }
    }
}
