/*
 * Lists shop stations of ESS_Typ 1 with their price definition name, goods group code and
 * warehouse symbol. The WHERE clause is part of the From text itself.
 */
namespace Optima.Common.DataAccess.Config
{
	using Optima.Common.Helpers;

	public class CfgeSklepStanowiskaListaDataProvider : ListDataProviderBase
	{
		public CfgeSklepStanowiskaListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			this.KeyField = "ESS_ESSId";
			this.AddFields(new[] { "ESS_Nazwa", "ESS_Nieaktywny", "Dfc_Nazwa", "TwG_Kod" });
			// Stations of type 2 take the warehouse from ESS_DomyslnyMagazyn, and the rest take it
			// from their default esklepMagazyny row. Either join may find no match, giving NULL.
			this.AddExpression(@"CASE 
									WHEN ESS_Typ = 2 THEN F.Mag_Symbol 
									ELSE B.Mag_Symbol
								END", "Magazyn");
		}

		protected override string From
		{
			get
			{
				return
					@"CDN.eSklepStanowiska A 
                            LEFT OUTER JOIN CDN.esklepMagazyny E 
 								ON ESM_ESSID = A.ESS_ESSId
                                AND ESM_Domyslny = 1 
                            LEFT OUTER JOIN CDN.Magazyny B ON E.ESM_MagID = B.Mag_MagId 
                            LEFT OUTER JOIN CDN.DefCeny C ON A.ESS_NrCeny = C.Dfc_DfcId 
                            LEFT OUTER JOIN CDN.TwrGrupy D ON A.ESS_TwGNumer = D.TwG_GidNumer AND D.TwG_GidTyp = -16
                            LEFT OUTER JOIN CDN.Magazyny F ON A.ESS_DomyslnyMagazyn = f.Mag_MagId AND A.ESS_DomyslnyMagazyn>0 
							WHERE ESS_Typ = 1";
			}
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// ESS_Nieaktywny is always loaded, even when it is not displayed.
			fields.AddIfNotContains("ESS_Nieaktywny");
		}
	}
}
