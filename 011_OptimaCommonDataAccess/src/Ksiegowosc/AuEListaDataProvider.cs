/*
 * Lists vehicle records from CDN.AutoEwid keyed by AuE_AuEId. It left-joins CDN.Zaklady, so
 * Zak_Symbol is filled where a matching row exists and is NULL otherwise.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class AuEListaDataProvider : ListDataProviderBase
	{
		public AuEListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "AuE_AuEId";

			AddFields(new[]
				{
					"AuE_Rejestracja",
					"AuE_Marka",
					"AuE_Pojemnosc",
					"AuE_PrcNazwisko",
					"AuE_Opis",
					"AuE_Nieaktywny",
					"Zak_Symbol"
				});
		}

		protected override string From
		{
			get { return "CDN.AutoEwid A LEFT OUTER JOIN CDN.Zaklady B ON B.Zak_ZakID = A.AuE_ZakID "; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// AuE_Nieaktywny is loaded even when the caller did not ask for it, and
			// AddIfNotContains keeps it from being listed twice.
			fields.AddIfNotContains("AuE_Nieaktywny");
		}
	}
}
