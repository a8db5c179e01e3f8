/*
 * Lists rows of CDN.EwidDodNag keyed by EDN_EDNId and left-joins CDN.Zaklady for Zak_Symbol.
 * Beside the plain EDN_ columns it adds computed SQL columns for the displayed number, the export
 * status, the currency, the payer and the contractor name. It also adds two flags built from
 * localized resource text. UpdateRequiredFields forces a set of columns to be loaded whatever the
 * caller chose.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class EDNListaDataProvider : ListDataProviderBase
	{
		public EDNListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "EDN_EDNId";

			AddFields(new[]
						{
							"EDN_Lp",
							"EDN_DataDok",
							"EDN_Nazwa1",
							"EDN_Typ",
							"EDN_Rejestr",
							"EDN_RokMies",
							"EDN_DekId",
							"EDN_PreDekId",
							"EDN_KPRId",
							"EDN_RycId",
							"EDN_Waluta",
							"EDN_KwotaRazem",
							"EDN_KwotaRazemSys",
							"EDN_TS_Export",
							"EDN_NumerPelny",
							"EDN_NumerString",
							"EDN_NumerNr",
							"EDN_NipE",
							"EDN_NipKraj",
							"EDN_Kategoria",
							"EDN_Platnosci",
							"Zak_Symbol",
							"EDN_NrKSeF"
						});

			// A NULL foreign number makes LEN return NULL, and an empty one makes it return 0, so
			// in both cases the full internal number is shown instead.
			AddExpression("CASE WHEN LEN(EDN_NumerObcy) > 0 THEN EDN_NumerObcy ELSE EDN_NumerPelny END", "EDN_NumerDokumentu");
			AddExpression("EDN_NumerPelny", "EDN_NumerWewnetrzny");
			// 'E' marks rows that have an export timestamp, and rows without one get an empty
			// string.
			AddExpression("CASE WHEN EDN_TS_Export IS NULL THEN '' ELSE 'E' END", "EDN_Status");
			AddExpression("CDN.Waluta(EDN_Waluta)", "EDN_WalutaEx");
			// A non-NULL EDN_PreDekId yields the localized Yes text, and otherwise the column is
			// an empty string.
			AddExpression("CASE WHEN EDN_PreDekId IS NULL THEN '' ELSE '" + Properties.Resources.YesNoString_Yes + "' END", "EDN_PRED");
			AddExpression("CDN.Platnik(EDN_EDNID, 12)", "PlatnikAlias");
			AddExpression("CDN.NazwaFirmy(EDN_Nazwa1, EDN_Nazwa2, EDN_Nazwa3)", "KontrahentNazwa");
            // isNull maps a NULL EDN_PitKasowy to 0, so only a non-zero value shows Yes.
            AddExpression("case when isNull(EDN_PitKasowy,0) <> 0 then '" + Properties.Resources.YesNoString_Yes + "' else '' end" , "PitKasowy");
		}

		protected override string From
		{
			get { return "CDN.EwidDodNag A LEFT OUTER JOIN CDN.Zaklady B ON B.Zak_ZakID = A.EDN_ZakID "; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// These columns are loaded whatever fields the caller asked for, and AddIfNotContains
			// skips names that are already present.
			fields.AddIfNotContains("EDN_NumerPelny");
			fields.AddIfNotContains("EDN_Waluta");
			fields.AddIfNotContains("EDN_DekId");
			fields.AddIfNotContains("EDN_PreDekId");
			fields.AddIfNotContains("EDN_KPRId");
			fields.AddIfNotContains("EDN_RycId");
			fields.AddIfNotContains("EDN_NumerString");
			fields.AddIfNotContains("EDN_NumerNr");
			fields.AddIfNotContains("EDN_NumerDokumentu");
			fields.AddIfNotContains("EDN_KwotaRazem");
			fields.AddIfNotContains("EDN_TS_Export");
			fields.AddIfNotContains("EDN_Platnosci");
		}
	}
}
