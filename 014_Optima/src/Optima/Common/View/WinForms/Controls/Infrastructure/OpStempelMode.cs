namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Tryb wyświetlania orientacyjnego wskaźnika czynności na rozliczeniu (wersja PL)
	/// </summary>
	public enum OpStempelMode
	{
		/// <summary>
		/// Wersja standardowa
		/// </summary>
		Default,
		/// <summary>
		/// Wersja na deklaracj
		/// </summary>
		Deklaracje
	};
}
