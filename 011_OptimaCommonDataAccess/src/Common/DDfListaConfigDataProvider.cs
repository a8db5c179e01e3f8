using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Reads the base table directly, unlike DDfListaDataProvider, which reads
    /// CDN.DokDefinicjeView.
    /// </summary>
    public class DDfListaConfigDataProvider : ListDataProviderBase
    {
        public DDfListaConfigDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "DDf_DDfId";
            AddFields("DDf_Symbol", "DDf_Nazwa", "DDf_Numeracja", "DDf_Klasa", "DDf_Nieaktywna");

            // Name alias instead of As keyword for the mapped field to allow fancy filtering. This would not work if the 'As' keyword was used.
            AddExpression("DDf_Symbol", "DDfV_Symbol");
            AddExpression("DDf_Nazwa", "DDfV_Nazwa");
            AddExpression("DDf_Numeracja", "DDfV_Numeracja");
            AddExpression("DDf_Nieaktywna", "DDfV_Nieaktywna");

            // Apply aliases when dynamic filter is applied to avoid using DDf_ and use DDfV_
            ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter = true;
        }

        protected override string From
        {
            get { return @"CDN.DokDefinicje A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // Always loaded so inactive definitions can be recognised even when the column is
            // hidden.
            fields.AddIfNotContains("DDf_Nieaktywna");
        }
    }
}
