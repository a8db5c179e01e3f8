/*
 * Lists JPK_V7M and JPK_V7K files from CDN.PlikiJPK as rows keyed by JPK_JPKID, each joined to its
 * declaration header in CDN.DeklNag. The constructor sets the key and then registers plain columns
 * and SQL expressions in one pass. Several of those expressions put resource texts into SQL string
 * literals, so codes such as JPK_StatusCode and JPK_Mode come back as readable labels. From
 * supplies the join and MandatoryFilter the row limit. UpdateRequiredFields adds the computed
 * merge, correction and e-portal columns and the raw JPK and DkN columns to the field list.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class JPKV7ListaDataProvider : ListDataProviderBase
    {
        public JPKV7ListaDataProvider(IDataContext dataContext)
          : base(dataContext)
        {
            // JPK_JPKID comes from CDN.PlikiJPK, the left side of the join, so a file with no
            // matching declaration still has a key.
            KeyField = "JPK_JPKID";
            // Runs during construction. AddExpressionStatusDeklaracji is virtual, so a derived
            // override is called from here before the derived constructor body has run, and it
            // must not rely on fields that constructor sets.
            AddDefaultFields(true);
        }

        /// <summary>
        /// localizable is passed to most AddExpression calls. MiesiacFlt, DkN_PRED and
        /// jpkStatusDeklaracji are added without it, and JpkePortal passes false explicitly.
        /// </summary>
        private void AddDefaultFields(bool localizable)
        {
            this.AddField("Jpk_JpkNagId");
            this.AddField("DkN_DkNId");
            this.AddField("DkN_TypDeklar");
            this.AddField("DkN_Wersja");
            this.AddField("DkN_EDekl_Status");
            this.AddField("DkN_Finalna");
            this.AddField("DkN_Zablokowana");
            this.AddField("DkN_DekID");
            this.AddField("DkN_PreDekId");
            this.AddField("JPK_DkNID");
            this.AddField("JPK_Deklaracja");
            this.AddField("JPK_Ewidencja");
            this.AddField("JPK_Sprzedaz");
            this.AddField("JPK_Zakup");
            this.AddField("JPK_StatusCode");
            this.AddField("JPK_OkresOd");
            this.AddField("JPK_Rok");
            this.AddField("JPK_Miesiac");
            this.AddField("JPK_Kwartalna");
            this.AddField("JPK_CelZlozenia");
            this.AddExpression("CDN.PlikJpkSkorygowany(JPK_JPKID)", "JpkSkorygowany", localizable);
            // Keeps the last two decimal digits of DkN_RokMiesiac, e.g. 202403 % 100 gives 3. It
            // is NULL when no declaration row joined.
            this.AddExpression("DkN_RokMiesiac%100", "MiesiacFlt");
            this.AddExpression("Jpk_JpkId", "JpkId", localizable);
            this.AddExpression("DkN_Kwota", "JpkKwota", localizable);
            this.AddExpression("JPK_Rok", "JpkYear", localizable);
            this.AddExpression("CDN.MonthName(JPK_Miesiac)", "JpkMonth", localizable);
            // Gives '1' only when JPK_CelZlozenia is 2. Any other value, including NULL, gives an
            // empty string.
            this.AddExpression("CASE WHEN JPK_CelZlozenia = 2 THEN '1' ELSE '' END", "JpkKorekta", localizable);
            this.AddExpression("CDN.StatusScalaniaJPK(Jpk_JpkId)", "JpkScalony", localizable);
            this.AddExpression("JPK_DataUtworzenia", "JpkDataObliczenia", localizable);
            this.AddExpression("JPK_KodOsoby", "JpkOperator", localizable);
            this.AddExpression("JPK_Nazwa", "JpkNazwaPliku", localizable);
            this.AddExpression(this.GetJpkZawartoscExpr(), "JpkZawartosc", localizable);
            this.AddExpression(this.GetJpkTypPliku(), "JpkTypPliku", localizable);
            this.AddExpression("JPK_DataWyslania", "JpkDataWyslania", localizable);
            this.AddExpression("JPK_kodSystemowyDekl", "JpkWersja", localizable);
            // Gives 'Tak' when the declaration has a DkN_PreDekId and an empty string otherwise.
            // It is also empty when no declaration joined, because the column is then NULL.
            this.AddExpression("CASE WHEN DkN_PreDekId IS NULL THEN '' ELSE 'Tak' END", "DkN_PRED");
            this.AddExpressionStatusJPK();
            this.AddExpressionStatusDeklaracji();
            this.AddExpression("JPK_WariantFormularza", "FileVersion", localizable);
        }

        private string GetJpkTypPliku()
        {
            // Appends ' - ' and a resource label to JPK_Typ when JPK_Mode is 1 or 2; any other
            // mode, including NULL, appends nothing. For example, JPK_V7M with mode 2 becomes
            // "JPK_V7M - " followed by the Jpk_NaZadanie text.
            return string.Format("JPK_Typ + case JPK_Mode when 1 then ' - {0}' when 2 then ' - {1}' else '' end", Optima.Common.DataAccess.Properties.Resources.Jpk_Obowiazkowy, Optima.Common.DataAccess.Properties.Resources.Jpk_NaZadanie);
        }

        private string GetJpkZawartoscExpr()
        {
            // Packs the two flags into one number, with NULL read as 0: the declaration counts 1
            // and the register counts 10. Both set gives 1 + 10 = 11 and the jpk_v7_zawartosc_ed
            // label, register only gives 10 and declaration only gives 1. A sum of 0, or any value
            // not listed, matches no branch, and the CASE yields NULL.
            return "case IsNull(JPK_Deklaracja, 0) + 10 * (IsNull(JPK_Ewidencja, 0))" + string.Format(" when 1 then '{0}'", Optima.Common.DataAccess.Properties.Resources.jpk_v7_zawartosc_d) + string.Format(" when 10 then '{0}'", Optima.Common.DataAccess.Properties.Resources.jpk_v7_zawartosc_e) + string.Format(" when 11 then '{0}'", Optima.Common.DataAccess.Properties.Resources.jpk_v7_zawartosc_ed) + " end";
        }

        /// <summary>
        /// Merge status wins: any CDN.StatusScalaniaJPK result other than 'N' gives the scalona
        /// label. For 'N', DkN_Zablokowana 0 gives obliczona and any other value gives zamknięta. A
        /// NULL merge status fails the &lt;&gt; test and falls through to the lock check.
        /// </summary>
        protected virtual void AddExpressionStatusDeklaracji()
        {
            string str1 = Optima.Common.ViewResources.CommonResources.DeklaracjeCommonDataProvider_AddExpressionStatus_obliczona;
            string str2 = Optima.Common.ViewResources.CommonResources.DeklaracjeCommonDataProvider_AddExpressionStatus_zamknięta;
            string str3 = Optima.Common.ViewResources.CommonResources.DeklaracjeCommonDataProvider_AddExpressionStatus_scalona;
            this.AddExpression("case when CDN.StatusScalaniaJPK(Jpk_JpkId) <> 'N' then '" + str3 + "' else CASE DkN_Zablokowana WHEN 0 THEN '" + str1 + "' ELSE '" + str2 + "' END END", "jpkStatusDeklaracji");
        }

        private void AddExpressionStatusJPK()
        {
            // Several codes share a label. Codes 2, 100, 120 and 301 to 303 map to argument {1},
            // and codes 3 and 200 map to {2}. Code 300, and 400 to 415 except 403, map to {7}.
            // Codes -1, 4, 101, 102 and 110 each have their own label. Any code not listed,
            // including NULL, gets {8}.
            this.AddExpression(string.Format("CASE JPK_StatusCode WHEN -1 THEN '{0}' WHEN 2 THEN '{1}' WHEN 3 THEN '{2}' WHEN 4 THEN '{3}' WHEN 100 THEN '{1}' WHEN 101 THEN '{4}' WHEN 102 THEN '{5}' WHEN 110 THEN '{6}' WHEN 120 THEN '{1}' WHEN 200 THEN '{2}' WHEN 300 THEN '{7}' WHEN 301 THEN '{1}' WHEN 302 THEN '{1}' WHEN 303 THEN '{1}' WHEN 400 THEN '{7}' WHEN 401 THEN '{7}' WHEN 402 THEN '{7}' WHEN 404 THEN '{7}' WHEN 405 THEN '{7}' WHEN 406 THEN '{7}' WHEN 407 THEN '{7}' WHEN 408 THEN '{7}' WHEN 409 THEN '{7}' WHEN 410 THEN '{7}' WHEN 411 THEN '{7}' WHEN 412 THEN '{7}' WHEN 413 THEN '{7}' WHEN 414 THEN '{7}' WHEN 415 THEN '{7}' ELSE '{8}' END", Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Nie_podlega, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Wysłano_nie_odebrano_UPO, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Wysłano_odebrano_UPO, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Podpisany_Profilem_Zaufanym_ePUAP_Nie_wysłano, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania_dokumentu, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania_żądania_UPO, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_przetwarzania, Optima.Common.ViewResources.CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Nie_wysłano), "JpkePortal", false);
        }

        protected override string From
        {
            get
            {
                // The left outer join keeps JPK files that have no declaration. Every DkN_ column
                // is then NULL for that row, which the CASE expressions above fall through on.
                return "CDN.PlikiJPK A left outer join CDN.DeklNag D on (A.JPK_DkNID = D.DkN_DkNID)";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Limits rows to the JPK_Typ values JPK_V7M and JPK_V7K.
                return "JPK_Typ in ('JPK_V7M', 'JPK_V7K')";
            }
        }

        /// <summary>
        /// Calls the base first and then appends the names. AddIfNotContains leaves an existing
        /// entry alone, so a name listed twice is added once.
        /// </summary>
        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains<string>("JpkSkorygowany");
            fields.AddIfNotContains<string>("JpkScalony");
            fields.AddIfNotContains<string>("JpkePortal");
            fields.AddIfNotContains<string>("Jpk_JpkNagId");
            fields.AddIfNotContains<string>("Jpk_JpkNagId");
            fields.AddIfNotContains<string>("DkN_DkNId");
            fields.AddIfNotContains<string>("DkN_TypDeklar");
            fields.AddIfNotContains<string>("DkN_Wersja");
            fields.AddIfNotContains<string>("DkN_EDekl_Status");
            fields.AddIfNotContains<string>("DkN_Finalna");
            fields.AddIfNotContains<string>("DkN_Zablokowana");
            fields.AddIfNotContains<string>("DkN_DekID");
            fields.AddIfNotContains<string>("DkN_PreDekId");
            fields.AddIfNotContains<string>("JPK_DkNID");
            fields.AddIfNotContains<string>("JPK_Deklaracja");
            fields.AddIfNotContains<string>("JPK_Ewidencja");
            fields.AddIfNotContains<string>("JPK_Sprzedaz");
            fields.AddIfNotContains<string>("JPK_Zakup");
            fields.AddIfNotContains<string>("JPK_StatusCode");
            fields.AddIfNotContains<string>("JPK_OkresOd");
            fields.AddIfNotContains<string>("JPK_Rok");
            fields.AddIfNotContains<string>("JPK_Miesiac");
            fields.AddIfNotContains<string>("JPK_Kwartalna");
            fields.AddIfNotContains<string>("JPK_CelZlozenia");
        }
    }
}
