/*
 * Lists rows of CDN.OpisyDniWolne keyed by ODW_OdwId with symbol, name, and the standard and
 * inactive flags.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class FirCfgOpisyDWDataProvider : ListDataProviderBase
    {
        public FirCfgOpisyDWDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ODW_OdwId";
            AddFields(new string[]{"ODW_Symbol", "ODW_Nazwa", "ODW_Standardowy", "ODW_Nieaktywny"});
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            // Both flags are appended after the base fills the list, so they are fetched even when
            // their columns are hidden.
            base.UpdateRequiredFields(fields);
            fields.Add("ODW_Standardowy");
            fields.AddIfNotContains("ODW_Nieaktywny");
        }

        protected override string From
        {
            get { return "CDN.OpisyDniWolne A"; }
        }
    }
}
