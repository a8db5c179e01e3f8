namespace Optima.Common.View.Presenters.RejestrOperacji {
	/// <summary>
	/// Określa rodzaj źródła danych dla rejestru operacji dokumentu
	/// </summary>
	public enum RejestrOperacjiDokumentDataProviderTyp {
		/// <summary>
		/// Standardowy filtr dla rejestru operacji dokumentu
		/// </summary>
		Standard = 0,
		/// <summary>
		/// Filtr dla rejestru operacji dokumentu wykorzystywany w procedurze kartoteki
		/// </summary>
		Kontrahent = 1
	}
}
