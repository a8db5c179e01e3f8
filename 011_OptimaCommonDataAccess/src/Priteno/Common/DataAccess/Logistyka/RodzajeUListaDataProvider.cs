/*
 * Lists rows of CDN.SrsRodzajeU with code, name and inactive flag, sorted by code. It only sets
 * the key, fields, source table and default sort on ListDataProviderBase.
 */
using System;

namespace Optima.Common.DataAccess.Logistyka
{
	public class RodzajeUListaDataProvider : ListDataProviderBase
	{
		public RodzajeUListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "SrR_SrRId";
			AddFields("SrR_Kod", "SrR_Nazwa", "SrR_Nieaktywny");
		}

		protected override string From
		{
			get { return "CDN.SrsRodzajeU A"; }
		}

		protected override String[] DefaultSorting
		{
			get { return new[] { "SrR_Kod" }; }
		}
	}
}
