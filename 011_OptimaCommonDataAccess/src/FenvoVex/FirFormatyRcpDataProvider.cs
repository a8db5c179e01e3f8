/*
 * Lists rows of CDN.FormatyRcp keyed by FOR_ForId with name and inactive flag.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class FirFormatyRcpDataProvider : ListDataProviderBase
    {
        public FirFormatyRcpDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "FOR_ForId";
            AddFields(new string[]{"FOR_Nazwa", "FOR_Nieaktywny"});
        }

        protected override string From
        {
            get { return "CDN.FormatyRcp A"; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes the inactive flag required, so it is read even when its column is not shown.
            // ListaFormatowRcpDataProvider reads the same table without this step.
            fields.AddIfNotContains("FOR_Nieaktywny");
        }
    }
}
