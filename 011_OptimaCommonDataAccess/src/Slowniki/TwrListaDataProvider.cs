/*
 * Serves as the list data source for goods and services read from CDN.Towary (alias A), exposing
 * raw columns and SQL-computed columns such as the type code, the value, the PLN value, the VAT
 * rates and the attachments. The constructor registers fixed columns and expressions. GetFrom
 * builds the FROM clause on each query and adds a LEFT JOIN only when a requested field or the
 * filter mentions that table's column prefix. UpdateExpression rebuilds the expressions that
 * depend on Price, Deposits, KursyWalut and SystemCurrencySymbol, so those members must be set
 * before it is called. Changing PriceMandatoryFilter, or a group or EAN condition with refresh,
 * raises a schema change.
 */
using Optima.Common.DataAccess.Slowniki.Entities;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
namespace Optima.Common.DataAccess.Slowniki
{
    public class TwrListaDataProvider : ListDataProviderBaseWithResourceAttributesExpressions
    {
        /// <summary>
        /// Read once from configuration in the constructor; it chooses DECIMAL scale 4 or 2 for
        /// TwC_Wartosc and TwC_WartoscPLN.
        /// </summary>
        bool priceWithFourFractionDigits;
        /// <summary>
        /// Appended verbatim after the TwrCeny join's ON condition, so it must read as a
        /// continuation of that condition; when empty, prices are joined on the product id alone.
        /// </summary>
        string priceMandatoryFilter;

        /// <summary>
        /// Used by UpdateWaluta as the currency shown when a price has no currency; it must be set
        /// before UpdateExpression.
        /// </summary>
        public string SystemCurrencySymbol;
        
        /// <summary>
        /// Both this and eANCondition are appended raw right after "CDN.Towary A " in GetFrom, so
        /// they must be valid FROM-clause text.
        /// </summary>
        string groupsCondition;
        string eANCondition;               
        bool deposits;
        /// <summary>
        /// Only the value 1 switches Twr_Wartosc from TwC_Wartosc to the service-cost branch in
        /// UpdateWartosc.
        /// </summary>
        int price;
        /// <summary>
        /// Each entry becomes one WHEN branch of TwC_WartoscPLN; a currency missing from the list
        /// gives NULL there.
        /// </summary>
        public List<KursWalutyStruct> KursyWalut;

        public TwrListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            priceMandatoryFilter = String.Empty;
            SystemCurrencySymbol = String.Empty;
            groupsCondition = String.Empty;
            eANCondition = String.Empty;
            KursyWalut = new List<KursWalutyStruct>();

            KeyField = "Twr_TwrId";
            // The TwC_ columns and the aliased Knt_, Prd_, Mrk_ and KCN_ columns resolve only
            // because GetFrom adds the matching join whenever such a field is requested.
            AddFields("Twr_Typ", "Twr_Produkt", "Twr_Kod", "Twr_NumerKat", "Twr_EAN", "Twr_SWW",
                "Twr_Nazwa", "Twr_TwGGIDNumer", "Twr_JM", "Twr_JMZ", "Twr_KodDostawcy", "Twr_Opis",
                "Twr_Kategoria", "Twr_KategoriaZak", "Twr_KosztUslugiTyp", "Twr_KosztUslugi",
                "Twr_KosztUslugiWal", "Twr_NieAktywny", "Twr_Kaucja", "Twr_Flaga", "Twr_FlagaZak",
                "Twr_IloscMin", "Twr_IloscMax", "Twr_IloscZam", "TwC_TwCID", "TwC_TwrID",
                "TwC_TwCNumer", "TwC_Typ", "TwC_Wartosc", "TwC_Aktualizacja", "TwC_Zaokraglenie",
                "TwC_Marza", "TwC_MarzaWStu", "TwC_Offset", "TwC_TwrTyp", "TwC_TwrFirma", "Twr_KosztKGO",
                "TwC_TwrNumer", "TwC_TwrLp",
                // Aliasy
                "Knt_Kod", "Prd_Kod", "Mrk_Nazwa", "KCN_Kod");
            // Jeszcze przed przypisaniem ustawienia o cenie (important!)
            AddExpression("D.Kat_KodSzczegol", "Kat_KodSzczegolS");
            // Kat_KodSzczegolS and Kat_KodSzczegolZ read the same column from two category joins,
            // D on Twr_KatId and E on Twr_KatZakId.
            AddExpression("E.Kat_KodSzczegol", "Kat_KodSzczegolZ");
            // Joins the codes from both KV7 joins with "; " when both exist, e.g. X and Y give "X;
            // Y"; with one code it returns that code, and with none it returns an empty string.
            AddExpression("CASE WHEN M.KV7_Kod IS NOT NULL AND N.KV7_Kod IS NOT NULL" +
                        " THEN M.KV7_Kod + '; ' + N.KV7_Kod WHEN M.KV7_Kod IS NOT NULL" +
                        " THEN M.KV7_Kod WHEN N.KV7_Kod IS NOT NULL" +
                        " THEN N.KV7_Kod ELSE '' END", "KV7_Kod");

            AddExpression("case when isnull(Twr_esklep,0) = 1 then 'Tak' else 'Nie' end", "Twr_iSklep");
            // A null or zero fantom id shows the product's own code; otherwise it shows the
            // fantom's code from the K join, which GetFrom always appends.
            AddExpression("case when isnull(A.Twr_ESklepFantomID,0) = 0 then A.Twr_Kod else K.Twr_FantomKod end", "Twr_ESklepFantom");

            // FOR XML PATH('') concatenates one entry per link in DBL_Lp order, each being
            // DBL_DabId when set, else DBL_Sciezka, followed by a comma; ids 5 and 7 give "5,7,",
            // and no links give NULL.
            AddExpression("(SELECT CASE WHEN DBL_DabId IS NULL THEN DBL_Sciezka ELSE CAST(DBL_DabId AS NVARCHAR(MAX)) END + ',' FROM CDN.DaneBinarneLinki DabLinki WHERE DabLinki.DBL_TwrID = A.Twr_TwrId ORDER BY DBL_Lp FOR XML PATH(''))", "ZalacznikiDane");

            // With more than one link, the first name in DBL_Lp order followed by ",..." is shown;
            // with exactly one, that name is shown; with none, the subquery yields NULL. Each name
            // is DAB_Nazwa for binary links, else DBL_NazwaPliku.
            AddExpression("(SELECT	(CASE WHEN (SELECT COUNT(*) FROM CDN.DaneBinarneLinki DabLinki WHERE DabLinki.DBL_TwrID = A.Twr_TwrId) > 1	THEN (SELECT TOP 1 CASE WHEN DabLinki.DBL_DabId IS NULL THEN DBL_NazwaPliku ELSE DAB_Nazwa END + ',...' FROM CDN.DaneBinarneLinki DabLinki LEFT JOIN CDN.DaneBinarne Dab ON DabLinki.DBL_DabId = Dab.DAB_DABID WHERE DabLinki.DBL_TwrID = A.Twr_TwrId ORDER BY DBL_Lp)	ELSE (SELECT CASE WHEN DabLinki.DBL_DabId IS NULL THEN DBL_NazwaPliku ELSE DAB_Nazwa END FROM CDN.DaneBinarneLinki DabLinki LEFT JOIN CDN.DaneBinarne Dab ON DabLinki.DBL_DabId = Dab.DAB_DABID WHERE DabLinki.DBL_TwrID = A.Twr_TwrId)	END ))", "ZalacznikiNazwy");

            // This must run before the next line, which bakes the chosen scale into the
            // TwC_Wartosc expression; a later change to the flag does not rebuild it.
            PriceWithFourFractionDigits = Context.ConfigAccess.GetBoolValue("CenaZCzteremaMiejscami");
            // Replaces the raw TwC_Wartosc column with a converted value, so a product without a
            // price row shows 0 instead of NULL.
            AddExpression("CONVERT(DECIMAL(28," + (PriceWithFourFractionDigits ? "4" : "2") + "), ISNULL(TwC_Wartosc, 0))", "TwC_Wartosc");
            
            DeclareCustomFields(new[] { "Waluta" });
            // The resource strings are turned into SQL literals; Twr_SystemKaucyjny 1 gives the
            // localized "yes", 0 with Twr_Kaucja 1 gives "no", and any other case gives an empty
            // string.
            AddExpression(string.Format("case when Twr_SystemKaucyjny = 1 then {0} when Twr_SystemKaucyjny = 0 AND Twr_Kaucja = 1 then {1} else '' end", Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes.ToSql(), Optima.Common.DataAccess.Properties.Resources.YesNoString_No.ToSql()), "SystemKaucyjny");
        }

        /// <summary>
        /// Pobiera lub ustawia, czy ceny mają cztery miejsca po przecinku
        /// </summary>
        bool PriceWithFourFractionDigits
        {
            get { return priceWithFourFractionDigits; }
            set { priceWithFourFractionDigits = value; }
        }
    
        /// <summary>
        /// Pobiera lub ustawia warunek wymagany do pobrania odpowiedniej ceny z tabeli CDN.TwrCeny
        /// </summary>
        public string PriceMandatoryFilter
        {
            get
            {
                return priceMandatoryFilter;
            }
            set
            {
                // The comparison avoids a schema-change notification when the same filter is
                // assigned again.
                if (priceMandatoryFilter != value)
                {
                    priceMandatoryFilter = value;
                    RaiseSchemaChanged(true);
                }
            }
        }

        /// <summary>
        /// Pobiera warunki filtracji towarów po grupach
        /// </summary>
        public string GroupsCondition
        {
            get { return groupsCondition; }
            private set { groupsCondition = value; }
        }

        /// <summary>
        /// Pobiera warunki filtracji towarów po kodach EAN
        /// </summary>
        public string EANCondition
        {
            get { return eANCondition; }
            private set { eANCondition = value; }
        }

        /// <summary>
        /// Ustawia warunki filtracji na towarach po grupach
        /// </summary>
        /// <param name="value">Warunki</param>
        /// <param name="refresh">Wymuszenie odswiezenia schematu</param>
        public void SetGroupsCondition(string value, bool refresh)
        {
            // Passing refresh false lets a caller set several conditions and raise the schema
            // change once at the end; the new value is stored either way.
            if (GroupsCondition != value)
            {
                GroupsCondition = value;
                if (refresh)
                {
                    RaiseSchemaChanged(true);
                }
            }
        }

        /// <summary>
        /// Ustawia warunki filtracji na towarach po kodach EAN
        /// </summary>
        /// <param name="value">Warunki</param>
        /// <param name="refresh">Wymuszenie odswiezenia schematu</param>
        public void SetEANCondition(string value, bool refresh)
        {
            if (this.EANCondition != value)
            {
                this.EANCondition = value;
                if (refresh)
                {
                    this.RaiseSchemaChanged(true);
                }
            }
        }

        /// <summary>
        /// Pobiera kolumny sortowania domyślnego
        /// </summary>
        protected override string[]  DefaultSorting
        {
            // Rows sort by product code unless another sort is given.
            get { return new[] { "Twr_Kod" }; }
        }

        /// <summary>
        /// Pobiera lub ustawia, czy uwzględniać kaucje
        /// </summary>
        public bool Deposits
        {
            get { return deposits; }
            set { deposits = value; }
        }

        /// <summary>
        /// Pobiera lub ustawia wartość definiujący rodzaj ceny 
        /// </summary>
        public int Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// Klauzula From
        /// </summary>
        protected override string From
        {
            // Alias A is what every join and expression in this class refers to.
            get { return "CDN.Towary A "; }
        }

        /// <summary>
        /// Sklada klauzule <see cref="From" />
        /// </summary>
        /// <returns>Klauzula <see cref="From" /></returns>
        protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;

            var fromBuilder = new StringBuilder(From);
            // The filter is lowercased with the mandatory and dynamic parts included, so the
            // prefix checks below also see columns that are used only in filtering.
            string filter = AppendMandatoryAndDynamicFilters(filterExpression).ToLower();

            var fields = fieldNames.Select(s => s.ToLower()).ToList();

            // Group and EAN conditions go in only for filtered queries where dynamic filters are
            // allowed.
            if (filtered && AllowAppendDynamicFilter)
            {
                fromBuilder.Append(GroupsCondition);
                fromBuilder.Append(EANCondition);
            }

            // Prices are joined for any twc_ field or filter term, or for Twr_Wartosc, whose
            // expression uses TwC_Wartosc. Any usr_ field forces every optional join, as here and
            // in each check below. For example, fields Twr_Kod and Knt_Kod with an empty filter
            // add only the Kontrahenci join plus K.
            if (fields.Any(s => s.Contains("twc_")) || fields.Any(s => s.Contains("twr_wartosc")) || filter.Contains("twc_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(string.Format(" LEFT OUTER JOIN CDN.TwrCeny B ON B.TwC_TwrID = A.Twr_TwrId {0} ", priceMandatoryFilter));

            if (fields.Any(s => s.Contains("knt_")) || filter.Contains("knt_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.Kontrahenci C ON C.Knt_KntId = A.Twr_KntId " +
                    "");
            
            // Both category joins go in together because the S and Z category expressions need D
            // and E respectively.
            if (fields.Any(s => s.Contains("kat_")) || filter.Contains("kat_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.Kategorie D ON D.Kat_KatID = A.Twr_KatId " +
                                   "                                  LEFT OUTER JOIN CDN.Kategorie E ON E.Kat_KatID = A.Twr_KatZakId ");

            if (fields.Any(s => s.Contains("prd_")) || filter.Contains("prd_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.Producenci F ON F.Prd_PrdId = A.Twr_PrdId " +
                    "");
            
            if (fields.Any(s => s.Contains("mrk_")) || filter.Contains("mrk_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.Marki G ON G.Mrk_MrkId = A.Twr_MrkId ");
            
            if (fields.Any(s => s.Contains("kcn_")) || filter.Contains("kcn_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.KodyCn L ON L.KCN_KCNId = A.Twr_KCNId ");
            
            // This join and the next share one condition because the KV7_Kod expression reads both
            // M and N.
            if (fields.Any(s => s.Contains("kv7_")) || filter.Contains("kv7_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.KodyJPKV7 M ON A.Twr_KSeFKodGTU = M.KV7_KV7ID  " +
                    "");
            
            if (fields.Any(s => s.Contains("kv7_")) || filter.Contains("kv7_") || fields.Any(s => s.Contains("usr_")))
                fromBuilder.Append(" LEFT OUTER JOIN CDN.KodyJPKV7 N ON A.Twr_KSeFProcedura = N.KV7_KV7ID  " +
                    "");
            
            // Added unconditionally because the Twr_ESklepFantom expression always references K.
            fromBuilder.Append("" +
                               " LEFT OUTER JOIN (select Twr_TwrId AS TwrID,Twr_Kod as Twr_FantomKod from CDN.Towary )K on  K.TwrId = A.Twr_ESklepFantomID ");

            return fromBuilder.ToString();
        }

        /// <summary>
        /// Aktualizuje kolumny wymagane przez wyrażenia
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // These columns are fetched even when not displayed, because the computed expressions
            // and the base class read them.
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("Twr_TwGGIDNumer");
            fields.AddIfNotContains("TwC_Typ");
            fields.AddIfNotContains("Twr_Typ");
            fields.AddIfNotContains("Twr_Kaucja");
            fields.AddIfNotContains("Twr_Produkt");
            fields.AddIfNotContains("TwC_TwCNumer");
            fields.AddIfNotContains("Twr_KosztUslugiTyp");
            fields.AddIfNotContains("Twr_NieAktywny");
            fields.AddIfNotContains("Twr_Flaga");
            fields.AddIfNotContains("Twr_Kod");
        }

        /// <summary>
        /// Aktualizuje wyrazenie decydujace o wartosci towaru
        /// </summary>
        [Localizable(false)]
        public void UpdateWartosc()
        {
            // Price is embedded as a literal. With Price 1, a service takes Twr_KosztUslugiWal
            // when its cost type is the currency type, and 0 when its cost type is Brak. Any other
            // cost type, or any non-service with Price 1, yields NULL from the inner CASE. Any
            // other Price yields TwC_Wartosc.
            var builder = new StringBuilder("CASE WHEN ");
            builder.Append(Price);
            builder.Append(" = 1 THEN CASE WHEN Twr_Typ = ");
            builder.Append((int)TwrTyp.Usluga);
            builder.Append(" THEN CASE Twr_KosztUslugiTyp WHEN ");
            builder.Append((int)KosztUslugiTyp.Waluta);
            builder.Append(" THEN Twr_KosztUslugiWal WHEN ");
            builder.Append((int)KosztUslugiTyp.Brak);
            builder.Append(" THEN 0 END END ELSE TwC_Wartosc END");
            AddExpression(builder.ToString(), "Twr_Wartosc");
        }

        /// <summary>
        /// Aktualizuje wyrazenie decydujace o typie towaru
        /// </summary>
        [Localizable(false)]
        void UpdateTypS()
        {
            // The code is U for a service or T for goods, then P when Twr_Produkt is Sprzedaz or Z
            // otherwise, and ends in O when Twr_Kaucja is 1 and Deposits is true. Goods for sale
            // with a deposit give "TPO" with Deposits true and "TP" with it false; any other
            // Twr_Typ gives NULL.
            var builder = new StringBuilder("CASE Twr_Typ WHEN ");
            builder.Append((int)TwrTyp.Usluga);
            builder.Append(" THEN CASE Twr_Produkt WHEN ");
            builder.Append((int)TwrProd.Sprzedaz);
            builder.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            builder.Append(Convert.ToInt32(Deposits));
            builder.Append(" = 1 THEN 'UPO' ELSE 'UP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            builder.Append(Convert.ToInt32(Deposits));
            builder.Append(" = 1 THEN 'UZO' ELSE 'UZ' END END WHEN ");
            builder.Append((int)TwrTyp.Towar);
            builder.Append(" THEN CASE Twr_Produkt WHEN ");
            builder.Append((int)TwrProd.Sprzedaz);
            builder.Append(" THEN CASE WHEN Twr_Kaucja = 1 AND ");
            builder.Append(Convert.ToInt32(Deposits));
            builder.Append(" = 1 THEN 'TPO' ELSE 'TP' END ELSE CASE WHEN Twr_Kaucja = 1 AND ");
            builder.Append(Convert.ToInt32(Deposits));
            builder.Append(" = 1 THEN 'TZO' ELSE 'TZ' END END END");
            AddExpression(builder.ToString(), "Twr_TypS");
        }

        /// <summary>
        /// Aktualizuje wyrazenie decydujace o waluce towaru
        /// </summary>
        [Localizable(false)]
        void UpdateTwr_WartoscPLN()
        {
            // For each listed currency the value is TwC_Wartosc * KursL / KursM, rounded to 4 or 2
            // places per the product's Twr_CenaZCzteremaMiejscami flag and then cast to the global
            // scale. A price of 10 at KursL 4.5 and KursM 1 gives 45.00 at scale 2. The rates go
            // through FieldValueConverter to become SQL literals.
            var builder = new StringBuilder("CASE TwC_Waluta ");

            foreach (var item in KursyWalut)
            {
                builder.Append(" WHEN ");
                builder.Append(DataContext.FieldValueConverter.ConvertValue(item.SymbolWaluty));
                builder.Append(" THEN CONVERT(DECIMAL(28, " + (PriceWithFourFractionDigits ? "4" : "2") + "), round(TwC_Wartosc * ");
                builder.Append(DataContext.FieldValueConverter.ConvertValue(item.KursL));
                builder.Append(" / ");
                builder.Append(DataContext.FieldValueConverter.ConvertValue(item.KursM));
                builder.Append(" ,case when Twr_CenaZCzteremaMiejscami = 1 then 4 else 2 end))");
            }

            builder.Append(" END");

            AddExpression(builder.ToString(), "TwC_WartoscPLN");
        }

        /// <summary>
        /// Ustawia walutę, jeśli nie ma żadnej waluty w Towarze
        /// </summary>
        void UpdateWaluta()
        {
            var expressionBuilder = new StringBuilder();
            // A null or empty price currency is shown as SystemCurrencySymbol, passed as a SQL
            // literal.
            expressionBuilder.AppendFormat("CASE WHEN ISNULL(TwC_Waluta, '') = '' THEN {0} ELSE Twc_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol));
            AddExpression(expressionBuilder.ToString(), "TwC_Waluta");
        }

        /// <summary>
        /// Aktualizuje wyrażenie odpowiedzialne za stawkę VAT
        /// </summary>
        [Localizable(false)]
        void UpdateStawka()
        {
            // The current culture's decimal separator, as a SQL literal, replaces the '.' in the
            // cast rate text, so under a comma culture 23.00 shows as "23,00 %".
            var ignoradString =
                DataContext.FieldValueConverter.ConvertValue(
                    CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            
            var builder = new StringBuilder("CASE Twr_Flaga WHEN ");
            builder.Append((int)FlagaPodatkowa.Zwolniona);
            builder.Append(" THEN 'ZW' WHEN ");
            builder.Append((int)FlagaPodatkowa.NiePodlega);
            builder.Append(" THEN 'NP' WHEN ");
            builder.Append((int)FlagaPodatkowa.Normalna);
            // Rates under 10 get one more space before "%" than larger rates. Exempt items show
            // ZW, not-subject items show NP, reverse charge shows the rate with "~%", and any
            // other flag gives NULL.
            builder.Append(" THEN CASE WHEN Twr_Stawka < 10 THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + '  %' ELSE REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + ' %' END WHEN ");
            builder.Append((int)FlagaPodatkowa.OdwrotneObciazenie);
            builder.Append(" THEN REPLACE(CAST(Twr_Stawka as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + '~%' END");
            
            AddExpression(builder.ToString(), "Twr_StawkaVAT");
        }
        
        /// <summary>
        /// Aktualizuje wyrażenie odpowiedzialne za stawkę VAT zakupu
        /// </summary>
        [Localizable(false)]
        void UpdateStawkaZakupu()
        {
            // This mirrors UpdateStawka for purchases, using Twr_FlagaZak and Twr_StawkaZak and
            // the same formatting rules.
            var ignoradString =
                DataContext.FieldValueConverter.ConvertValue(
                    CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            
            var builder = new StringBuilder("CASE Twr_FlagaZak WHEN ");
            builder.Append((int)FlagaPodatkowa.Zwolniona);
            builder.Append(" THEN 'ZW' WHEN ");
            builder.Append((int)FlagaPodatkowa.NiePodlega);
            builder.Append(" THEN 'NP' WHEN ");
            builder.Append((int)FlagaPodatkowa.Normalna);
            builder.Append(" THEN CASE WHEN Twr_StawkaZak < 10 THEN REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + '  %' ELSE REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + ' %' END WHEN ");
            builder.Append((int)FlagaPodatkowa.OdwrotneObciazenie);
            builder.Append(" THEN REPLACE(CAST(Twr_StawkaZak as varchar(7)), '.', ");
            builder.Append(ignoradString);
            builder.Append(") + '~%' END");
            
            AddExpression(builder.ToString(), "Twr_StawkaZakVAT");
        }

        /// <summary>
        /// Aktualizuje wyrażenia kalkulowane
        /// </summary>
        public void UpdateExpression()
        {
            // The Update calls only register expressions built from the current parameter values;
            // Begin/EndSchemaUpdate wrap them as one schema update.
            BeginSchemaUpdate();
            UpdateWaluta();
            UpdateTwr_WartoscPLN();
            UpdateTypS();
            UpdateWartosc();
            UpdateStawka();
            UpdateStawkaZakupu();
            EndSchemaUpdate(false);
        }

        /// <summary>
        /// Zastępuje wszystkie nazwy pól w podanym wyrażeniu nazwami kalkulowanymi
        /// </summary>
        public string ReplaceFieldNames(string expression)
        {
            // Exposes the base replacement publicly so callers can rewrite field names in their
            // own expressions into the computed SQL registered here.
            return ReplaceFieldNamesWithExpressions(expression);
        }
    }
}
