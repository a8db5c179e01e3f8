namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Identyfikator domyślnej analizy.
	/// </summary>
	public struct IdentDomyslnejAnalizy
	{
		/// <summary>
		/// standard tells whether ID points at a standard analysis.
		/// </summary>
		public bool standard;
		public int ID;
	}

	/// <summary>
	/// Typ analizy.
	/// </summary>
	public enum TypAnalizy
	{
		/// <summary>
		/// Numbered from 1, so 0 is not a valid type.
		/// </summary>
		ZapytanieSQL = 1,
		WywolanieProcedury = 2
	}

	/// <summary>
	/// Sposób obsługi zaznaczeń w analizach.
	/// </summary>
	public enum TypObslugiZaznaczenAnaliz
	{
		/// <summary>
		/// Zero disables selection handling; the other modes pass selections through a temporary
		/// table or an IN clause.
		/// </summary>
		Brak = 0,
		TabelaTymczasowa = 1,
		KlauzulaIn = 2
	}

	/// <summary>
	/// Sposób prezentacji analizy.
	/// </summary>
	public enum TypPrezentacjiAnalizy
	{
		TylkoTabela = 0,
		TabelaPlusWykres = 1
	}
}
