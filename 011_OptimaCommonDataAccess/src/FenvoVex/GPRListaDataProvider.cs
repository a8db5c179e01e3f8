/*
 * Lists rows of CDN.GrupyPotracen keyed by GPR_GprId with name and priority.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class GPRListaDataProvider : ListDataProviderBase
    {
        public GPRListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "GPR_GprId";
            AddFields(new string[]{"GPR_Nazwa", "GPR_Priorytet"});
        }

        protected override string From
        {
            get { return "CDN.GrupyPotracen A"; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes priority a required field, so it is fetched even when its column is hidden
            // from the list.
            fields.AddIfNotContains("GPR_Priorytet");
        }
    }
}
