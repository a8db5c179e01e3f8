/*
 * Lists rows of CDN.Kalendarze keyed by KAL_KalId with acronym, name and inactive flag.
 * KALLista2DataProvider reads the same table without the flag.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class KalListaDataProvider : ListDataProviderBase
    {
        public KalListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "KAL_KalId";
            AddFields(new string[]{"KAL_Akronim", "KAL_Nazwa", "KAL_Nieaktywny"});
        }

        protected override string From
        {
            get { return "CDN.Kalendarze A"; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes the inactive flag required, so it is fetched even when its column is hidden.
            fields.AddIfNotContains("KAL_Nieaktywny");
        }
    }
}
