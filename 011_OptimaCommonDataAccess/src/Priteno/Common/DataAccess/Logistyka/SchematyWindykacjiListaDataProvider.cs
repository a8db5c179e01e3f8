/*
 * Lists rows of CDN.SchematyWindykacji with code, name and default flag, sorted by code. It only
 * sets the key, fields, source table and default sort on ListDataProviderBase.
 */
using System;

namespace Optima.Common.DataAccess.Logistyka
{
	public class SchematyWindykacjiListaDataProvider : ListDataProviderBase
	{
		public SchematyWindykacjiListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "SwN_SwNId";
			AddFields("SwN_Kod", "SwN_Nazwa", "SwN_Domyslny");
		}

		protected override string From
		{
			get { return "CDN.SchematyWindykacji A"; }
		}

		protected override String[] DefaultSorting
		{
			get { return new[] { "SwN_Kod" }; }
		}

	}
}
