/*
 * Declares a list over CDN.eSklepStanowiska, keyed by ESS_ESSID, that shows ESS_Nazwa and always
 * applies a fixed row filter.
 */
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class ESSListaDataProvider : ListDataProviderBase
    {
		public ESSListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "ESS_ESSID";

            AddFields(new string[] { "ESS_Nazwa" });
		}
		
		protected override string From 
		{
            get { return "CDN.eSklepStanowiska A"; }
		}

        /// <summary>
        /// Only rows with ESS_Typ 1 and ESS_Nieaktywny 0 pass. The same constant string is returned
        /// on every read.
        /// </summary>
        protected override string MandatoryFilter
        {
            get { return "ESS_Typ = 1  and ESS_Nieaktywny = 0"; }
        }
	}
}
