/*
 * Lists rows of CDN.AkordDefinicja, aliased A, keyed by ADF_AdfId with name, short name and
 * inactive flag. Rows are sorted by ADF_Nazwa unless another order is chosen.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class ADFListaDataProvider : ListDataProviderBase
    {
        public ADFListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ADF_AdfId";
            AddFields(new string[]{"ADF_Nazwa", "ADF_Skrot", "ADF_Nieaktywny"});
        }

        protected override string From
        {
            get { return "CDN.AkordDefinicja A"; }
        }

        protected override string[] DefaultSorting
        {
            get { return new string[]{"ADF_Nazwa"}; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes the inactive flag a required field, so it is fetched even when its column is
            // hidden from the list.
            fields.AddIfNotContains("ADF_Nieaktywny");
        }
    }
}
