namespace Optima.Common.Logic.Helpers
{
	#region Using Directives

	using Optima.Common.Helpers;
	
	#endregion

	/// <summary>
	/// Checks only the shape of a NIP: ten digits once hyphens and whitespace are removed. The
	/// checksum is not tested.
	/// </summary>
	public static class NipHelper
	{
		/// <summary>Metoda sprawdza, czy podany ciąg spełnia definicje NIP</summary>
		public static bool IsNipFormat(string value)
		{
			// wykluczamy błędne wywołania
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			//usuwamy zbędne znaki
			value = StringHelper.RemoveHyphensAndWhitespace(value);
			// sprawdzamy, czy ciąg ma wartość
			// oraz czy jego rozmiar wynosi 10 znaków
			if (value.Length != 10)
			{
				return false;
			}
			// sprawdzamy, czy wszystkie znaki są cyframi
			foreach (char c in value)
			{
				if (!char.IsDigit(c))
				{
					return false;
				}
			}

			return true;
		}
	}
}
