/*
 * Builds the SQL source for a VAT-UE list of VAT register documents and for a simpler lookup list
 * of the same documents. The caller first calls UpdateFilter, which turns its numeric options into
 * a condition stored in Where. GetFrom later places Where inside a grouped subquery that sums
 * CDN.VatTab amounts per document and inner-joins the result back. As a result, only documents
 * with matching rows are listed, and Netto and VAT total only those rows.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    #region Dostęp do danych

    public class VaNListaVatUEDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Reads the setting valid on the first day of the given month; a month outside 1..12 makes
        /// the DateTime constructor throw.
        /// </summary>
        private int GetOkresDeklaracjiVatUE(int year, int month)
        {
            return Context.ConfigAccess.GetDefaultIntValue("\\Firma\\Księgowość\\Deklaracje\\Deklaracje VAT-UE składane", new DateTime(year, month, 1));
        }

        public VaNListaVatUEDataProvider(IDataContext dataContext, int typRejestru)
            : base(dataContext)
        {
            KeyField = "VaN_VaNId";

            // Pola które mają się wyświetlić w polach kontrolki.
            AddFields("VaN_Lp", "VaN_DataZap", "VaN_Dokument", "VaN_IdentKsieg",
                "VaN_KntNazwa1", "VaN_IdentKsieg", "VaN_Kategoria",
                "Rozliczono", "Netto", "VAT", "VaN_Rejestr", "VaN_Typ", "VaN_DeklRokMies", "VaN_KpRID", "VaN_RycID", "VaN_DekID",
                "VaN_KntNipE", "VaN_KntNipKraj", "VaN_Pesel", "Zak_Symbol");

            // Both dates are NULL unless van_metodakasowa is 0, and the deduction date also needs
            // VaN_Typ 1.
            AddExpression("case van_metodakasowa when 0 then VaN_DataObowiazkuPodatkowego else NULL end", "VaN_DataObowiazkuPodatkowego");
            AddExpression("case when van_metodakasowa = 0 and VaN_Typ=1 then VaN_DataPrawaOdliczenia else NULL end", "VaN_DataPrawaOdliczenia");
            // Netto and VAT come from subquery D built in GetFrom, not from VatNag.
            AddExpression("Netto+VAT", "Brutto");
            // Netto i VAT rozliczone wyliczane z pozycji na vatach
            AddExpression(VaNListaDataProvider.RozliczonoExpression("VaN"), "Rozliczono");
        }


        /// <summary>
        /// Condition from the last UpdateFilter call; while it is empty, the subquery is
        /// unfiltered.
        /// </summary>
        public string Where { get; private set; } = "";


        #region Metody publiczne
        public void UpdateSchema()
        {
            RaiseSchemaChanged(true);
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Sorting columns must be selected, so each one is added without duplicates.
            foreach (var sortfield in DefaultSorting)
            {
                fields.AddIfNotContains(sortfield);
            }
            // Wymagane do MagnesJoin
            fields.AddIfNotContains("VaN_Dokument");
            fields.AddIfNotContains("VaN_DekID");
            fields.AddIfNotContains("VaN_KPRID");
            fields.AddIfNotContains("VaN_RycID");
            fields.AddIfNotContains("VaN_Pesel");
        }
        #endregion

        #region Implementacja metod klasy bazowej
        protected override string From
        {
            get { return "CDN.VatNag A LEFT OUTER JOIN CDN.FormyPlatnosci B ON A.VAN_Fplid = B.FPL_Fplid LEFT OUTER JOIN CDN.Kategorie C ON A.VAN_Katid = C.KAT_Katid LEFT OUTER JOIN CDN.Zaklady Z ON A.VaN_ZakID = Z.Zak_ZakID "; }
        }

        /// <summary>
        /// Filtering inside the subquery lets Where use VatTab columns such as VaT_RodzajZakupu.
        /// Without VatTab conditions, a document with no VatTab rows still forms one group, and
        /// ISNULL turns its sums into 0. Where is applied only when AllowAppendDynamicFilter is
        /// true.
        /// </summary>
        protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;
            return dataContext.From(From).Join(
                dataContext.Query
                    .Select("VaN_VaNId As D_Id, ISNULL(SUM(VaT_NettoDoVAT),0) AS Netto, ISNULL(SUM(VaT_VatDoVAT),0) AS VAT")
                    .From(
                        dataContext.From(From)
                        .Join("CDN.VatTab", JoinType.LeftOuter).OnEquals("VaN_VaNId", "VaT_VaNId")
                        .ToString())
                        .Where(AllowAppendDynamicFilter ? Where : "")
                        .GroupBy("VaN_VaNId")
                        .ToStringWithParenthesis(),
                        "D", JoinType.Inner)
                        .OnEquals("A", "VaN_VaNId", string.Empty, "D_Id")
                .ToString();
        }

        /// <summary>
        /// The final key column gives rows that are equal on every other column a fixed order.
        /// </summary>
        protected override string[] DefaultSorting
        {
            get { return new[] { "VaN_Typ", "VaN_DeklRokMies", "VaN_DataZap", "VaN_Rejestr", "VaN_Lp", "VaN_VaNID" }; }
        }

        /// <summary>
        /// lEkrTyp 1 appends VaN_Export IN (3,4) and lEkrTyp 2 appends IN (3,4,8,6,7,9); any other
        /// value appends neither.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private IFilterBuilder GetFiltrRodzajuTransakcji(int lEkrTyp)
        {
            return
                dataContext.Where
                    .In("VaN_Export", new object[] { 3, 4 }, AppendIf.IsTrue, lEkrTyp == 1)
                    .And
                    .In("VaN_Export", new object[] { 3, 4, 8, 6, 7, 9 }, AppendIf.IsTrue, lEkrTyp == 2);
        }


        /// <summary>
        /// Dostosowuje filtr
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public void UpdateFilter(int lEkrTyp, bool bNieokreslony, int lEkrDokumentyVATUE, int rodzajTransakcjiUE, int typDokumentow, int rodzajZakupowSprzedazy, string rejestr, int VUE_lRok, int VUE_lMiesiac, int VUE_Kwartal, int VUE_ZakID)
        {
            // rejestr must not be null because its Length is read below. lRokMies is a configured
            // setting, not a period; its value 2 switches on quarterly ranges.
            int lRokMies = GetOkresDeklaracjiVatUE(VUE_lRok, VUE_lMiesiac);
            // Each AppendIf.IsTrue part is added only when its flag is true. When bNieokreslony is
            // set, the list keeps documents with VaN_RozliczacVatUE 0, and the period block is
            // skipped.
            IFilterBuilder filter =
                dataContext.Where
                    .Condition()
                    .And.Equals("VaN_Typ", lEkrTyp)                                                             // Vat1 Zakupu, Vat2 Sprzedaży
                        .And.Equals("VaN_RozliczacVatUE", 0, AppendIf.IsTrue, bNieokreslony)
                        .And.Condition(this.GetFiltrRodzajuTransakcji(lEkrTyp), AppendIf.IsTrue, bNieokreslony);   // Dostawa towarów UE i Transakcja trójstronna    

            // All modes require VaN_RozliczacVatUE 1. Mode 1 needs VaN_DeklRokMies in range. Mode
            // 2 also needs VaN_RokMies in range. Mode 3 needs VaN_DeklRokMies in range and
            // VaN_RokMies outside it. Mode 4 needs VaN_RokMies in range and either VaN_DeklRokMies
            // outside it or VaN_RozliczacVatUE 0.
            if (!bNieokreslony)
            {
                // Filtrowanie po dacie deklaracji: Okres
                bool bUwzglDekl = (lEkrDokumentyVATUE == 1 || lEkrDokumentyVATUE == 2 || lEkrDokumentyVATUE == 3);

                // In quarterly mode, month 5 gives lRok*100+4 to lRok*100+6; otherwise both ends
                // equal lRok*100+month.
                int lRokMiesOd = GetRokMiesOd(lRokMies, VUE_lRok, VUE_lMiesiac, (VUE_Kwartal > 0));
                int lRokMiesDo = GetRokMiesDo(lRokMies, VUE_lRok, VUE_lMiesiac, (VUE_Kwartal > 0));

                // Typ dokumentów: Dostawy i usługi do złożenia deklaracji
                filter.And.Equals("VaN_RozliczacVatUE", 1)
                    .And.Between("VaN_DeklRokMies", (lRokMiesOd, lRokMiesDo), AppendIf.IsTrue, bUwzglDekl)
                    // Typ dokumentów: Dostawy i usługi do złożenia deklaracji - Wszytkie rozliczane w podanym okresie i deklaracji
                    .And.Between("VaN_RokMies", (lRokMiesOd, lRokMiesDo), AppendIf.IsTrue, bUwzglDekl && lEkrDokumentyVATUE == 2 || lEkrDokumentyVATUE == 4)
                    // Typ dokumentów: Dostawy i usługi do złożenia deklaracji -  Zaległe
                    .And.Condition(dataContext.Where.LesserThan("VaN_RokMies", lRokMiesOd).Or.GreaterThan("VaN_RokMies", lRokMiesDo), AppendIf.IsTrue, (lEkrDokumentyVATUE == 3))
                    // Typ dokumentów: Dostawy i usługi do złożenia deklaracji - Zaległe z deklaracji
                    .And.Condition(dataContext.Where.LesserThan("VaN_DeklRokMies", lRokMiesOd).Or.GreaterThan("VaN_DeklRokMies", lRokMiesDo).Or.Equals("VaN_RozliczacVatUE", 0), AppendIf.IsTrue, (lEkrDokumentyVATUE == 4));

            }

            // These six kinds filter on the exact VaN_Export value; other kinds fall back to the
            // type-wide list. typDokumentow 1 keeps VaN_Wewnetrzna 0 and 2 keeps VaN_Wewnetrzna 1;
            // any other value keeps both.
            bool bFindMetoda = (rodzajTransakcjiUE == 3 || rodzajTransakcjiUE == 4) || rodzajTransakcjiUE == 8 || rodzajTransakcjiUE == 6 || rodzajTransakcjiUE == 7 || rodzajTransakcjiUE == 9;
            // Rodzaj transakcji
            filter.And.Equals("VaN_Export", rodzajTransakcjiUE, AppendIf.IsTrue, bFindMetoda)
                .And.Condition(this.GetFiltrRodzajuTransakcji(lEkrTyp), AppendIf.IsFalse, bFindMetoda)
            // Typy dokumentów  Faktury główne|Faktury wewnętrzne
            .And.Equals("VaN_Wewnetrzna", 0, AppendIf.IsTrue, typDokumentow == 1)
                .And.Equals("VaN_Wewnetrzna", 1, AppendIf.IsTrue, typDokumentow == 2);

            // Purchases match codes 1 to 7 exactly, and code 8 matches anything except 4. Sales
            // match codes 1, 3, 4 and 5 exactly, and code 8 matches 1 or 5. Other codes add
            // nothing. These are VatTab columns, so they work only in the GetFrom subquery.
            bool isTypDokumentow = false;

            // Rodzaj zakupów/sprzedaży
            // Vat'y Zakupu
            if (lEkrTyp == 1)
            {
                isTypDokumentow =
                    rodzajZakupowSprzedazy == 1 ||
                    rodzajZakupowSprzedazy == 4 ||
                    rodzajZakupowSprzedazy == 2 ||
                    rodzajZakupowSprzedazy == 3 ||
                    rodzajZakupowSprzedazy == 5 ||
                    rodzajZakupowSprzedazy == 6 ||
                    rodzajZakupowSprzedazy == 7;
                filter.And.Equals("VaT_RodzajZakupu", rodzajZakupowSprzedazy, AppendIf.IsTrue, isTypDokumentow)
                .And.NotEquals("VaT_RodzajZakupu", 4, AppendIf.IsTrue, rodzajZakupowSprzedazy == 8);    //pozostałe dokumenty
            }
            // Vat'y Sprzedaży
            else
            {
                isTypDokumentow =
                    rodzajZakupowSprzedazy == 1 ||
                    rodzajZakupowSprzedazy == 4 ||
                    rodzajZakupowSprzedazy == 3 ||
                    rodzajZakupowSprzedazy == 5;
                filter.And.Equals("VaT_RodzajZakupu", rodzajZakupowSprzedazy, AppendIf.IsTrue, isTypDokumentow)
                .And.In("VaT_RodzajZakupu", new object[] { 5, 1 }, AppendIf.IsTrue, rodzajZakupowSprzedazy == 8);    //pozostałe dokumenty
            }
            // Rejestr
            filter.And.Equals("VaN_Rejestr", rejestr, AppendIf.IsTrue, rejestr.Length > 0)
            // Zakład
            .And.Equals("VaN_ZakID", VUE_ZakID, AppendIf.IsTrue, VUE_ZakID != 0);

            // An empty rejestr or a VUE_ZakID of 0 adds no condition. Setting Where does not
            // reload data; it takes effect the next time GetFrom runs.
            this.Where = filter.ToString();
        }

        /// <summary>
        /// In quarterly mode, a month outside 1..12 leaves num at 0 because GetKwartal returns 0.
        /// </summary>
        private int GetRokMiesOd(int lRokMies, int lRok, int lMies, bool KwartalV)
		{
			int num = 0;
            if (lRokMies == 2 && (KwartalV))
            {
                int Faz = GetKwartal(lMies);

                if (Faz == 1)
                {
                    num = lRok * 100 + 1;
                }
                else if (Faz == 2)
                {
                    num = lRok * 100 + 4;
                }
                else if (Faz == 3)
                {
                    num = lRok * 100 + 7;
                }
                else if (Faz == 4)
                {
                    num = lRok * 100 + 10;
                }

            }
			else
            {
                num = lRok * 100 + lMies;
            }
            
			return num;
		}

        /// <summary>
        /// Returns the quarter's last month (3, 6, 9 or 12); for example, lMies 11 gives
        /// lRok*100+12.
        /// </summary>
        private int GetRokMiesDo(int lRokMies, int lRok, int lMies, bool KwartalV)
        {
            int num = 0;
            if (lRokMies == 2 && (KwartalV))
            {
                int Faz = GetKwartal(lMies);

                if (Faz == 1)
                {
                    num = lRok * 100 + 3;
                }
                else if (Faz == 2)
                {
                    num = lRok * 100 + 6;
                }
                else if (Faz == 3)
                {
                    num = lRok * 100 + 9;    
                }
                else if (Faz == 4)
                {
                    num = lRok * 100 + 12;
                }

            }
            else
            {
                num = lRok * 100 + lMies;
            }
            
            return num;
        }
  
        private int GetKwartal(int lMies)
        {
           switch (lMies)
                {
                    case 1:
                    case 2:
                    case 3:
                        return 1;

                    case 4:
                    case 5:
                    case 6:
                        return 2;

                    case 7:
                    case 8:
                    case 9:
                        return 3;

                    case 10:
                    case 11:
                    case 12:
                        return 4;
                    default:
                        return 0;
                }
        }
        #endregion
    }

    /// <summary>
    /// A lookup list of VAT documents with plant symbols, without summed amounts or filters; the
    /// document link ids are always fetched.
    /// </summary>
    public class VaNLookUpDataProvider : ListDataProviderBase
    {
        public VaNLookUpDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "VaN_VaNId";
            AddFields("VaN_Rejestr", "VaN_Lp", "VaN_DataZap", "VaN_Dokument", "VaN_KntNazwa1", "VaN_RazemNetto", "VaN_Kategoria", "VaN_Typ", "VaN_RokMies", "VaN_DeklRokMies", "VaN_RozliczacVat7", "VaN_KPRID", "VaN_RycID", "VaN_DekID", "VaN_PodID", "VaN_PodmiotTyp", "VaN_TrnID", "VaN_KatID", "Zak_Symbol");
        }

        protected override string From
        {
            get { return "CDN.VatNag A LEFT OUTER JOIN CDN.Zaklady B ON B.Zak_ZakID = A.VaN_ZakID "; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Wymagane do MagnesJoin
            fields.AddIfNotContains("VaN_DekID");
            fields.AddIfNotContains("VaN_KPRID");
            fields.AddIfNotContains("VaN_RycID");
            }
    }
    #endregion
}
