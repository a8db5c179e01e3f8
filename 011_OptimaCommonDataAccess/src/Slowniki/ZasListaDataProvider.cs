/*
 * Builds the SQL for a list of items read from CDN.Towary, joined with stock, price, contractor,
 * category, producer, brand, CN code, KV7 code and unit tables. The constructor registers plain
 * fields and computed SQL expressions, reading two configuration switches. GetFrom then adds only
 * the joins that the requested field names or the filter text refer to. Setters for Date,
 * MagazineId, PriceMandatoryFilter and the group/EAN conditions raise a schema change. The
 * currency, Price and Deposits values are only copied into expressions when UpdateExpression is
 * called, so callers fill KursyWalut and SystemCurrencySymbol and set Price and Deposits before
 * calling it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Optima.Common.DataAccess.Slowniki.Entities;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class ZasListaDataProvider : ListDataProviderBaseWithResourceAttributesExpressions
    {
        /// <summary>
        /// Exchange rates read by UpdateExpression; each entry adds one WHEN branch to the
        /// converted-price expressions. Changes here have no effect until UpdateExpression runs
        /// again.
        /// </summary>
        public List<KursWalutyStruct> KursyWalut;
        /// <summary>
        /// Symbol written into TwC_Waluta for price rows whose currency is NULL or empty. It is
        /// read only when UpdateExpression runs.
        /// </summary>
        public string SystemCurrencySymbol;

        /// <summary>
        /// The time parameter becomes the stock date only at the end of the constructor; until then
        /// date holds DateTime.Now. ZakazCenyZak is stored and also used right away to zero
        /// TwI_Wartosc.
        /// </summary>
        public ZasListaDataProvider(IDataContext dataContext, DateTime time, bool ZakazCenyZak) : base(dataContext)
        {

            priceMandatoryFilter = string.Empty;
            date = DateTime.Now;
            KursyWalut = new List<KursWalutyStruct>();
            SystemCurrencySymbol = string.Empty;
            groupsCondition = string.Empty;
            eanCondition = string.Empty;
            zakazCenyZak = ZakazCenyZak;

            KeyField = "Twr_TwrId";
            AddFields(
                "Twr_Produkt", "Twr_Kod", "Twr_Nazwa", "Twr_NumerKat", "Twr_EAN", "Twr_KodDostawcy", "Twr_JM", "Twr_JMZ",
                "Twr_Opis", "Twr_SWW", "Twr_Kategoria", "Twr_KategoriaZak", "Twr_TwCNumer",
                "Twr_KosztUslugiTyp", "Twr_KosztUslugi", "Twr_Typ", "Twr_GIDNumer", "Twr_Kaucja", "Twr_Flaga",
                "Twr_FlagaZak", "Twr_KosztUslugiWal", "Twr_NieAktywny", "Twr_TwGGIDNumer", "Twr_IloscMin", "Twr_IloscMax",
                "Twr_IloscZam", "Twr_KosztKGO", "TwI_TwrId", "TwI_MagId", "TwI_Data", "TwC_TwrID", "TwC_TwCNumer", "TwC_Typ",
                "TwC_Wartosc", "TwC_Aktualizacja", "TwC_Zaokraglenie", "TwC_Marza",
                "TwC_MarzaWStu", "TwC_Offset", "TwC_TwrTyp", "TwC_TwrFirma", "TwC_TwrNumer", "TwC_TwrLp",
                "Knt_Kod", "TwCZV_TwCNumer", "TwCZV_TwCNumer", "Prd_Kod", "Mrk_Nazwa", "KCN_Kod"
            );
            // When true, prices are cast to DECIMAL(28,4) instead of DECIMAL(28,2), both here and
            // in the currency expressions built later.
            czteremaMiejscami = ListDataProviderBase.Context.ConfigAccess.GetBoolValue("CenaZCzteremaMiejscami");
            
            // Joins N and O both read CDN.KodyJPKV7, through Twr_KSeFKodGTU and Twr_KSeFProcedura.
            // Both codes present gives "N; O", one present gives that code alone, and neither
            // gives an empty string.
            AddExpression("CASE WHEN N.KV7_Kod IS NOT NULL AND O.KV7_Kod IS NOT NULL THEN N.KV7_Kod + '; ' + O.KV7_Kod WHEN N.KV7_Kod IS NOT NULL THEN N.KV7_Kod WHEN O.KV7_Kod IS NOT NULL THEN O.KV7_Kod ELSE '' END", "KV7_Kod");
            AddExpression("CONVERT(DECIMAL(28," + (czteremaMiejscami ? "4" : "2") + "), (ISNULL(TwC_Wartosc, 0)))", "TwC_Wartosc");
            // Stock value as price times quantity, cast to two decimals. For example, 12.50 × 3
            // gives 37.50.
            AddExpression("CONVERT(DECIMAL(28, 2), (ISNULL(TwC_Wartosc, 0)) * ISNULL(TwI_Ilosc, 0))", "Twr_WartoscWal");
            // Available quantity is clamped at zero. For example, Ilosc 10, Rezerwacje 4 and
            // RezerwacjeZlecenia 8 give −2, which becomes 0. If any column is NULL the comparison
            // is not true, so the ELSE branch computes with zeros in place of the NULLs.
            AddExpression("CASE WHEN TwI_Ilosc - TwI_Rezerwacje - TwI_RezerwacjeZlecenia < 0 THEN 0 ELSE ISNULL(TwI_Ilosc, 0) - ISNULL(TwI_Rezerwacje, 0)- ISNULL(TwI_RezerwacjeZlecenia, 0) END", "TwI_IloscDost");
            // Shortage still not covered by orders, clamped at zero in the same way as
            // TwI_IloscDost.
            AddExpression("CASE WHEN TwI_Braki - TwI_Zamowienia < 0 THEN 0 ELSE ISNULL(TwI_Braki, 0) - ISNULL(TwI_Zamowienia, 0) END", "TwI_BrakiPozostale");
            AddExpression("ISNULL(TwI_Ilosc, 0)", "TwI_Ilosc");
            AddExpression("ISNULL(TwI_Braki, 0)", "TwI_Braki");
            AddExpression("ISNULL(TwI_Rezerwacje, 0)", "TwI_Rezerwacje");
            AddExpression("ISNULL(TwI_RezerwacjeZlecenia, 0)", "TwI_RezerwacjeZlecenia");
            AddExpression("ISNULL(TwI_Zamowienia, 0)", "TwI_Zamowienia");
            // With the purchase-price ban on, the stock value column is the constant 0.
            AddExpression(ZakazCenyZak ? "0" : "ISNULL(TwI_Wartosc, 0)", "TwI_Wartosc");
            AddExpression("F.Kat_KodSzczegol", "Kat_KodSzczegolS");
            AddExpression("G.Kat_KodSzczegol", "Kat_KodSzczegolZ");
            // The literals 'Tak' and 'Nie' are returned as they stand.
            AddExpression("case when isnull(Twr_esklep,0) = 1 then 'Tak' else 'Nie' end", "Twr_iSklep");
            // K is the self-join of CDN.Towary that GetFrom always appends. Items with no phantom
            // id show their own code, and the rest show the code of the linked item.
            AddExpression("case when isnull(A.Twr_ESklepFantomID,0) = 0 then A.Twr_Kod else K.Twr_FantomKod end", "Twr_ESklepFantom");
            // Both StanZasobu variants return 4 for Twr_Typ 0, 0 for an empty stock, 2 below the
            // minimum and 3 otherwise. The setting picks what counts as stock: quantity less
            // reservations, or the raw quantity.
            if (ListDataProviderBase.Context.ConfigAccess.GetBoolValue("ZawszeOstrzegajOBrakach"))
            {
                // The minimum is converted by TwJZ_JMPrzelicznikL/TwJZ_JMPrzelicznikM from join M,
                // defaulting to 1. For example, IloscMin 2 with L=10 and M=1 gives 20, so an
                // available 15 yields 2 and an available 0 yields 0.
                AddExpression("CASE WHEN Twr_Typ = 0 THEN 4 WHEN Twr_Typ = 1 and ISNULL(TwI_Ilosc, 0)- ISNULL(TwI_Rezerwacje, 0)- ISNULL(TwI_RezerwacjeZlecenia, 0) <= 0  THEN 0  when Twr_Typ = 1  and Twr_IloscMin > 0  and ISNULL(TwI_Ilosc, 0) - ISNULL(TwI_Rezerwacje, 0)- ISNULL(TwI_RezerwacjeZlecenia, 0) < round(Twr_IloscMin *isnull(M.TwJZ_JMPrzelicznikL,1)/isnull(M.TwJZ_JMPrzelicznikM,1),4) then 2 else 3  END", "StanZasobu");
            }
            else
            {
                // This variant tests only TwI_Ilosc. An item with quantity 5 that is fully
                // reserved still counts as in stock, and returns 3 when no minimum applies.
                AddExpression("CASE WHEN Twr_Typ = 0 THEN 4 WHEN Twr_Typ = 1 and ISNULL(TwI_Ilosc, 0) = 0  THEN 0 when Twr_Typ = 1  and Twr_IloscMin > 0 and ISNULL(TwI_Ilosc, 0) < round(Twr_IloscMin *isnull(M.TwJZ_JMPrzelicznikL,1)/isnull(M.TwJZ_JMPrzelicznikM,1),4)  then 2 else 3  END", "StanZasobu");
            }
            // FOR XML PATH('') joins one value per attachment link, ordered by DBL_Lp. A link with
            // a DabId contributes that id, and one without contributes its path. Each value ends
            // with a comma, and an item without links gives NULL.
            AddExpression(@"(SELECT CASE WHEN DBL_DabId IS NULL THEN DBL_Sciezka ELSE CAST(DBL_DabId AS NVARCHAR(MAX)) END + ',' FROM CDN.DaneBinarneLinki DabLinki WHERE DabLinki.DBL_TwrID = A.Twr_TwrId ORDER BY DBL_Lp FOR XML PATH(''))", "ZalacznikiDane");
            // With more than one link, the name of the first link by DBL_Lp is returned followed
            // by ",...". With one link its name is returned, taken from DaneBinarne when a DabId
            // exists and from DBL_NazwaPliku otherwise. With no links the result is NULL.
            AddExpression(
                    @"(SELECT
(
	CASE WHEN (SELECT COUNT(*) FROM CDN.DaneBinarneLinki DabLinki WHERE DabLinki.DBL_TwrID = A.Twr_TwrId) > 1
	THEN (SELECT TOP 1 CASE WHEN DabLinki.DBL_DabId IS NULL THEN DBL_NazwaPliku ELSE DAB_Nazwa END + ',...' FROM CDN.DaneBinarneLinki DabLinki LEFT JOIN CDN.DaneBinarne Dab ON DabLinki.DBL_DabId = Dab.DAB_DABID WHERE DabLinki.DBL_TwrID = A.Twr_TwrId ORDER BY DBL_Lp)
	ELSE (SELECT CASE WHEN DabLinki.DBL_DabId IS NULL THEN DBL_NazwaPliku ELSE DAB_Nazwa END FROM CDN.DaneBinarneLinki DabLinki LEFT JOIN CDN.DaneBinarne Dab ON DabLinki.DBL_DabId = Dab.DAB_DABID WHERE DabLinki.DBL_TwrID = A.Twr_TwrId)
	END
))", "ZalacznikiNazwy");

            AddSystemKaucyjnyExpression();

            // Assigned after all expressions are registered. A rebuilt query then uses the given
            // time rather than the DateTime.Now default.
            date = time;
        }

        private string priceMandatoryFilter;
        /// <summary>
        /// The text is pasted directly after the ON condition of the CDN.TwrCeny join, so it must
        /// continue that condition, for example with an AND clause. Empty text keeps every price
        /// row of the item.
        /// </summary>
        public string PriceMandatoryFilter
        {
            get { return priceMandatoryFilter; }
            set
            {
                if (priceMandatoryFilter != value)
                {
                    priceMandatoryFilter = value;
                    RaiseSchemaChanged(true);
                }
            }
        }
        private bool czteremaMiejscami;
        private DateTime date;
        /// <summary>
        /// Only the day is used: GetFrom passes Date.Date. Stock is taken from the latest TwrIlosci
        /// row dated on or before that midnight.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                if (date != value)
                {
                    date = value;
                    RaiseSchemaChanged(true);
                }
            }
        }
        bool deposits;
        /// <summary>
        /// No schema change is raised here; the value reaches SQL only as a literal inside Twr_TypS
        /// when UpdateExpression runs.
        /// </summary>
        public bool Deposits
        {
            get { return deposits; }
            set { deposits = value; }
        }
        int price;
        /// <summary>
        /// Copied as a number into Twr_Wartosc by UpdateWartosc; the value 1 switches services to
        /// their cost. No schema change is raised, so UpdateExpression must follow a change.
        /// </summary>
        public int Price
        {
            get { return price; }
            set { price = value; }
        }
        int magazineId;
        /// <summary>
        /// Values above zero select stock rows of that warehouse. Zero or a negative value selects
        /// rows whose TwI_MagId is NULL.
        /// </summary>
        public int MagazineId
        {
            get { return magazineId; }
            set
            {
                if (value != magazineId)
                {
                    magazineId = value;
                    RaiseSchemaChanged(true);
                }
            }
        }
        string groupsCondition;
        public string GroupsCondition
        {
            get { return groupsCondition; }
            private set { groupsCondition = value; }
        }
        /// <summary>
        /// Passing refresh=false stores the condition without raising a schema change, so several
        /// conditions can be set before one refresh.
        /// </summary>
        public void SetGroupsCondition(string value, bool refresh)
        {
            if (GroupsCondition != value)
            {
                GroupsCondition = value;
                if (refresh)
                    RaiseSchemaChanged(true);
            }
        }
        string eanCondition;
        public string EANCondition
        {
            get { return eanCondition; }
            private set { eanCondition = value; }
        }
        /// <summary>
        /// Same contract as SetGroupsCondition. The text is appended raw to the FROM clause, so it
        /// must be valid SQL at that position.
        /// </summary>
        public void SetEANCondition(string value, bool refresh)
        {
            if (EANCondition != value)
            {
                EANCondition = value;
                if (refresh)
                    RaiseSchemaChanged(true);
            }
        }
        protected override string From
        {
            // The alias A is relied on by the expressions and joins, for example A.Twr_TwrId and
            // A.Twr_ESklepFantomID.
            get { return "CDN.Towary A "; }
        }

        /// <summary>
        /// Field names and the filter are lowercased so that the prefix tests below ignore case.
        /// Each prefix such as "twi_" or "kat_" adds its join only when needed. Any field
        /// containing "usr_" adds every conditional join, since such fields may reference any
        /// table.
        /// </summary>
        protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;
            StringBuilder fromBuilder = new StringBuilder(From);
            IList<string> selectValues = fieldNames.Select(s => s.ToLower()).ToList();
            string queryFilter = filterExpression;
            // Join choice follows the filter with the mandatory and dynamic parts already added,
            // so columns used only in those parts still get their tables.
            queryFilter = AppendMandatoryAndDynamicFilters(filterExpression);
            queryFilter = queryFilter.ToLower();
            // The group and EAN conditions are raw SQL fragments. They are appended right after
            // "CDN.Towary A", before any join.
            if (filtered && AllowAppendDynamicFilter)
            {
                fromBuilder.Append(GroupsCondition);
                fromBuilder.Append(EANCondition);
            }
            // Twr_Wartosc and StanZasobu need stock columns through their expressions, so they
            // trigger this join too.
            if (selectValues.Any(s => s.Contains("twi_")) || queryFilter.Contains("twi_") || selectValues.Any(s => s.Contains("twr_wartosc")) || selectValues.Any(s => s.Contains("stanzasobu")) || selectValues.Any(s => s.Contains("usr_")))
            {
                // The inner query picks, per item, the maximum TwI_Data not after the day, then
                // joins back on item, date and warehouse. Each item therefore gets at most that
                // one dated row, and items with no stock row keep NULLs from the outer join.
                if (magazineId > 0)
                {
                    fromBuilder.Append(string.Format(" left outer join\t( select il.twi_twrid, il.TwI_Data, il.TwI_Ilosc, il.TwI_Rezerwacje ,il.TwI_RezerwacjeZlecenia , il.TwI_Zamowienia , il.TwI_Braki,il.TwI_Wartosc, il.TwI_MagId  from  cdn.twrilosci il  inner  join (SELECT TwI_TwrId, max(TwI_Data) as [data] From CDN.TwrIlosci Where   TwI_MagId = {1} And TwI_Data <= {0} group by TwI_TwrId) as il_data on il.TwI_TwrId = il_data.TwI_TwrId and il.twi_data = il_data.data And IL.TwI_MagId = {1})  B on Twr_TwrId = b.TwI_TwrId ", Date.Date.ToSql(DataContext.ServerType), MagazineId));
                }
                else
                {
                    fromBuilder.Append(string.Format(" left outer join\t( select il.twi_twrid, il.TwI_Data, il.TwI_Ilosc, il.TwI_Rezerwacje ,il.TwI_RezerwacjeZlecenia , il.TwI_Zamowienia , il.TwI_Braki,il.TwI_Wartosc , il.TwI_MagId from  cdn.twrilosci il  inner  join (SELECT TwI_TwrId, max(TwI_Data) as [data] From CDN.TwrIlosci Where   TwI_MagId Is Null And TwI_Data <= {0} group by TwI_TwrId) as il_data on il.TwI_TwrId = il_data.TwI_TwrId and il.twi_data = il_data.data And IL.TwI_MagId is null)  B on Twr_TwrId = b.TwI_TwrId ", Date.Date.ToSql(DataContext.ServerType)));
                }
            }
            // TwrCenyZakView is joined through C, so purchase prices need the sales price join as
            // well. An item with several price rows produces one list row per price row unless
            // PriceMandatoryFilter narrows them.
            if (selectValues.Any(s => s.Contains("twc_")) || queryFilter.Contains("twc_") || selectValues.Any(s => s.Contains("twr_wartosc")) || selectValues.Any(s => s.Contains("twczv_")) || queryFilter.Contains("twczv_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(string.Format(@" LEFT OUTER JOIN CDN.TwrCeny C ON C.TwC_TwrID = A.Twr_TwrId {0} 
                                                LEFT OUTER JOIN CDN.TwrCenyZakView D ON D.TwCZV_TwrID = C.TwC_TwrID ", priceMandatoryFilter));
            }
            if (selectValues.Any(s => s.Contains("knt_")) || queryFilter.Contains("knt_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.Kontrahenci E ON E.Knt_KntId = A.Twr_KntId ");
            }
            // Two aliases over CDN.Kategorie: F for the sales category and G for the purchase
            // category, matching Kat_KodSzczegolS and Kat_KodSzczegolZ.
            if (selectValues.Any(s => s.Contains("kat_")) || queryFilter.Contains("kat_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.Kategorie F ON F.Kat_KatID = A.Twr_KatId 
                                  LEFT OUTER JOIN CDN.Kategorie G ON G.Kat_KatID = A.Twr_KatZakId ");
            }
            if (selectValues.Any(s => s.Contains("prd_")) || queryFilter.Contains("prd_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.Producenci H ON H.Prd_PrdId = A.Twr_PrdId ");
            }
            if (selectValues.Any(s => s.Contains("mrk_")) || queryFilter.Contains("mrk_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.Marki I ON I.Mrk_MrkId = A.Twr_MrkId ");
            }
            if (selectValues.Any(s => s.Contains("kcn_")) || queryFilter.Contains("kcn_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.KodyCn L ON L.KCN_KCNId = A.Twr_KCNId ");
            }
            // Both KV7 joins share one condition, because the KV7_Kod expression reads N and O
            // together.
            if (selectValues.Any(s => s.Contains("kv7_")) || queryFilter.Contains("kv7_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.KodyJPKV7 N ON A.Twr_KSeFKodGTU = N.KV7_KV7ID  ");
            }
            if (selectValues.Any(s => s.Contains("kv7_")) || queryFilter.Contains("kv7_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" LEFT OUTER JOIN CDN.KodyJPKV7 O ON A.Twr_KSeFProcedura = O.KV7_KV7ID  ");
            }
            // This join is unconditional because Twr_ESklepFantom reads K.Twr_FantomKod.
            fromBuilder.Append(@" LEFT OUTER JOIN (select Twr_TwrId AS TwrID,Twr_Kod as Twr_FantomKod from CDN.Towary )K on  K.TwrId = A.Twr_ESklepFantomID ");
            // Join M supplies the unit ratios used by StanZasobu. M.TwJZ_eSklepID = 0 limits it to
            // at most one unit row per item and unit.
            if (selectValues.Any(s => s.Contains("stanzasobu")) || queryFilter.Contains("twjz_") || selectValues.Any(s => s.Contains("usr_")))
            {
                fromBuilder.Append(@" left join CDN.TwrJMZ M on A.Twr_IloscMinJM = M.TwJZ_JM and A.Twr_Twrid = M.TwJZ_Twrid and M.TwJZ_eSklepID = 0 ");
            }
            return fromBuilder.ToString();
        }

        protected override string[] DefaultSorting
        {
            get { return new string[] { "Twr_Kod" }; }
        }

        /// <summary>
        /// Adds these columns after the base requirements, skipping names already present. Several
        /// computed expressions read them, such as Twr_TypS (Twr_Typ, Twr_Produkt, Twr_Kaucja) and
        /// Twr_Wartosc (Twr_KosztUslugiTyp).
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TwC_Typ");
            fields.AddIfNotContains("Twr_Typ");
            fields.AddIfNotContains("Twr_Kaucja");
            fields.AddIfNotContains("Twr_Produkt");
            fields.AddIfNotContains("Twr_KosztUslugiTyp");
            fields.AddIfNotContains("Twr_NieAktywny");
            fields.AddIfNotContains("TwC_TwCNumer");
            fields.AddIfNotContains("TwCZV_TwCNumer");
            fields.AddIfNotContains("Twr_Kod");
            fields.AddIfNotContains("Twr_Nazwa");
            fields.AddIfNotContains("Twr_GidNumer");
        }

        #region Expressions

        [Localizable(false)]
        void UpdateTwr_WartoscPLN()
        {
            StringBuilder plnExpressionBuilder = new StringBuilder("CASE ISNULL(TwC_Waluta, '') ");
            StringBuilder plnExpressionBuilder1 = new StringBuilder("CASE ISNULL(TwC_Waluta, '') ");

            foreach (KursWalutyStruct currencyExchange in KursyWalut)
            {
                plnExpressionBuilder.Append(" WHEN ");
                plnExpressionBuilder1.Append(" WHEN ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.SymbolWaluty, false));
                plnExpressionBuilder1.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.SymbolWaluty, false));
                // The unit price is multiplied by KursL/KursM, rounded to 4 or 2 places by the
                // item's own Twr_CenaZCzteremaMiejscami, then cast by the global setting. For
                // example, 10 at KursL 4.25 and KursM 1 gives 42.50.
                plnExpressionBuilder.Append(" THEN CONVERT" + "(DECIMAL(28," + (czteremaMiejscami ? "4" : "2") + "), round(CONVERT(DECIMAL(28, 4), ISNULL(TwC_Wartosc, 0) * ");
                // The total value multiplies price, quantity and rate with no round call; the
                // DECIMAL(28,2) cast alone sets the scale. For example, 10 × 3 × 4.25 gives
                // 127.50.
                plnExpressionBuilder1.Append(" THEN CONVERT(DECIMAL(28, 2), ISNULL(TwC_Wartosc, 0) * ISNULL(TwI_Ilosc, 0) * ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursL, false));
                plnExpressionBuilder1.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursL, false));
                plnExpressionBuilder.Append(" / ");
                plnExpressionBuilder1.Append(" / ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursM, false));
                plnExpressionBuilder1.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursM, false));
                plnExpressionBuilder.Append(")");
                plnExpressionBuilder1.Append(")");
                plnExpressionBuilder.Append(" ,case when Twr_CenaZCzteremaMiejscami = 1 then 4 else 2 end))");
            }

            plnExpressionBuilder.Append(" END");
            plnExpressionBuilder1.Append(" END");

            AddExpression(plnExpressionBuilder.ToString(), "Twr_WartoscPLN");
            AddExpression(plnExpressionBuilder1.ToString(), "Twr_WartoscCalosciPLN");
        }

        [Localizable(false)]
        void UpdateTwCZV_CenaZakPLN()
        {
            StringBuilder plnExpressionBuilder = new StringBuilder("CASE ISNULL(TwCZV_Waluta, '') ");

            foreach (KursWalutyStruct currencyExchange in KursyWalut)
            {
                plnExpressionBuilder.Append(" WHEN ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.SymbolWaluty, false));
                plnExpressionBuilder.Append(" THEN CONVERT(DECIMAL(28, " + (czteremaMiejscami ? "4" : "2") + "), round(CONVERT(DECIMAL(28, 4), ISNULL(TwCZV_Wartosc, 0) * ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursL, false));
                plnExpressionBuilder.Append(" / ");
                plnExpressionBuilder.Append(DataContext.FieldValueConverter.ConvertValue(currencyExchange.KursM, false));
                plnExpressionBuilder.Append(")");
                plnExpressionBuilder.Append(" ,case when Twr_CenaZCzteremaMiejscami = 1 then 4 else 2 end))");
            }

            plnExpressionBuilder.Append(" END");

            // The purchase-price ban overrides the built CASE with the constant 0.
            AddExpression(zakazCenyZak ? "0" : plnExpressionBuilder.ToString(), "TwCZV_CenaZakPLN");
        }

        bool zakazCenyZak;

        [Localizable(false)]
        public void UpdateWartosc()
        {
            StringBuilder wartoscExpressionBuilder = new StringBuilder("CASE WHEN ");
            wartoscExpressionBuilder.Append(Price);
            wartoscExpressionBuilder.Append(" = 1 THEN CASE WHEN Twr_Typ = ");
            wartoscExpressionBuilder.Append((int)TwrTyp.Usluga);
            wartoscExpressionBuilder.Append(" THEN CASE Twr_KosztUslugiTyp WHEN ");
            wartoscExpressionBuilder.Append((int)KosztUslugiTyp.Waluta);
            wartoscExpressionBuilder.Append(" THEN Twr_KosztUslugiWal WHEN ");
            wartoscExpressionBuilder.Append((int)KosztUslugiTyp.Brak);
            wartoscExpressionBuilder.Append(" THEN 0 END END ELSE TwC_Wartosc END");

            AddExpression(wartoscExpressionBuilder.ToString(), "Twr_Wartosc");
        }

        [Localizable(false)]
        void UpdateTwr_TypS()
        {
            StringBuilder typSExpressionBuilder = new StringBuilder("CASE Twr_Typ WHEN ");
            typSExpressionBuilder.Append((int)TwrTyp.Usluga);
            typSExpressionBuilder.Append(" THEN CASE Twr_Produkt WHEN ");
            typSExpressionBuilder.Append((int)TwrProd.Sprzedaz);
            typSExpressionBuilder.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            typSExpressionBuilder.Append(Convert.ToInt32(Deposits));
            typSExpressionBuilder.Append(" = 1 THEN 'UPO' ELSE 'UP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            typSExpressionBuilder.Append(Convert.ToInt32(Deposits));
            typSExpressionBuilder.Append(" = 1 THEN 'UZO' ELSE 'UZ' END END WHEN ");
            typSExpressionBuilder.Append((int)TwrTyp.Towar);
            typSExpressionBuilder.Append(" THEN CASE Twr_Produkt WHEN ");
            typSExpressionBuilder.Append((int)TwrProd.Sprzedaz);
            typSExpressionBuilder.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            typSExpressionBuilder.Append(Convert.ToInt32(Deposits));
            typSExpressionBuilder.Append(" = 1 THEN 'TPO' ELSE 'TP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            typSExpressionBuilder.Append(Convert.ToInt32(Deposits));
            typSExpressionBuilder.Append(" = 1 THEN 'TZO' ELSE 'TZ' END END END");

            AddExpression(typSExpressionBuilder.ToString(), "Twr_TypS");
        }

        void UpdateTwC_Waluta()
        {
            // Fills in SystemCurrencySymbol, as a SQL literal from the value converter, for price
            // rows with no currency.
            AddExpression(string.Format("CASE WHEN ISNULL(TwC_Waluta, '') = '' THEN {0} ELSE TwC_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TwC_Waluta");
        }

        [Localizable(false)]
        void UpdateTwr_StawkaVAT()
        {
            object decimalSeparator = DataContext.FieldValueConverter.ConvertValue(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, false);
            StringBuilder vatExpressionBuilder = new StringBuilder("CASE Twr_Flaga WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.Zwolniona);
            vatExpressionBuilder.Append(" THEN 'ZW' WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.NiePodlega);
            vatExpressionBuilder.Append(" THEN 'NP' WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.Normalna);
            vatExpressionBuilder.Append(" THEN CASE WHEN Twr_Stawka < 10 THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + '  %' ELSE REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + ' %' END WHEN ");
            // The reverse-charge branch writes '~%' directly after the number.
            vatExpressionBuilder.Append((int)FlagaPodatkowa.OdwrotneObciazenie);
            vatExpressionBuilder.Append(" THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + '~%' END");

            AddExpression(vatExpressionBuilder.ToString(), "Twr_StawkaVAT");
        }

        [Localizable(false)]
        void UpdateTwr_StawkaZakVAT()
        {
            object decimalSeparator = DataContext.FieldValueConverter.ConvertValue(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, false);
            StringBuilder vatExpressionBuilder = new StringBuilder("CASE Twr_FlagaZak WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.Zwolniona);
            vatExpressionBuilder.Append(" THEN 'ZW' WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.NiePodlega);
            vatExpressionBuilder.Append(" THEN 'NP' WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.Normalna);
            vatExpressionBuilder.Append(" THEN CASE WHEN Twr_StawkaZak < 10 THEN REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + '  %' ELSE REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + ' %' END WHEN ");
            vatExpressionBuilder.Append((int)FlagaPodatkowa.OdwrotneObciazenie);
            vatExpressionBuilder.Append(" THEN REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            vatExpressionBuilder.Append(decimalSeparator);
            vatExpressionBuilder.Append(") + '~%' END");

            AddExpression(vatExpressionBuilder.ToString(), "Twr_StawkaZakVAT");
        }

        /// <summary>
        /// Rebuilds every expression that embeds a C# value (currency rates, system currency,
        /// Price, Deposits, ban flag) inside one Begin/EndSchemaUpdate pair, so the replacements
        /// are applied as one schema update.
        /// </summary>
        public void UpdateExpression()
        {
            BeginSchemaUpdate();
            UpdateTwC_Waluta();
            UpdateTwr_WartoscPLN();
            UpdateTwCZV_CenaZakPLN();
            UpdateTwr_TypS();
            UpdateWartosc();
            UpdateTwr_StawkaVAT();
            UpdateTwr_StawkaZakVAT();
            EndSchemaUpdate(false);
        }
        /// <summary>
        /// Returns the localized Yes text for Twr_SystemKaucyjny = 1 and the No text for 0 when
        /// Twr_Kaucja = 1. Every other row gets an empty string.
        /// </summary>
        private void AddSystemKaucyjnyExpression()
        {
            AddExpression(string.Format(
                "case when Twr_SystemKaucyjny = 1 then {0} " +
                "when Twr_SystemKaucyjny = 0 AND Twr_Kaucja = 1 then {1} else '' end",
                Properties.Resources.YesNoString_Yes.ToSql(), Properties.Resources.YesNoString_No.ToSql()
            ), "SystemKaucyjny");
        }
        #endregion
    }
}
