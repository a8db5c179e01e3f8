/*
 * Lists JPK files from CDN.PlikiJPK, and the mandatory filter leaves out the JPK_V7M and JPK_V7K
 * types. Besides the stored columns it adds a merge status from a database function, a correction
 * marker, a creation-time alias, a sending-kind text for JPK_VAT and a status text mapped from
 * JPK_StatusCode. Texts shown to the user come from CommonResources and are placed inside SQL
 * string literals.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.Common;
using Optima.Common.Helpers;
using Optima.Common.ViewResources;

namespace Optima.Common.DataAccess.Main
{
    /// <summary>
    /// Lista dostarczyciela danych do listy JPK
    /// </summary>
    public class JPKListaDataProvider : ListDataProviderBase
    {
        public JPKListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            // For JPK_VAT with a nonzero CelZlozenia and variant 3 or higher, the number itself is
            // shown: CelZlozenia 2 with variant 3 gives '2', but with variant 2 gives ''.
            // JPK_KR_PD and JPK_PKPIR show '1' only when CelZlozenia is 2. Every other case gives
            // ''.
            const string korektaExpression = @"
                case 
                when JPK_Typ = 'JPK_VAT' and JPK_CelZlozenia<> 0 AND JPK_WariantFormularza >= 3 then CONVERT(VARCHAR(10), JPK_CelZlozenia)
                when JPK_Typ = 'JPK_KR_PD' and JPK_CelZlozenia = 2 then  '1'
                when JPK_Typ = 'JPK_PKPIR' and JPK_CelZlozenia = 2 then '1'
                else ''
                end";

            KeyField = "JPK_JPKID";
            AddFields(
                "JPK_KodOsoby"
                , "JPK_Typ"
                , "JPK_Nazwa"
                , "JPK_DataUtworzenia"
                , "JPK_Status"
                , "JPK_OkresOd"
                , "JPK_OkresDo"
                , "JPK_CelZlozenia"
                , "JPK_WariantFormularza"
                );
            AddExpression("CDN.StatusScalaniaJPK(JPK_JPKID)", "Scalony");
            AddExpression(korektaExpression, "Korekta");

            // Exposes the same creation date a second time, under the alias Czas.
            AddExpression("JPK_DataUtworzenia", "Czas");
            // Only JPK_VAT rows get a text: RodzajWysylki 1 picks the Obowiązkowy resource and any
            // other value picks the Na_żądanie resource; other types show ''.
            AddExpression(
                "CASE WHEN JPK_Typ = 'JPK_VAT' THEN CASE WHEN JPK_RodzajWysylki = 1 THEN '" + CommonResources.JPKListaDataProvider_JPKListaDataProvider_Obowiązkowy +
                "' ELSE '" + CommonResources.JPKListaDataProvider_JPKListaDataProvider_Na_żądanie + "' END ELSE '' END",
                "JPKVAT"
                );

            AddStatusJPKExpression();
         }

        protected override string From
        {
            get { return "CDN.PlikiJPK A "; }
        }

        protected override string MandatoryFilter
        {
            get { return "JPK_Typ not in ('JPK_V7M', 'JPK_V7K')"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("JPK_KodOsoby");
            fields.AddIfNotContains("JPK_Typ");
            fields.AddIfNotContains("JPK_Nazwa");
            fields.AddIfNotContains("JPK_DataUtworzenia");
            fields.AddIfNotContains("JPK_Status");
            fields.AddIfNotContains("JPK_OkresOd");
            fields.AddIfNotContains("JPK_OkresDo");
            // Scalony is the alias of the merge-status expression, not a table column.
            fields.AddIfNotContains("Scalony");
            fields.AddIfNotContains("JPK_CelZlozenia");
        }


        [Localizable(false)]
        private void AddStatusJPKExpression()
        {
            // Fills the Status alias, which is separate from the stored JPK_Status field. Several
            // codes share a text: 2, 100, 120, 301, 302 and 303 use placeholder {1}, and 3 and 200
            // use {2}. Code 300 and codes 400 to 415 use {7}, except 403, which is not listed and
            // falls to ELSE {8}. The same ELSE catches every other unlisted code, including 0 and
            // 1.
            AddExpression(string.Format("CASE JPK_StatusCode " +
"WHEN -1 THEN '{0}' " +
"WHEN 2 THEN '{1}' " +
"WHEN 3 THEN '{2}' " +
"WHEN 4 THEN '{3}' " +
"WHEN 100 THEN '{1}' " +
"WHEN 101 THEN '{4}' " +
"WHEN 102 THEN '{5}' " +
"WHEN 110 THEN '{6}' " +
"WHEN 120 THEN '{1}' " +
"WHEN 200 THEN '{2}' " +
"WHEN 300 THEN '{7}' " +
"WHEN 301 THEN '{1}' " +
"WHEN 302 THEN '{1}' " +
"WHEN 303 THEN '{1}' " +
"WHEN 400 THEN '{7}' " +
"WHEN 401 THEN '{7}' " +
"WHEN 402 THEN '{7}' " +
"WHEN 404 THEN '{7}' " +
"WHEN 405 THEN '{7}' " +
"WHEN 406 THEN '{7}' " +
"WHEN 407 THEN '{7}' " +
"WHEN 408 THEN '{7}' " +
"WHEN 409 THEN '{7}' " +
"WHEN 410 THEN '{7}' " +
"WHEN 411 THEN '{7}' " +
"WHEN 412 THEN '{7}' " +
"WHEN 413 THEN '{7}' " +
"WHEN 414 THEN '{7}' " +
"WHEN 415 THEN '{7}' " +
"ELSE '{8}' END",
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Nie_podlega,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Wysłano_nie_odebrano_UPO,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Wysłano_odebrano_UPO,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Podpisany_Profilem_Zaufanym_ePUAP_Nie_wysłano,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania_dokumentu,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania_żądania_UPO,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_wysyłania,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Błąd_przetwarzania,
                    CommonResources.JPKListaDataProvider_AddStatusJPKExpression_Nie_wysłano),
                    "Status");
        }
    }
}
