/*
 * Lists recurring invoice schemes from CDN.FaCyklNag sorted by code, with yes/no, target document
 * type and currency expressions. The constructor reads the system currency from the company
 * settings and writes it into the currency expression.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    /// <summary>
    /// Lista schematów automatycznych faktur cyklicznych
    /// </summary>
    public class FaCyklListaDataProvider : ListDataProviderBase
    {
        private readonly string[] _defaultSorting = {"FCN_Kod"};
        public FaCyklListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
          // Takes the first three characters of company setting number 3; this query runs each
          // time a provider is created.
          string systemaWalutowy = this.dataContext.SqlUtils.GetSqlString("SELECT SUBSTRING(Fir_Wartosc,1,3) FROM cdn.Firma WHERE Fir_Numer = 3", false);
          KeyField = "FcN_FcNID";
          AddFields("FCN_Kod", "FCN_Nazwa", "FCN_DataOstatniej", "FCN_DataKolejnegoGen", "FCN_Nieaktywny", "FCN_TypDokumentu", "FCN_GenerujAutomatycznie");
          AddExpression(SqlExpressions.ValueAsYesNo("FCN_GenerujAutomatycznie"), "GenerujAutomatycznie");
          AddExpression(SqlExpressions.SqlDocTypeDescription("FCN_TypDokumentu"), "DokumentDocelowy");
          AddExpression(SqlExpWaluta(systemaWalutowy), "FCN_Waluta");
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Keeps the inactive flag and document type in every query, even when their columns
            // are hidden.
            fields.AddIfNotContains("FCN_Nieaktywny");
            fields.AddIfNotContains("FCN_TypDokumentu");
        }

        protected override string From
        {
            get { return "CDN.FaCyklNag A"; }
        }

        protected override string[] DefaultSorting
        {
            get { return _defaultSorting; }
        }

        [Localizable(false)]
        private static string SqlExpWaluta(string systemaWalutowy)
        {
            // An empty FCN_Waluta shows the system currency read at construction; any other value
            // is shown as stored.
            return "CASE FCN_Waluta WHEN '' THEN " + systemaWalutowy.ToSql() + " ELSE FCN_Waluta END";
        }
    }
}
