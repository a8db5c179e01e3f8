namespace Optima.Common.Logic.Helpers
{
	using System.ComponentModel;
	using System.Text.RegularExpressions;

    using Optima.Common.Helpers;

	/// <summary>
	/// Pomocnik w zakresie domeny
	/// </summary>
	[Localizable(false)]
	public class DomainHelper
	{
		/// <summary>
		/// Sprawdza czy etykieta domeny dla pracownika spełnia wymagania dotyczące nazewnictwa domeny email
		/// </summary>
		/// <param name="domainLabel">Etykieta poziomu domeny</param>
		/// <returns></returns>
		public static bool EPracownikDoamainLabelIsValid(string domainLabel)
		{
			if (domainLabel.IsNullOrEmpty())
			{
				// An empty label is accepted; only a non-empty label is checked.
				return true;
			}

			if (domainLabel.Contains("."))
			{
				return false;
			}

			for (int i = 0; i < domainLabel.Length; i++)
			{
				var c = domainLabel[i];

				// sprawdzamy czy jest w przedziale ASCII
				if (c > 0x7f)
				{
					return false;
				}

				bool afterToUpper = false;
				// First and last characters may not be '-' or '_'; they still pass through the
				// between check below, which also accepts them.
				if (i == 0 || i == domainLabel.Length - 1)
				{
					if (!IsValidLabelFirstOrLast(c, ref afterToUpper))
					{
						return false;
					}
				}

				if (!IsValidLabelsbetween(c, ref afterToUpper))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sprawdza poprawność nazwy domeny. Weryfikacja jest wykonywana na podstawie wyrażania regularnego.
		/// </summary>
		/// <param name="domena"></param>
		/// <returns><c>true</c> - nazwa jest poprawna; <c>false</c> - nazwa nie jest poprawna.</returns>
		public static bool SprawdzPoprawnoscNazwyDomeny(string domena)
		{
			//Nazwa domeny musi mieć ostatni człon co najmniej dwuliterowy
			var regex = new Regex(@"^[a-zA-Z0-9]+[a-zA-Z0-9-_.]*[a-zA-Z0-9]+[.]{1}[a-zA-Z]{2}[a-zA-Z]*$");
			// Requires a final part of two or more letters after a dot, for example "a.pl"; "a.p",
			// or "ab" with no dot, fails. A null argument throws.
			return regex.IsMatch(domena);
		}


		private static bool IsValidLabelFirstOrLast(char c, ref bool afterToUpper)
		{
			if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
			{
				return true;
			}

			if (c >= 'A' && c <= 'Z')
			{
				afterToUpper = true;
				return true;
			}

			return false;
		}

		private static bool IsValidLabelsbetween(char c, ref bool afterToUpper)
		{
			if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_')
			{
				return true;
			}

			if (c >= 'A' && c <= 'Z')
			{
				afterToUpper = true;
				return true;
			}

			return false;
		}
	}
}
