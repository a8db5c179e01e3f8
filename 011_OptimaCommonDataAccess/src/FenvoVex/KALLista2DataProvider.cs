/*
 * Lists rows of CDN.Kalendarze keyed by KAL_Kalid with acronym and name, and has no inactive flag.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class KALLista2DataProvider : ListDataProviderBase
    {
        public KALLista2DataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "KAL_Kalid";
            AddFields(new string[]{"KAL_Akronim", "KAL_Nazwa"});
        }

        protected override string From
        {
            get { return "CDN.Kalendarze A"; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            // Both display columns are made required, so acronym and name are fetched even when
            // their columns are hidden.
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("KAL_Akronim");
            fields.AddIfNotContains("KAL_Nazwa");
        }
    }
}
