/*
 * Declares a list over CDN.DaneKadMod for ListDataProviderBase, with DKM_DkmId as the key and
 * DKM_Nazwa as the only added column.
 */
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class DKMListaDataProvider : ListDataProviderBase
    {
		public DKMListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "DKM_DkmId";

            AddFields(new string[] { "DKM_Nazwa" });
		}
		
		protected override string From 
		{
            get { return "CDN.DaneKadMod A"; }
		}
	}
}
