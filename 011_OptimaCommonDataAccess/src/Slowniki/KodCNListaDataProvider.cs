/*
 * Lists KodyCN rows with yes/no text columns built from localized resources, optionally restricted
 * to rows with KCN_Sent=1. A KCN_StawkaVAT column exists only after UpdateExpression has been
 * called.
 */
using Optima.Common.DataAccess.Properties;
using System;
using System.Globalization;
using System.Text;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę kodów CN (PTU).
	/// </summary>
	public class KodCNListaDataProvider : ListDataProviderBase
	{
		private readonly bool tylkoZeSlownika;
		
		public KodCNListaDataProvider(IDataContext dataContext, bool tylkoSent) : base(dataContext) 
		{
			KeyField = "KCN_KCNId";

			AddFields(
				"KCN_Kod",
				"KCN_Opis",
				"KCN_UzupJM",
				"KCN_KodSent",
				"KCN_Sent",
				"KCN_Flaga"
				);

			// The resource texts are inlined between quotes, so a NULL or zero KCN_Masa shows the
			// 'no' text and any other value shows the 'yes' text.
			AddExpression("CASE WHEN ISNULL(KCN_Masa, 0) = 0 THEN '" + Properties.Resources.YesNoString_No + "' ELSE '" + Properties.Resources.YesNoString_Yes + "' END", "KCN_Masa");
			AddExpression("CASE WHEN ISNULL(KCN_Sent, 0) = 0 THEN '" + Properties.Resources.YesNoString_No + "' ELSE '" + Properties.Resources.YesNoString_Yes + "' END", "KCN_CzySent");
			
			tylkoZeSlownika = tylkoSent;
		}

		/// <summary>
		/// Filtr obowiązkowy dla pobranych rekordów
		/// </summary>
		protected override string MandatoryFilter
		{
			get
			{
				// Set from the constructor's tylkoSent argument; an empty string adds no filter.
				if (tylkoZeSlownika)
				{
					return "KCN_Sent=1";
				}

				return "";
			}
		}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
			get { return "CDN.KodyCN A"; }
		}

		/// <summary>
		/// Metoda aktualizuje wyrażenie
		/// </summary>
		public void UpdateExpression()
		{
			// The separator is read from the current culture at each call and converted by the
			// field value converter before it is spliced into the SQL.
			object NumberDecimalSeparator =
				DataContext.FieldValueConverter.ConvertValue(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, false);
			var result = new StringBuilder("CASE isnull(KCN_Flaga,-1) WHEN ");

			result.Append("-1 THEN '' WHEN ");
			result.Append((Int32)FlagaPodatkowa.Zwolniona);
			result.Append(" THEN 'ZW' WHEN ");
			result.Append((Int32)FlagaPodatkowa.NiePodlega);
			result.Append(" THEN 'NP' WHEN ");
			result.Append((Int32)FlagaPodatkowa.Normalna);
			// Normal rates below 10 get two spaces before %, and other rates get one. If the cast
			// gives '8.00' and the separator is a comma, the result is '8,00  %';
			// OdwrotneObciazenie gives '8,00~%'. A NULL flag maps to -1 and shows an empty string.
			result.Append(" THEN CASE WHEN KCN_Stawka < 10 THEN REPLACE(CAST(KCN_Stawka as varchar(7)), '.', ");
			result.Append(NumberDecimalSeparator);
			result.Append(") + '  %' ELSE REPLACE(CAST(KCN_Stawka as varchar(7)), '.', ");
			result.Append(NumberDecimalSeparator);
			result.Append(") + ' %' END WHEN ");
			result.Append((Int32)FlagaPodatkowa.OdwrotneObciazenie);
			result.Append(" THEN REPLACE(CAST(KCN_Stawka as varchar(7)), '.', ");
			result.Append(NumberDecimalSeparator);
			result.Append(") + '~%' END");

			AddExpression(result.ToString(), "KCN_StawkaVAT");
		}
	}
}
