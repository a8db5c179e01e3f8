/*
 * Lists KodyJPKV7 rows with a text label for KV7_Rodzaj and a description taken from
 * ZasobyJezykowe in the current UI language. UpdateRequiredFields keeps the four core columns in
 * every query.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę kodów JPK_V7
	/// </summary>
	public class KodyJPKV7ListaDataProvider : ListDataProviderBase
	{

		public KodyJPKV7ListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "KV7_KV7ID";

			AddFields(
				"KV7_Kod",
				"KV7_Opis",
				"KV7_Rodzaj",
				"KV7_Typ",
				"KV7_ZjeID"
				);

			AddExpression("ZJE_Komunikat", "Opis");

			// Values 1, 2, 3 and 5 get their own labels; any other value, including NULL, falls to
			// 'Znacznik techniczny'.
			AddExpression(
				"CASE WHEN KV7_Rodzaj = 1 THEN 'Kod towarowy' WHEN KV7_Rodzaj = 2 THEN 'Procedura' WHEN KV7_Rodzaj = 3 THEN 'Typ dokumentu' WHEN KV7_Rodzaj = 5 THEN 'Oznaczenie występowania w KSeF' ELSE 'Znacznik techniczny' END",
				"Rodzaj");
		}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
			// The language test sits in the ON clause, so a code with no text for the current LCID
			// still appears, with Opis NULL.
			get { return " CDN.KodyJPKV7 A " +
				" LEFT OUTER JOIN CDN.ZasobyJezykowe AS B ON B.ZJE_ID = A.KV7_ZjeID AND ZJE_Jezyk = " + System.Threading.Thread.CurrentThread.CurrentUICulture.LCID.ToString(); }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("KV7_Kod");
			fields.AddIfNotContains("KV7_Opis");
			fields.AddIfNotContains("KV7_Rodzaj");
			fields.AddIfNotContains("KV7_Typ");
		}
	}
}
