/*
 * Builds an employee list by joining each CDN.Pracidx entry to CDN.PracKod, CDN.PracEtaty,
 * CDN.Dzialy, CDN.Centra, cdn.danekadmod and CDN.Zaklady, then fills display-only columns row by
 * row. The constructor registers the selected columns and SQL expressions. UpdateRequiredFields
 * forces in the columns that ProcessRow reads, and AddCustomColumns creates the computed columns
 * before ProcessRow fills them for each loaded row. For qualifying rows the pay column comes from
 * the static GetMinSalary, which reads config values as of ActualDate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.ProviderResources;
using CDNBase;
using CDNPrac;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class PREListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Date at which GetMinSalary looks up config values. It is set to DateTime.Now when the
        /// provider is built, so a long-lived provider keeps that moment unless ActualDate is
        /// reassigned.
        /// </summary>
        private DateTime actualDate;
        private readonly string[] PRE_DefaultSorting = new string[] { "PRI_Kod" };

        /// <summary>
        /// The constructor expressions use the join aliases C, D, E and F from From directly, so
        /// renaming an alias there breaks these expressions.
        /// </summary>
        public PREListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            using (Tracer tracer = new Tracer())
            {
                actualDate = DateTime.Now;

                KeyField = "PRI_PraId";
                // Mixes PRI_, PRA_ and PRE_ columns from tables A, B and C of From; ZAK_Symbol
                // comes from the Z join.
                AddFields(new string[]{ "PRI_Kod", "PRA_Kod", "PRI_Typ", "PRI_Nazwisko", "PRI_Imie1", "PRI_PriId", "PRI_DzlId", "PRI_CntId", "PRI_Archiwalny",
                                        "PRI_ParentId", "PRI_Nadrzedny", "PRA_PraId", "PRE_ETAStawka", "PRE_ETAWymiar", "PRE_ZatrudnionyOd", "PRE_ZatrudnionyDo",
                                        "PRE_ETAEtatL", "PRE_ETAEtatM", "PRE_PreId", "PRE_DzlId", "PRE_Oddelegowany", "PRE_CntId", "PRE_OddelegowanyWaluta", "PRE_Pesel", 
                                        "PRE_HDKEmail", "PRE_Tymczasowy", "PRE_DkmIdPracodawca", "PRE_PRMPracaRodzic", "PRE_OddelegowanyKraj", "PRE_ZakId", "ZAK_Symbol",
                                        "PRE_ETAMinimalna", "PRE_ETARodzajZatrudnienia", "PRE_WlascPodstSklSpol", "PRE_TypPracownika"});

                // A correlated subquery on the row's PRE_DkmIdPracodawca. It yields NULL when that
                // id is empty or has no match. It is also declared as a custom field below, and
                // AddCustomColumns adds its column.
                AddExpression("(select dkm_nazwa from cdn.danekadmod where dkm_dkmid = C.pre_dkmidpracodawca)", "sPracodawca");

                // These read from left-joined tables, so they are NULL when the row has no
                // PracEtaty record or the referenced id has no match.
                AddExpression("D.DZL_Kod", "DZL_Kod");
                AddExpression("E.CNT_Kod", "CNT_Kod");
                AddExpression("F.DKM_Nazwa", "DkmNazwaStanowiska");

                this.EnableRowProcessing = true;
                this.DeclareCustomFields(new string[] { "sZatrudniony", "sRodzaj", "sWymiar", "sOddelegowany", "sTymczasowy", "sPracodawca", "sPracaRodzic", "sOddelegowanyKraj", "NazwaStanowiska", "sWaluta" });

            }
        }

        /// <summary>
        /// Assign this before loading to compute minimum-based amounts as of another date; in this
        /// class only the sRodzaj branch of ProcessRow passes it on.
        /// </summary>
        public DateTime ActualDate
        {
            get
            {
                return actualDate;
            }
            set
            {
                actualDate = value;
            }
        }

         /// <summary>
         /// Returns an amount text ending in "/" plus the month shortcut. The amount is the config
         /// value chosen by the row's employment kind, read at a computed date and scaled by
         /// PRE_ETAEtatL/PRE_ETAEtatM. Any exception inside the try falls back to the raw
         /// PRE_ETAStawka: an unparsable field, a DBNull cast, a missing config value or an EtatM
         /// of 0. The method is static and reads the shared ListDataProviderBase.Context.
         /// </summary>
         public static string GetMinSalary(DataRow row, DateTime actualDate, bool checkRowPeriods)
        {
            string result = row["PRE_ETAStawka"].ToString();
            try
            {
                // DBNull.ToString() is empty, so int.Parse throws here for a NULL kind and the row
                // goes to the fallback.
                int rodzajZatrudnienia = int.Parse(row["PRE_ETARodzajZatrudnienia"].ToString());

                // Only kinds 1 and 2 read PRE_WlascPodstSklSpol; for every other kind the enum
                // default is what the checks below compare.
                PodstSklSpolEnum wlascPodstSklSpol = default(PodstSklSpolEnum);
                if (rodzajZatrudnienia == 1 || rodzajZatrudnienia == 2)
                {
                    wlascPodstSklSpol = (PodstSklSpolEnum)int.Parse(row["PRE_WlascPodstSklSpol"].ToString());
                }
                string param = String.Empty;
                DateTime dataZatrudnienia = actualDate;
                // With checkRowPeriods the date is pulled into the row's PRE_DataOd..PRE_DataDo
                // period. A set end date on or before the date replaces it; otherwise a start date
                // later than the date replaces it. ProcessRow passes false, since this provider
                // does not register those two columns.
                if (checkRowPeriods)
                {
                    DateTime dataOd = (DateTime)row["PRE_DataOd"];
                    DateTime dataDo = (DateTime)row["PRE_DataDo"];

                    if (dataDo > new DateTime(1900, 1, 1) && dataDo <= dataZatrudnienia)
                        dataZatrudnienia = dataDo;
                    else
                    {
                        if (dataOd > dataZatrudnienia)
                            dataZatrudnienia = dataOd;
                    }
                }
                // An employment end date earlier than the chosen date wins, so a former employee
                // is valued with the config entry in force on PRE_ZatrudnionyDo.
                if (row["PRE_ZatrudnionyDo"] != DBNull.Value && (DateTime)row["PRE_ZatrudnionyDo"] > new DateTime(1900, 1, 1) && (DateTime)row["PRE_ZatrudnionyDo"] < dataZatrudnienia)
                {
                    dataZatrudnienia = (DateTime)row["PRE_ZatrudnionyDo"];
                }


                // Kinds 1 and 2 switch to the declared-income path only for the matching
                // PRE_WlascPodstSklSpol value. Any kind not listed, such as 3, takes the same path
                // as the plain case.
                switch (rodzajZatrudnienia)
                {
                    case 1:
                    case 2:
                        if (wlascPodstSklSpol == PodstSklSpolEnum.SkladkaEmeryRentowaBazujacaNaDochodzie)
                            param = "\\program\\płace\\wskaźniki\\dochód deklarowany";
                        else
                            param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie";
                        break;
                    case 4:
                        param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie ucznia 1";
                        break;
                    case 5:
                        param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie ucznia 2";
                        break;
                    case 6:
                        param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie ucznia 3";
                        break;
                    case 7:
                        param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie ucznia 0";
                        break;
                    default:
                        param = "\\program\\płace\\wskaźniki\\najniższe wynagrodzenie";
                        break;
                }

                // The config value is cast straight to decimal; a missing or non-decimal value
                // throws and lands in the catch.
                decimal min = (decimal)ListDataProviderBase.Context.ConfigAccess.GetDefaultValue(param, dataZatrudnienia); // pobranie najniższego wynagrodzenia pracy (dekl.)
                if (wlascPodstSklSpol == PodstSklSpolEnum.SkladkaZdrowotnaZrozumialaDlaPracownika)
                {
                    min = min * 0.3M;
                }
                // Decimal division by an EtatM of 0 throws, so the row falls back to the raw rate.
                min = min * (decimal.Parse(row["PRE_ETAEtatL"].ToString()) / decimal.Parse(row["PRE_ETAEtatM"].ToString())); // uwzględnienie wymiaru etatu

                // Worked example: a config value of 4000 with the 0.3 factor gives 1200. With
                // EtatL 1 and EtatM 2 that becomes 600, and the result is "600.00/" plus the month
                // shortcut, with the decimal separator taken from the current culture.
                result = min.ToString("F");
            }
            catch (Exception)
            {
                result = row["PRE_ETAStawka"].ToString(); // w każdym innym przypadku jak nie udał się parsing w try lub nie pobrało ze statement configa - nie dolicza nam żadnych danych 
            }
            // The month suffix is added on both paths, so the fallback rate also reads as monthly
            // whatever the row's PRE_ETAWymiar is.
            return result + "/" + ViewResources.CommonResources.MonthShortcut;
            
        }

        /// <summary>
        /// All joins are left outer, so an employee without a PracEtaty row still appears, with
        /// NULL PRE_ fields; ProcessRow blanks its pay columns for such rows.
        /// </summary>
        protected override string From
        {
            get { return "CDN.Pracidx A " +
                  " LEFT OUTER JOIN CDN.PracKod B ON B.PRA_PraId = A.PRI_PraId " +
                  " LEFT OUTER JOIN CDN.PracEtaty C ON C.PRE_PraId = B.PRA_PraId" +
                  " LEFT OUTER JOIN CDN.Dzialy D ON C.PRE_DzlId = D.DZL_DzlId" +
                  " LEFT OUTER JOIN CDN.Centra E ON C.PRE_CntId = E.CNT_CntId" +
                  " left outer join cdn.danekadmod F on C.PRE_ETADkmIdStanowisko = F.DKM_DkmId" +
                  " LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = C.PRE_ZakID"; }
        }

        /// <summary>
        /// Forces in every column that ProcessRow and GetMinSalary index. A DataRow indexer on a
        /// column absent from the table throws, so dropping one here breaks row processing.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            fields.AddIfNotContains("PRI_PriId");
            fields.AddIfNotContains("PRA_PraId");
            fields.AddIfNotContains("PRE_PreId");
            fields.AddIfNotContains("PRI_Nadrzedny");
            fields.AddIfNotContains("PRI_ParentId");
            fields.AddIfNotContains("PRI_Archiwalny");
            fields.AddIfNotContains("PRE_ETAWymiar");
            fields.AddIfNotContains("PRE_ETAStawka");
            fields.AddIfNotContains("PRE_ZatrudnionyOd");
            fields.AddIfNotContains("PRE_ZatrudnionyDo");
            fields.AddIfNotContains("PRE_ETAEtatL");
            fields.AddIfNotContains("PRE_ETAEtatM");
            fields.AddIfNotContains("PRE_DzlId");
            fields.AddIfNotContains("PRI_Kod");
            fields.AddIfNotContains("PRE_Oddelegowany");
            fields.AddIfNotContains("PRE_Pesel");
            fields.AddIfNotContains("PRE_HDKEmail");
            fields.AddIfNotContains("PRE_Tymczasowy");
            fields.AddIfNotContains("PRE_DkmIdPracodawca");
            fields.AddIfNotContains("PRE_CntId");
            fields.AddIfNotContains("PRI_Typ");
            fields.AddIfNotContains("PRE_PRMPracaRodzic");
            fields.AddIfNotContains("PRE_OddelegowanyKraj");
            fields.AddIfNotContains("PRE_ETAMinimalna");
            fields.AddIfNotContains("PRE_ETARodzajZatrudnienia");
            fields.AddIfNotContains("PRE_OddelegowanyWaluta");
            fields.AddIfNotContains("PRE_WlascPodstSklSpol");
            fields.AddIfNotContains("PRE_TypPracownika");
        }

        protected override string[] DefaultSorting
        {
            get { return this.PRE_DefaultSorting; }
        }

        /// <summary>
        /// Creates the columns ProcessRow writes. DkmNazwaStanowiska is always added because
        /// ProcessRow clears it without checking RequiredFields.
        /// </summary>
        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            

            table.Columns.AddIfNotContains("sRodzaj");
            table.Columns.AddIfNotContains("sWymiar");
            table.Columns.AddIfNotContains("sOddelegowany");
            table.Columns.AddIfNotContains("sWaluta");
            table.Columns.AddIfNotContains("sTymczasowy");
            table.Columns.AddIfNotContains("sPracodawca");
            table.Columns.AddIfNotContains("sPracaRodzic");
            table.Columns.AddIfNotContains("sOddelegowanyKraj");            
            table.Columns.AddIfNotContains("DkmNazwaStanowiska");
        }

        /// <summary>
        /// Fills display columns only where they were requested. sWymiar, sRodzaj and sWaluta are
        /// set only when the row has a start date after the year-1900 floor, and are cleared
        /// otherwise. The yes/no and country columns do not depend on the start date.
        /// </summary>
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
            
            // okreslanie zatrudnion aktualnie
            if (args.RequiredFields.Contains("PRE_ZatrudnionyOd")) 
            {
                // A NULL start date is also what the left join in From yields when no PracEtaty
                // row exists.
                if (args.Row["PRE_ZatrudnionyOd"] != DBNull.Value && (DateTime)args.Row["PRE_ZatrudnionyOd"] > new DateTime(1900,1,1))
                {
                    if (args.RequiredFields.Contains("sWymiar"))
                    {
                        // EtatL 1 and EtatM 2 give "1/2". The ?. does not catch DBNull, which
                        // prints as empty, so NULL parts give "/".
                        args.Row["sWymiar"] = args.Row["PRE_ETAEtatL"]?.ToString() + "/" + args.Row["PRE_ETAEtatM"]?.ToString();
                    }

                    if (args.RequiredFields.Contains("sRodzaj"))
                    {
                        // When the operator has both payroll-data locks set, the rate is hidden
                        // and only the unit is shown. PRE_ETAWymiar 1 gives the month shortcut;
                        // any other value gives the hour shortcut.
                        if (Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych > 0  && Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowychStawka > 0)
                        {
                            args.Row["sRodzaj"] = "/" + (Convert.ToInt32(args.Row["PRE_ETAWymiar"]) == 1 ? ViewResources.CommonResources.MonthShortcut : ViewResources.CommonResources.HourShortcut);
                        }
                        else if (args.RequiredFields.Contains("PRE_TypPracownika") && int.Parse(args.Row["PRE_TypPracownika"].ToString()) == 0 && args.RequiredFields.Contains("PRE_ETAMinimalna") && int.Parse(args.Row["PRE_ETAMinimalna"].ToString()) == 1 //umowa o prace
                                 || args.RequiredFields.Contains("PRE_TypPracownika") && int.Parse(args.Row["PRE_TypPracownika"].ToString()) == 1 && args.RequiredFields.Contains("PRE_WlascPodstSklSpol") && int.Parse(args.Row["PRE_WlascPodstSklSpol"].ToString()) != 0) //umowa zlecenie dla calosci
                        {
                            // Reached because && binds before ||. Either PRE_TypPracownika is 0
                            // with PRE_ETAMinimalna 1, or PRE_TypPracownika is 1 with a non-zero
                            // PRE_WlascPodstSklSpol. The amount is computed at actualDate without
                            // row periods.
                            args.Row["sRodzaj"] = GetMinSalary(args.Row, actualDate, false);
                        }
                        else
                        {
                            // Here PRE_ETAWymiar below 2 means month, so a value of 0 shows the
                            // month shortcut, while the locked branch above shows the hour
                            // shortcut for 0.
                            args.Row["sRodzaj"] = args.Row["PRE_ETAStawka"]?.ToString() + "/" + (Convert.ToInt32(args.Row["PRE_ETAWymiar"]) < 2 ? ViewResources.CommonResources.MonthShortcut : ViewResources.CommonResources.HourShortcut);
                        }                        
                    }
                    
                    if (args.RequiredFields.Contains("sWaluta"))
                    {
                        // DBNull converts to an empty string, so a NULL currency also falls back
                        // to the system currency symbol.
                        if (args.Row["PRE_OddelegowanyWaluta"].ToString() != string.Empty)
                        {
                            args.Row["sWaluta"] = args.Row["PRE_OddelegowanyWaluta"].ToString();
                        }
                        else
                        {
                            args.Row["sWaluta"] = Context.OptimaAccess.SystemCurrencySymbol;
                        }
                    }
                }
                else
                {
                    if (args.RequiredFields.Contains("sRodzaj"))
                    {
                        args.Row["sRodzaj"] = string.Empty;
                    }
                    if (args.RequiredFields.Contains("sWymiar"))
                    {
                        args.Row["sWymiar"] = string.Empty;
                    }
                    if (args.RequiredFields.Contains("sWaluta"))
                    {
                        args.Row["sWaluta"] = string.Empty;
                    }

                    // This write relies on AddCustomColumns always adding the column.
                    args.Row["DkmNazwaStanowiska"] = string.Empty;
                }
            }

            if (args.RequiredFields.Contains("sOddelegowany"))
            {
                // Any positive flag reads as yes, and NULL or 0 reads as no. sTymczasowy and
                // sPracaRodzic below use the same rule.
                if (args.Row["PRE_Oddelegowany"] != DBNull.Value && (Convert.ToInt16(args.Row["PRE_Oddelegowany"]) > 0))
                {
                    args.Row["sOddelegowany"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sOddelegowany"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sTymczasowy"))
            {
                if (args.Row["PRE_Tymczasowy"] != DBNull.Value && (Convert.ToInt16(args.Row["PRE_Tymczasowy"]) > 0))
                {
                    args.Row["sTymczasowy"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sTymczasowy"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sPracaRodzic"))
            {
                if (args.Row["PRE_PRMPracaRodzic"] != DBNull.Value && (Convert.ToInt16(args.Row["PRE_PRMPracaRodzic"]) > 0))
                {
                    args.Row["sPracaRodzic"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes;
                }
                else
                {
                    args.Row["sPracaRodzic"] = Optima.Common.DataAccess.Properties.Resources.YesNoString_No;
                }
            }

            if (args.RequiredFields.Contains("sOddelegowanyKraj"))
            {
                if (args.Row["PRE_OddelegowanyKraj"] != DBNull.Value && (Convert.ToString(args.Row["PRE_OddelegowanyKraj"]).Length > 0))
                {
                    // Runs one parameterised query per row that has a country code. The lookup
                    // uses the server's current date through GetDate(), not ActualDate. An empty
                    // code skips the query and writes an empty string.
                    args.Row["sOddelegowanyKraj"] = this.dataContext.SqlUtils.GetSqlString("select NazwaKraju from cdn.CfgDietyRyczalty(GetDate()) where KodKraju = @KodKraju", false, new SqlParameter("@KodKraju", args.Row["PRE_OddelegowanyKraj"].ToString()));
                }
                else
                {
                    args.Row["sOddelegowanyKraj"] = "";
                }
            }
            

        }

        protected override bool UseFiltersInLoadRows { get { return true; } }
    }
}
