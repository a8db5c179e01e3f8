/*
 * Lists rows of CDN.SekSchematy with code, name and inactive flag. DefaultSorting is not
 * overridden, so row order is whatever the base class applies.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Logistyka
{
	public class SekSchematyListaDataProvider : ListDataProviderBase
	{
		public SekSchematyListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			KeyField = "SS_SsId";
			AddFields("SS_Kod", "SS_Nazwa");
			AddFields("SS_Nieaktywny");
		}

		protected override void UpdateRequiredFields(IList<String> fields)
		{
			base.UpdateRequiredFields(fields);

			// SS_Nieaktywny is loaded even when it was not requested.
			if (!fields.Contains("SS_Nieaktywny"))
			{
				fields.Add("SS_Nieaktywny");
			}
		}
		protected override string From
		{
			get { return "CDN.SekSchematy A"; }
		}
	}
}
