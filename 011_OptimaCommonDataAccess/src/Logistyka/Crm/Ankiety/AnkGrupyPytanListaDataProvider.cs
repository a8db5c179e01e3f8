/*
 * Lists rows of CDN.AnkGrupyPytan keyed by AnkGp_AnkGpId with name, description, weight, and the
 * default and inactive flags. Rows are sorted by name.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.Ankiety
{
    public class AnkGrupyPytanListaDataProvider : ListDataProviderBase
    {
        public AnkGrupyPytanListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AnkGp_AnkGpId";
            AddFields(new[]{"AnkGp_Nazwa", "AnkGp_Opis", "AnkGp_Waga", "AnkGp_Domyslna", "AnkGp_Nieaktywna"});
        }

        protected override string From
        {
            get { return "CDN.AnkGrupyPytan A"; }
        }

        protected override string[] DefaultSorting
        {
            get { return new[]{"AnkGp_Nazwa"}; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes the inactive flag required, so it is fetched even when its column is hidden.
            fields.AddIfNotContains("AnkGp_Nieaktywna");
        }
    }
}
