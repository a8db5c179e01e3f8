/*
 * Checks whether a field value calls the getSQL() function by looking for "{GETSQL("
 * case-insensitively under the current culture, and exposes a localized message text.
 */
namespace Optima.Common.Logic.Helpers
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using Optima.Common.Helpers;

	#endregion
	
	[Localizable(false)]
	public class MakraHelper
	{
		/// <summary>
		/// Metoda sprawdza czy pole używa funkcji getSQL()
		/// </summary>
		/// <param name="value">Sprawdzane pole</param>
		public static bool IsGetSql(string value)
		{
		    // Null or empty input counts as no getSQL() call.
		    if (string.IsNullOrEmpty(value))
		        return false;

		    return value.Contains("{GETSQL(", StringComparison.CurrentCultureIgnoreCase);
		}

		public static string UzytoFunkcjiGetSql
		{
			get { return global::Optima.Common.Logic.Properties.Resources.Użyto_funkcji_GetSQL; }
		}
	}
}
