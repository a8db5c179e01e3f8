using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Common.Converters
{
	/// <summary>
	/// Reads back a list of texts stored in one string (RegExpSettingsView's saved expressions): each entry is the
	/// digit count of its length, the length, then the text ("212" + a 12-character value).
	/// </summary>
	public class ListStringConverter
	{
		/// <summary>
		/// The entries in stored order; null or an empty string gives an empty list. A string cut short ends the
		/// list at the last whole entry.
		/// </summary>
		public List<string> GetList(string value)
		{
			var result = new List<string>();
			int position = 0;
			while (value != null && position < value.Length)
			{
				int digits;
				if (!int.TryParse(value.Substring(position, 1), out digits) || position + 1 + digits > value.Length) break;
				int length;
				if (!int.TryParse(value.Substring(position + 1, digits), out length) || position + 1 + digits + length > value.Length) break;
				result.Add(value.Substring(position + 1 + digits, length));
				position += 1 + digits + length;
			}
			return result;
		}
	}
}
