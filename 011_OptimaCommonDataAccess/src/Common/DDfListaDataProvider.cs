/*
 * Lists document definitions from the CDN.DokDefinicjeView view. Rows are keyed by DDfV_DDfId and
 * carry the symbol, name, numbering, class and inactive flag.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class DDfListaDataProvider : ListDataProviderBase
    {
        public DDfListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "DDfV_DDfId";
            AddFields("DDfV_Symbol", "DDfV_Nazwa", "DDfV_Numeracja", "DDfV_Klasa", "DDfV_Nieaktywna");
        }

        protected override string From
        {
            get { return @"CDN.DokDefinicjeView A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // Forcing DDfV_Nieaktywna into every load keeps the inactive flag available even when
            // no requested field asks for it.
            fields.AddIfNotContains("DDfV_Nieaktywna");
        }
    }
}
