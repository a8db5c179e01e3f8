/*
 * Sets up a list query over CDN.WindykacjaTelefonAI, aliased A, left-joined to CDN.PodmiotyView on
 * entity type and id. The constructor registers plain fields and computed expressions with the
 * base class, and WTA_WtaId is the key. From supplies the join and DefaultSorting orders rows by
 * WTA_DataZlecenia. UpdateRequiredFields makes sure the fixed field names are always part of the
 * selected set. ListaDokumentow builds a correlated subquery that works only because From defines
 * the alias A.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public class WindykacjaTelefonAIListaDataProvider : ListDataProviderBase
	{
		[Localizable(false)]
		private readonly string[] requiredFields;

		public WindykacjaTelefonAIListaDataProvider(IDataContext dataContext)
			: base(dataContext, false)
		{
			requiredFields = new[]
			{
				"WTA_DataZlecenia", "WTA_PodmiotTyp", "WTA_PodmiotId", "WTA_Status", "WTA_Kwota", "PodmiotNazwa",
				"ListaDokumentow"
			};
			KeyField = "WTA_WtaId";
			AddFields(requiredFields);
			AddExpression("Pod_Kod", "PodmiotKod");
			// A space goes in only before a non-empty part, because SIGN(LEN('')) is 0 and
			// SPACE(0) adds nothing, while SIGN(LEN('abc')) is 1.
			AddExpression("Pod_Nazwa1 + SPACE(SIGN(LEN(Pod_Nazwa2))) + Pod_Nazwa2 + SPACE(SIGN(LEN(Pod_Nazwa3))) + Pod_Nazwa3", "PodmiotNazwa");
			AddExpression("Pod_NIP", "PodmiotNIP");
			// The subquery filters on A.WTA_WtaId, so it needs the alias A from From.
			AddExpression(ListaDokumentow(), "ListaDokumentow");
			AddFields(new[] {"WTA_Telefon", "WTA_Kwota",
				"WTA_DniPoTerminie", "WTA_Wynik", "WTA_DataPolaczenia", "WTA_CzasTrwania", "WTA_Ponowienie", "WTA_RequestId" });
			EnableRowProcessing = true;
		}

		protected override string From
		{
			get { return "CDN.WindykacjaTelefonAI A LEFT JOIN CDN.PodmiotyView ON A.WTA_PodmiotTyp = Pod_PodmiotTyp AND A.WTA_PodmiotId = Pod_PodId"; }
		}

		protected override string[] DefaultSorting
		{
			get { return new[] { "WTA_DataZlecenia" }; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// Names the caller already lists are skipped, so no duplicates are added.
			foreach (string fieldName in requiredFields.Where(fieldName => !fields.Contains(fieldName)))
			{
				fields.Add(fieldName);
			}
		}

		internal static string ListaDokumentow()
		{
			// Each payment row adds ', ' plus the full number, or the foreign number when the full
			// one is null. FOR XML PATH joins the rows in document-date order, and STUFF removes
			// the first two characters, so 'FA/1' and 'FA/2' become 'FA/1, FA/2'.
			return "STUFF((" +
					"SELECT N', ' + ISNULL(Bzd.BzD_NumerPelny, Bzd.BzD_NumerObcy) " +
					"FROM CDN.WindykacjaTelefonAIPlatnosc WTP " +
						"JOIN CDN.BnkZdarzenia Bzd ON Bzd.BzD_BzDId = WTP.WTP_BZSId " +
					"WHERE WTP.WTP_WtaId = A.WTA_WtaId " +
					"ORDER BY Bzd.BzD_DataDok " +
					"FOR XML PATH(''), TYPE).value('.'" +
					", 'nvarchar(max)'), 1, 2, '')";
		}
	}
}
