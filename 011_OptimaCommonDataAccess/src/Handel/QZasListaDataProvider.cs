/*
 * Builds the query and per-row calculations for a stock list of items read from CALREBEX.Towary.
 * It joins stock quantities, prices and unit conversions only when the requested fields or filters
 * need them. The constructor registers database fields, SQL expressions and custom columns.
 * GetFrom assembles the FROM clause from the warehouse, date, price, group and EAN settings, and
 * most of their setters raise a schema change so the list is rebuilt. For each loaded row,
 * ProcessRow takes quantity and unit from the changed or marked dictionaries,
 * CalculateQuantityAndPrice converts them to the chosen unit, and CalcValue turns them into
 * Wartosc using a currency rate. GetCustomSumExpression totals the values stored in those
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class QZasListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// SQL text appended to the ON clause of the TwrCeny join in GetFrom. While it is empty,
        /// prices are joined on the item id alone.
        /// </summary>
        private string priceMandatoryFilter;

        /// <summary>
        /// Keyed by Twr_TwrId. A row found here and not in changedItems gets IloscJM 1, and
        /// CalcValue stores the row's computed value back into its entry.
        /// </summary>
        private readonly Dictionary<int, QZasItem> markedItems;
        /// <summary>
        /// Keyed by Twr_TwrId. An entry here wins over markedItems in ProcessRow: its Quantity and
        /// JM replace the row's quantity and unit.
        /// </summary>
        private readonly Dictionary<int, QZasItem> changedItems;
        /// <summary>
        /// Raw SQL appended directly after the base table in GetFrom when dynamic filtering is on,
        /// so it must be valid at that point of a FROM clause.
        /// </summary>
        private string groupsCondition;
        /// <summary>
        /// Cut-off for the stock snapshot; GetFrom uses only its date part.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Rows whose TwC_Waluta equals this symbol use a rate of 1 in CalcValue. UpdateTwC_Waluta
        /// also substitutes it for an empty row currency.
        /// </summary>
        public string SystemCurrencySymbol;
        /// <summary>
        /// Read only when UpdateTwrTypS builds its expression.
        /// </summary>
        private bool deposits;
        private int price;
        /// <summary>
        /// A positive value selects that warehouse's TwrIlosci rows. Zero or a negative value
        /// selects rows whose TwI_MagId is null.
        /// </summary>
        private int magazineId;
        private string eanCondition;

        public QZasListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            priceMandatoryFilter = string.Empty;

            markedItems = new Dictionary<int, QZasItem>();
            changedItems = new Dictionary<int, QZasItem>();
            groupsCondition = string.Empty;
            date = DateTime.Now;
            SystemCurrencySymbol = string.Empty;
            eanCondition = string.Empty;

            // The key that ProcessRow and CalcValue use to look rows up in both dictionaries.
            KeyField = "Twr_TwrId";

            AddFields("Twr_Produkt",
                      "Twr_Kod",
                      "Twr_Nazwa", 
                      "Twr_NumerKat", 
                      "Twr_EAN",
                      "Twr_KodDostawcy",
                      "Twr_JM",
                      "Twr_Opis",
                      "Twr_SWW",
                      "Twr_Kategoria",
                      "Twr_KategoriaZak",
                      "Twr_TwCNumer",
                      "Twr_KosztUslugiTyp",
                      "Twr_KosztUslugi",
                      "Twr_Typ",
                      "Twr_GIDNumer",
                      "Twr_Kaucja",
                      "Twr_Flaga",
                      "Twr_StawkaZak",
                      "Twr_FlagaZak",
                      "Twr_KosztUslugiWal",
                      "Twr_NieAktywny",
                      "Twr_TwGGIDNumer",
                      "TwI_Ilosc",
                      "Twr_IloscMin",
                      "Twr_IloscMax",
                      "Twr_IloscZam",
                      "Twr_KosztKGO",
                      "TwI_TwrId",
                      "TwI_MagId",
                      "TwI_Data",
                      "TwC_TwrID",
                      "TwC_TwCNumer",
                      "TwC_Typ",
                      "TwC_Wartosc",
                      "TwC_Aktualizacja",
                      "TwC_Zaokraglenie",
                      "TwC_Marza",
                      "TwC_MarzaWStu",
                      "TwC_Offset",
                      "TwC_TwrTyp",
                      "Twr_JMCalkowite",
                      "TwC_TwrFirma",
                      "TwC_TwrNumer",
                      "TwC_TwrLp");


            // Maps the three 0/1 flags to one of eight codes; any other combination yields NULL.
            // Example: Twr_Typ 1, Twr_Produkt 0, Twr_Kaucja 1 gives 'TPO'.
            AddExpression(@"CASE WHEN (Twr_Typ = 0 AND Twr_Produkt = 0 AND Twr_Kaucja = 0) THEN 'UP' 
                            WHEN (Twr_Typ = 0 AND Twr_Produkt = 1 AND Twr_Kaucja = 0) THEN 'UZ' 
                            WHEN (Twr_Typ = 1 AND Twr_Produkt = 0 AND Twr_Kaucja = 0) THEN 'TP' 
                            WHEN (Twr_Typ = 1 AND Twr_Produkt = 1 AND Twr_Kaucja = 0) THEN 'TZ' 
                            WHEN (Twr_Typ = 0 AND Twr_Produkt = 0 AND Twr_Kaucja = 1) THEN 'UPO' 
                            WHEN (Twr_Typ = 0 AND Twr_Produkt = 1 AND Twr_Kaucja = 1) THEN 'UZO' 
                            WHEN (Twr_Typ = 1 AND Twr_Produkt = 0 AND Twr_Kaucja = 1) THEN 'TPO' 
                            WHEN (Twr_Typ = 1 AND Twr_Produkt = 1 AND Twr_Kaucja = 1) THEN 'TZO' END", "Typ");
            AddExpression("ISNULL(TwI_Rezerwacje,0)", "Rezerwacje");
            AddExpression("ISNULL(TwI_Braki,0)", "Braki");
            AddExpression("ISNULL(TwI_Zamowienia,0)", "Zamowienia");
            // Example: 10 in stock with 3 reserved gives 7, while 5 with 8 reserved gives 0. If
            // either column is NULL the comparison is unknown, so the ELSE branch runs with both
            // NULLs read as 0.
            AddExpression("CASE WHEN TwI_Ilosc - TwI_Rezerwacje < 0 THEN 0 ELSE ISNULL(TwI_Ilosc, 0) - ISNULL(TwI_Rezerwacje, 0) END", "IloscDost");
            // Same clamping as IloscDost: 4 missing with 6 ordered gives 0, and 6 missing with 4
            // ordered gives 2.
            AddExpression("CASE WHEN TwI_Braki - TwI_Zamowienia < 0 THEN 0 ELSE ISNULL(TwI_Braki, 0) - ISNULL(TwI_Zamowienia, 0) END", "BrakiPozostale");
            
            // The configuration flag decides whether reservations count against stock when
            // StanZasobu is computed.
            if (Context.ConfigAccess.GetBoolValue("ZawszeOstrzegajOBrakach"))
            {
                // Results are 4 for Twr_Typ 0, 0 when stock minus reservations is at most 0, 2
                // when it is below the minimum converted through the M unit factors, and 3
                // otherwise. Example: stock 10, reserved 8, minimum 5 with no M row gives 2 < 5,
                // so the result is 2.
                AddExpression("CASE WHEN Twr_Typ = 0 THEN 4 " +
                              "WHEN Twr_Typ = 1 and ISNULL(TwI_Ilosc, 0)- ISNULL(TwI_Rezerwacje, 0) <= 0  THEN 0 " +
                              " when Twr_Typ = 1  and Twr_IloscMin > 0  and ISNULL(TwI_Ilosc, 0) - ISNULL(TwI_Rezerwacje, 0) < round(Twr_IloscMin *isnull(M.TwJZ_JMPrzelicznikL,1)/isnull(M.TwJZ_JMPrzelicznikM,1),4) " +
                              "then 2" +
                              " else 3 " +
                              " END", "StanZasobu");
            }
            else
            {
                // Here reservations are ignored and only a stock of exactly 0 gives 0. Example:
                // stock 3 with minimum 5 and no M row gives 2.
                AddExpression("CASE WHEN Twr_Typ = 0 THEN 4 " +
                              "WHEN Twr_Typ = 1 and ISNULL(TwI_Ilosc, 0) = 0  THEN 0" +
                              " when Twr_Typ = 1  and Twr_IloscMin > 0 and ISNULL(TwI_Ilosc, 0) < round(Twr_IloscMin *isnull(M.TwJZ_JMPrzelicznikL,1)/isnull(M.TwJZ_JMPrzelicznikM,1),4) " +
                              " then 2" +
                              " else 3 " +
                              " END", "StanZasobu");
            }


            // Base price with NULL read as 0. CalculateQuantityAndPrice converts it into Cena for
            // the chosen unit.
            AddExpression("ISNULL(TwC_Wartosc,0)", "Cena0");

            // These columns do not come from SQL; ProcessRow fills them for every data row.
            DeclareCustomFields("IloscJM");
            DeclareCustomFields("Ilosc");
            DeclareCustomFields("Cena");
            DeclareCustomFields("JM");
            DeclareCustomFields("Wartosc");
            DeclareCustomFields("IloscDostJM");
            //User Przetwarzanie wierszy
            EnableRowProcessing = true;
        }

        

        public string PriceMandatoryFilter
        {
            get
            {
                return priceMandatoryFilter;
            }
            set
            {
                // Only a different value is stored and triggers a schema change, so setting the
                // same filter again does not rebuild the list.
                if (priceMandatoryFilter != value)
                {
                    priceMandatoryFilter = value;
                    RaiseSchemaChanged(true);
                }
            }
        }
       

        /// <summary>
        /// Podstawowa metoda służąca do przetwarzania poszczególnych wierszy. Wykonuje operacje na kolumnach wyliczeniowych takich jak przeliczanie cen.
        /// </summary>
        /// <param name="args"></param>
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            // Schema-only loads carry no real item data, so the dictionary lookups and the per-row
            // database queries are skipped for them.
            base.ProcessRow(args);

            if (args.Context == DataLoadContext.FillSchema)
            {
                return;
            }

            int id = args.Row.GetIntOrDefault("Twr_TwrId");

            // Changed entries are checked first, so an item present in both dictionaries takes the
            // quantity and unit set for it in ZmienioneElem.
            if (ZmienioneElem.ContainsKey(id))
            {
                args.Row["IloscJM"] = ZmienioneElem[id].Quantity;
                args.Row["JM"] = ZmienioneElem[id].JM;
            }
            else
            {
                if (ZaznaczoneElem.ContainsKey(id))
                {
                    // A marked item with no changes defaults to a quantity of 1 in its base unit.
                    // Unmarked items get 0.
                    args.Row["IloscJM"] = 1.0;
                }
                else
                {
                    args.Row["IloscJM"] = 0.0;
                }

                // Resetting JM to the base unit makes CalculateQuantityAndPrice take its branch
                // with factors of 1.
                args.Row["JM"] = args.Row.GetStringOrDefault("Twr_JM");
            }

            // Cena must be computed before CalcValue, because CalcValue multiplies IloscJM by
            // Cena.
            CalculateQuantityAndPrice(args.Row);
            CalcValue(args.Row);

        }

        [Localizable(false)]
        private void CalcValue(DataRow row)
        {
            decimal factor = 0.00M;
            // Only a currency different from the system symbol costs a database query for its
            // rate.
            if (row.GetStringOrDefault("TwC_Waluta") != SystemCurrencySymbol)
            {
                // Takes the ratio wno_kursl/wno_kursm from the first row ordered by rate type
                // ascending and then newest timestamp. The symbol is formatted by
                // FieldValueConverter. Example: 4.5/1 with IloscJM 2 and Cena 10 gives a Wartosc
                // of 90.
                var num = DataContext.SqlUtils.GetSqlScalar(string.Format(@"SELECT top 1 wno_kursl/wno_kursm FROM CALREBEX.WalNotowania join calrebex.walnazwy 
                                        on wno_wnaid = wna_wnaid where wna_symbol = {0} ORDER BY WNo_WKuID ASC, WNo_TStamp DESC",
                    DataContext.FieldValueConverter.ConvertValue(row.GetStringOrDefault("TwC_Waluta"))), true);
                if (!(num).IsNullOrDBNull())
                {
                    factor = Convert.ToDecimal(num);
                }
                else
                {
                    // With no rate row, the value stays in the row's own currency.
                    factor = 1.00M;
                }
            }
            else
            {
                factor = 1.00M;
            }

            int id = row.GetIntOrDefault("Twr_TwrId");

            // Marked entries are checked before changed ones here, so an item in both dictionaries
            // has its value stored only in ZaznaczoneElem.
            if (ZaznaczoneElem.ContainsKey(id))
            {
                ZaznaczoneElem[id].Value = (row.GetDecimalOrDefault("IloscJM") * row.GetDecimalOrDefault("Cena") * factor);
                row["Wartosc"] = ZaznaczoneElem[id].Value;
            }
            else if (ZmienioneElem.ContainsKey(id))
            {
                ZmienioneElem[id].Value = (row.GetDecimalOrDefault("IloscJM") * row.GetDecimalOrDefault("Cena") * factor);
                row["Wartosc"] = ZmienioneElem[id].Value;
            }
            else
            {
                // Items in neither dictionary are not stored. When called from ProcessRow, their
                // IloscJM is 0, so their Wartosc is 0.
                row["Wartosc"] = (row.GetDecimalOrDefault("IloscJM") * row.GetDecimalOrDefault("Cena") * factor);
            }
        }


        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            // The Wartosc summary is the total of the stored dictionary values rather than a
            // column aggregate. It reflects only rows already processed.
            if (fieldName == "Wartosc")
            {
                decimal result = 0.0000M;
                foreach (var keyValuePair in ZaznaczoneElem)
                {
                    result += keyValuePair.Value.Value;
                }

                foreach (var keyValuePair in ZmienioneElem)
                {
                    result += keyValuePair.Value.Value;
                }

                // Wraps the constant in MAX so the summary query returns it unchanged, and uses
                // the invariant culture so the decimal point is a dot. Example: stored values 90
                // and 12.5 give MAX(102.5).
                return new SummaryExpression("MAX(" + result.ToString(CultureInfo.InvariantCulture) + ")");
            }

            return base.GetCustomSumExpression(fieldName);
        }


        [Localizable(false)]
        public void CalculateQuantityAndPrice(DataRow row)
        {
            // The factor pair converts between units: an amount in JM times L divided by M gives
            // the amount in the base unit.
            decimal jmPrzelicznikM = 1.0M, jmPrzelicznikL = 1.0M;
            // When the chosen unit is the base unit, both helpers return 1 for a non-null row, so
            // Ilosc equals IloscJM and Cena equals Cena0.
            if (row.GetStringOrDefault("JM") == row.GetStringOrDefault("Twr_JM"))
            {
                jmPrzelicznikM = CustomJmPrzelicznikMDefaultJmTrue(row);
                jmPrzelicznikL = CustomJmPrzelicznikLDefaultJmTrue(row);
            }
            else
            {
                // Loads every extra unit defined for the item. If several rows match the chosen
                // unit, the last one read supplies the factors.
                DataTable result = dataContext.SqlUtils.GetSqlDataTable("select distinct TwJZ_JM,TwJZ_JMPrzelicznikM,TwJZ_JMPrzelicznikL from CALREBEX.TwrJMZ where TwJZ_TwrID = " + row.GetIntOrDefault("Twr_TwrID"));
                if (result != null)
                {
                    foreach (DataRow dr in result.Rows)
                    {
                        if (!String.IsNullOrEmpty(dr["TwJZ_JM"].ToString()))
                        {
                            if (dr["TwJZ_JM"].ToString() == row.GetStringOrDefault("JM"))
                            {
                                // M is rounded to a whole number and L to 4 decimals before use.
                                jmPrzelicznikM = Math.Round(Convert.ToDecimal(dr["TwJZ_JMPrzelicznikM"]), 0);
                                jmPrzelicznikL = Math.Round(Convert.ToDecimal(dr["TwJZ_JMPrzelicznikL"]), 4);
                            }
                        }
                    }
                }
            }
            // Guards the divisions by M. When M is not positive, only Cena is set (to 0), and
            // Ilosc and IloscDostJM are left untouched.
            if (jmPrzelicznikM > 0.00M)
            {
                // Example with L 12 and M 1: IloscJM 2 gives Ilosc 24, Cena0 5 gives Cena 60, and
                // IloscDost 36 gives IloscDostJM 36*1/12 = 3.
                row["Ilosc"] = Math.Round(decimal.Divide(decimal.Multiply(row.GetDecimalOrDefault("IloscJM"), jmPrzelicznikL), jmPrzelicznikM), 4);
                row["Cena"] = decimal.Divide(decimal.Multiply(row.GetDecimalOrDefault("Cena0"), jmPrzelicznikL), jmPrzelicznikM);
                row["IloscDostJM"] = Math.Round(decimal.Divide(decimal.Multiply(row.GetDecimalOrDefault("IloscDost"), jmPrzelicznikM), jmPrzelicznikL), 4);
            }
            else
            {
                row["Cena"] = 0.00M;
            }
        }

    

        /// <summary>
        /// Returns 0 for a null row and 1 otherwise; CustomJmPrzelicznikLDefaultJmTrue follows the
        /// same rule.
        /// </summary>
        decimal CustomJmPrzelicznikMDefaultJmTrue(DataRow dataRow)
        {
            if (dataRow == null)
            {
                return 0.00M;
            }

            return 1.00M;

        }

        decimal CustomJmPrzelicznikLDefaultJmTrue(DataRow dataRow)
        {
            if (dataRow == null)
            {
                return 0.00M;
            }

            return 1.00M;

        }


        /// <summary>
        /// Returns the live dictionary instance. Entries that callers add or remove affect the next
        /// ProcessRow pass and the Wartosc summary.
        /// </summary>
        public Dictionary<int, QZasItem> ZaznaczoneElem
        {
            get
            {
                return markedItems;
            }
        }

        public Dictionary<int, QZasItem> ZmienioneElem
        {
            get
            {
                return changedItems;
            }
        }
        
        /// <summary>
        /// Every assignment raises a schema change, even when the value is the same.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                RaiseSchemaChanged(true);
            }
        }

        /// <summary>
        /// The setter raises no schema change; the value matters only once UpdateExpression
        /// rebuilds Twr_TypS.
        /// </summary>
        public bool Deposits
        {
            get
            {
                return deposits;
            }
            set
            {
                deposits = value;
            }
        }

        /// <summary>
        /// Like Deposits, the value takes effect only when UpdateWartosc rebuilds Twr_Wartosc.
        /// </summary>
        public int Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

        /// <summary>
        /// Every assignment raises a schema change so the stock join in GetFrom is rebuilt for the
        /// new warehouse.
        /// </summary>
        public int MagazineId
        {
            get
            {
                return magazineId;
            }
            set
            {
                magazineId = value;
                RaiseSchemaChanged(true);
            }
        }


        public string GroupsCondition
        {
            get
            {
                return groupsCondition;
            }
            set
            {
                // Only a different value is stored and triggers a schema change.
                if (groupsCondition.CompareTo(value) != 0)
                {
                    groupsCondition = value;
                    RaiseSchemaChanged(true);
                }
            }
        }

        public string EANCondition
        {
            get
            {
                return eanCondition;
            }
            private set
            {
                eanCondition = value;
            }
        }

        /// <summary>
        /// Passing refresh false stores the condition without rebuilding the list; it is used the
        /// next time GetFrom builds a query.
        /// </summary>
        public void SetEANCondition(string value, bool refresh)
        {
            if (EANCondition != value)
            {
                EANCondition = value;

                if (refresh)
                {
                    RaiseSchemaChanged(true);
                }
            }
        }

        protected override string From
        {
            get
            {
                // The alias A is what the joins in GetFrom refer to.
                return "CALREBEX.Towary A ";
            }
        }

        protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;
            StringBuilder sb = new StringBuilder(From);

            // The returned filter text is searched below, so a filter on TwI_, TwC_ or TwJZ_
            // columns pulls in the matching join even if no such field is selected.
            string mandatoryFilters = AppendMandatoryAndDynamicFilters(filterExpression);

            // The group and EAN conditions are appended only for filtered queries that allow
            // dynamic filters, and always before the joins below.
            if (filtered && AllowAppendDynamicFilter)
            {
                sb.Append(groupsCondition);
                sb.Append(eanCondition);
            }

            //UWAGA!!! Wywołanie ToArray() jest niezbędne tutaj. LINQ używa Deferred Execution - kod zostanie wykonany dopiero podczas napotkania instronackji foreach, a kolekcja fieldNames w chwili jej wykonywania nie będzie istniała
            fieldNames = fieldNames.Select(ReplaceFieldNamesWithExpressions).ToArray();

            // Any stock-related field or filter requires the TwrIlosci join with alias B.
            if (fieldNames.Any(s => s.ToLower().Contains("rezerwacje"))
                            || fieldNames.Any(s => s.ToLower().Contains("braki"))
                            || fieldNames.Any(s => s.ToLower().Contains("zamowienia"))
                            || fieldNames.Any(s => s.ToLower().Contains("iloscdost"))
                            || (mandatoryFilters.ToLower().Contains("twi_"))
                            || (fieldNames.Any(s => s.ToLower().Contains("twi_")))
                            || (fieldNames.Any(s => s.Contains("stanzasobu"))))
            {
                //dołączenie stanów magazynowych
                if (magazineId > 0)
                {
                    // Picks one stock row per item: the latest one dated on or before the chosen
                    // day. Example: with rows for days 1 and 5 and a chosen day 3, the day-1 row
                    // is joined. magazineId is inserted as a plain number.
                    sb.Append(string.Format(@" LEFT OUTER JOIN CALREBEX.TwrIlosci B ON B.TwI_TwIId = 
                                (SELECT TOP 1 IL.TwI_TwIId From CALREBEX.TwrIlosci IL Where IL.TwI_TwrId = A.Twr_TwrID And IL.TwI_MagId = {1} And IL.TwI_Data <= {0} ORDER BY IL.TwI_Data DESC) ",
                        date.Date.ToSql(DataContext.ServerType), magazineId));
                }
                else
                {
                    // Same selection, restricted to stock rows with no warehouse.
                    sb.Append(string.Format(@" LEFT OUTER JOIN CALREBEX.TwrIlosci B ON B.TwI_TwIId = 
                                (SELECT TOP 1 IL.TwI_TwIId From CALREBEX.TwrIlosci IL Where IL.TwI_TwrId = A.Twr_TwrID And IL.TwI_MagId Is Null And IL.TwI_Data <= {0} ORDER BY IL.TwI_Data DESC) ",
                        date.Date.ToSql(DataContext.ServerType)));
                }
            }


            if (fieldNames.Any(s => s.ToLower().Contains("cena0"))
                || fieldNames.Any(s => s.ToLower().Contains("twc_"))
                || fieldNames.Any(s => s.ToLower().Contains("twr_wartosc"))
                || (mandatoryFilters.ToLower().Contains("twc_")))
            {
                // Appending priceMandatoryFilter to the ON clause limits which price rows join.
                // Without it, every price row of an item joins, which can repeat an item once per
                // price.
                sb.Append(string.Format(@" LEFT OUTER JOIN CALREBEX.TwrCeny C ON C.TwC_TwrID = A.Twr_TwrId {0} ",
                    priceMandatoryFilter));
            }

            if (fieldNames.Any(s => s.ToLower().Contains("twjz_"))
                || (mandatoryFilters.ToLower().Contains("twjz_"))
                || (fieldNames.Any(s => s.ToLower().Contains("usr_"))))
            {
                // Joins the unit definition that matches the item's minimum-quantity unit.
                // StanZasobu reads its factors, and isnull turns a missing match into 1.
                sb.Append(
                    " left join CALREBEX.TwrJMZ M on A.Twr_IloscMinJM = M.TwJZ_JM and A.Twr_Twrid = M.TwJZ_Twrid ");
            }

            return sb.ToString();
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return new[] { "Twr_Kod" };
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // Adds the columns that ProcessRow, CalculateQuantityAndPrice and CalcValue read, such
            // as Cena0, IloscDost, Twr_JM and TwC_Waluta, so row processing always finds them.
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TwC_Typ");
            fields.AddIfNotContains("Twr_Kod");
            fields.AddIfNotContains("Twr_Typ");
            fields.AddIfNotContains("Twr_Kaucja");
            fields.AddIfNotContains("Twr_Produkt");
            fields.AddIfNotContains("Twr_KosztUslugiTyp");
            fields.AddIfNotContains("Twr_NieAktywny");
            fields.AddIfNotContains("TwC_TwCNumer");
            fields.AddIfNotContains("JM");
            fields.AddIfNotContains("Ilosc");
            fields.AddIfNotContains("IloscDost");
            fields.AddIfNotContains("IloscDostJM");
            fields.AddIfNotContains("IloscJM");
            fields.AddIfNotContains("Cena0");
            fields.AddIfNotContains("IloscDostJM");
            fields.AddIfNotContains("Twr_JM");
            fields.AddIfNotContains("Twr_TwCNumer");
            fields.AddIfNotContains("TwC_Waluta");
            fields.AddIfNotContains("Twr_JMCalkowite");
            fields.AddIfNotContains("Cena");
            fields.AddIfNotContains("Wartosc");
            fields.AddIfNotContains("Twr_NumerKat");
            fields.AddIfNotContains("Twr_Nazwa");

        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            // Runs after the base columns are added, so the decimal and string columns that
            // ProcessRow writes exist before rows are filled.
            base.AddCustomColumns(table, requiredFields, context);
            AddRequiredCustomColumns(table);
        }

        

        [Localizable(false)]
        public void AddRequiredCustomColumns(DataTable table)
        {
            if (table == null)
            {
                return;
            }

            // Creates the columns as decimal so the decimal results assigned in
            // CalculateQuantityAndPrice and CalcValue fit their type.
            table.Columns.AddIfNotContains("Ilosc", typeof(decimal));
            table.Columns.AddIfNotContains("IloscDostJM", typeof(decimal));
            table.Columns.AddIfNotContains("IloscJM", typeof(decimal));
            table.Columns.AddIfNotContains("Cena", typeof(decimal));
            table.Columns.AddIfNotContains("Wartosc", typeof(decimal));
            table.Columns.AddIfNotContains("JM", typeof(string));
            table.Columns.AddIfNotContains("Typ", typeof(int));
        }

        [Localizable(false)]
        public void UpdateWartosc()
        {
            // Price is inlined as a literal. With Price 1 and a service item, the value comes from
            // Twr_KosztUslugiTyp: the currency cost or 0. Otherwise TwC_Wartosc is used. Cases
            // with no matching branch yield NULL.
            StringBuilder wartoscExp = new StringBuilder("CASE WHEN ");
            wartoscExp.Append(Price);
            wartoscExp.Append(" = 1 THEN CASE WHEN Twr_Typ = ");
            wartoscExp.Append((int)Slowniki.TwrTyp.Usluga);
            wartoscExp.Append(" THEN CASE Twr_KosztUslugiTyp WHEN ");
            wartoscExp.Append((int)Slowniki.KosztUslugiTyp.Waluta);
            wartoscExp.Append(" THEN Twr_KosztUslugiWal WHEN ");
            wartoscExp.Append((int)Slowniki.KosztUslugiTyp.Brak);
            wartoscExp.Append(" THEN 0 END END ELSE TwC_Wartosc END");
            AddExpression(wartoscExp.ToString(), "Twr_Wartosc");
        }

        [Localizable(false)]
        private void UpdateTwrTypS()
        {
            // Deposits is inlined as 0 or 1. With deposits off, items flagged Twr_Kaucja get the
            // shorter code, for example 'UP' instead of 'UPO'.
            StringBuilder twrTypSExp = new StringBuilder("CASE Twr_Typ WHEN ");
            twrTypSExp.Append((int)Slowniki.TwrTyp.Usluga);
            twrTypSExp.Append(" THEN CASE Twr_Produkt WHEN ");
            twrTypSExp.Append((int)Slowniki.TwrProd.Sprzedaz);
            twrTypSExp.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            twrTypSExp.Append(Convert.ToInt32(deposits));
            twrTypSExp.Append(" = 1 THEN 'UPO' ELSE 'UP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            twrTypSExp.Append(Convert.ToInt32(deposits));
            twrTypSExp.Append(" = 1 THEN 'UZO' ELSE 'UZ' END END WHEN ");
            twrTypSExp.Append((int)Slowniki.TwrTyp.Towar);
            twrTypSExp.Append(" THEN CASE Twr_Produkt WHEN ");
            twrTypSExp.Append((int)Slowniki.TwrProd.Sprzedaz);
            twrTypSExp.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            twrTypSExp.Append(Convert.ToInt32(deposits));
            twrTypSExp.Append(" = 1 THEN 'TPO' ELSE 'TP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            twrTypSExp.Append(Convert.ToInt32(deposits));
            twrTypSExp.Append(" = 1 THEN 'TZO' ELSE 'TZ' END END END");
            AddExpression(twrTypSExp.ToString(), "Twr_TypS");
        }

        private void UpdateTwC_Waluta()
        {
            // Replaces an empty or NULL row currency with the system symbol, so CalcValue sees a
            // match and uses a rate of 1. The symbol is captured when the expression is built.
            AddExpression(string.Format("CASE WHEN ISNULL(TwC_Waluta, '') = '' THEN {0} ELSE TwC_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol)),
                "TwC_Waluta");
        }

        [Localizable(false)]
        private void UpdateTwr_StawkaVAT()
        {
            object decimalSeparator = DataContext.FieldValueConverter.ConvertValue(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);

            StringBuilder twrStawkaVATexpr = new StringBuilder("CASE Twr_Flaga WHEN ");
            twrStawkaVATexpr.Append((int)Slowniki.FlagaPodatkowa.Zwolniona);
            twrStawkaVATexpr.Append(" THEN 'ZW' WHEN ");
            twrStawkaVATexpr.Append((int)Slowniki.FlagaPodatkowa.NiePodlega);
            twrStawkaVATexpr.Append(" THEN 'NP' WHEN ");
            twrStawkaVATexpr.Append((int)Slowniki.FlagaPodatkowa.Normalna);
            twrStawkaVATexpr.Append(" THEN CASE WHEN Twr_Stawka < 10 THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            twrStawkaVATexpr.Append(decimalSeparator);
            twrStawkaVATexpr.Append(") + '  %' ELSE REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            twrStawkaVATexpr.Append(decimalSeparator);
            twrStawkaVATexpr.Append(") + ' %' END WHEN ");
            twrStawkaVATexpr.Append((int)Slowniki.FlagaPodatkowa.OdwrotneObciazenie);
            twrStawkaVATexpr.Append(" THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            twrStawkaVATexpr.Append(decimalSeparator);
            twrStawkaVATexpr.Append(") + '~%' END");

            AddExpression(twrStawkaVATexpr.ToString(), "Twr_StawkaVAT");
        }

        /// <summary>
        /// Aktualizacja wyrażeń
        /// </summary>
        public void UpdateExpression()
        {
            // Rebuilds the three expressions between BeginSchemaUpdate and EndSchemaUpdate. Each
            // captures the current SystemCurrencySymbol, Deposits and Price, so call it after
            // setting those values.
            BeginSchemaUpdate();
            UpdateTwC_Waluta();
            UpdateTwrTypS();
            UpdateWartosc();

            EndSchemaUpdate(false);
        }
    }
}
