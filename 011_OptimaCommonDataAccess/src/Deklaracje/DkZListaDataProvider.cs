/*
 * Lists rows of CDN.DeklZaklady, keyed by DkZ_DkZID, with location, full name, employee count and
 * an inactive flag. UpdateRequiredFields makes DkZ_Nieaktywny and DkZ_NazwaPelna load even when a
 * caller did not select them.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DkZListaDataProvider : ListDataProviderBase
    {
        public DkZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "DkZ_DkZID";
            this.AddFields("DkZ_Wojewodztwo", "DkZ_Powiat", "DkZ_Gmina", "DkZ_NazwaPelna", "DkZ_LiczbaZatrudnionych", "DkZ_Nieaktywny");

        }

        protected override string From
        {
            get { return "CDN.DeklZaklady A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DkZ_Nieaktywny");
            fields.AddIfNotContains("DkZ_NazwaPelna");

        }
    }
}
