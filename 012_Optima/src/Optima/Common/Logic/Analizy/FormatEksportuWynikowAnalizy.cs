using Optima.Common;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Format eksportu wyników analizy.
	/// </summary>
	public enum FormatEksportuWynikowAnalizy
	{
		/// <summary>
		/// Eksport do pliku CSV.
		/// </summary>
		Comma = 1,

		/// <summary>
		/// Eksport do XML.
		/// </summary>
		XML = 2,

		/// <summary>
		/// Eksport do programu Excel.
		/// </summary>
		Excel = 3,

		/// <summary>
		/// Eksport do wykresu.
		/// </summary>
		WMF = 4
	}
}
