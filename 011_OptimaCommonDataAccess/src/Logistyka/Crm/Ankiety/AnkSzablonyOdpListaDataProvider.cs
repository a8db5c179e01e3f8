/*
 * Lists rows of CDN.AnkSzablonOdpNag keyed by AnkSoN_AnkSoNId, sorted by name, and restricted to
 * rows whose AnkSoN_Auto equals 0.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.Ankiety
{
    public class AnkSzablonyOdpListaDataProvider : ListDataProviderBase
    {
        public AnkSzablonyOdpListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AnkSoN_AnkSoNId";
            AddFields(new[]{"AnkSoN_Nazwa"}); 
            AddFields(new[]{"AnkSoN_Auto"});
        }

        protected override string From
        {
            get { return "CDN.AnkSzablonOdpNag A"; }
        }

        protected override string[] DefaultSorting
        {
            get { return new[] { "AnkSoN_Nazwa" }; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Keeps the column that the mandatory filter tests among the required fields.
            fields.AddIfNotContains("AnkSoN_Auto");
        }

        protected override string MandatoryFilter
        {
            // Fixed SQL condition: a row with AnkSoN_Auto = 1 is left out of the list, and a row
            // with 0 is kept.
            get { return "AnkSoN_Auto=0"; }
        }
    }

}
