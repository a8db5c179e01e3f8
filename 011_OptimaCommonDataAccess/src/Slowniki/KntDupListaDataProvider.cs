/*
 * Declares a list over CDN.Kontrahenci keyed by Knt_KntId, showing Knt_Kod and Knt_Nazwa1.
 */
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class KntDupListaDataProvider : ListDataProviderBase
    {
		public KntDupListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "Knt_KntId";

            AddFields(new string[] { "Knt_Kod", "Knt_Nazwa1" });
		}
		
		protected override string From 
		{
            get { return "CDN.Kontrahenci A"; }
		}

        /// <summary>
        /// Sorts by Knt_Kod when no order is given. A new array is built on each read, so changing
        /// the returned array does not affect later reads.
        /// </summary>
        protected override string[] DefaultSorting
        {
            get { return new string[] { "Knt_Kod" }; }
        }
	}
}
