/*
 * Lists rows of CDN.DefinicjeStref keyed by DST_DstId with acronym, name, and the standard and
 * inactive flags.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class FirCfgStrefyDataProvider : ListDataProviderBase
    {
        public FirCfgStrefyDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "DST_DstId";
            AddFields(new string[]{"DST_Akronim", "DST_Nazwa", "DST_Standardowy", "DST_Nieaktywny"});
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            // Both flags are appended after the base fills the list, so they are fetched even when
            // their columns are hidden.
            base.UpdateRequiredFields(fields);
            fields.Add("DST_Standardowy");
            fields.AddIfNotContains("DST_Nieaktywny");
        }

        protected override string From
        {
            get { return "CDN.DefinicjeStref A"; }
        }
    }
}
