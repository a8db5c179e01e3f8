/*
 * Sets only the current thread's formatting culture: to uiLanguage when one is given, otherwise to
 * pl-PL unless the current culture name already starts with pl-PL.
 */
namespace Optima.Common.Logic.Helpers
{
	using System;
	using System.Globalization;
	using System.Threading;

	public class OpLocalizationHelper
	{
		public static void SetGlobalizationCurrentCulture(string uiLanguage)
		{
			if(!String.IsNullOrEmpty(uiLanguage))			
				Thread.CurrentThread.CurrentCulture = new CultureInfo(uiLanguage);
			else
			{
				const string POLISH_LOCALE = "pl-PL";
				if(!Thread.CurrentThread.CurrentCulture.Name.StartsWith(POLISH_LOCALE))
					Thread.CurrentThread.CurrentCulture = new CultureInfo(POLISH_LOCALE);
			}
		}
	}
}
