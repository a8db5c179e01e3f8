namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs dla systemu wstrzymywania odświeżania kontrolki. Stosowane w sytuacjach gdy chcemy
	/// modyfikować wiele właściwości kontrolki jednocześnie i nie chcemy aby każda pojedyńcza zmiana
	/// powodowała maksymalny refresh kontrolki - zamiast tego wykonujemy jej refresh tylko raz na
	/// końcu wykonując metodę EndUpdate().
	///
	/// 2013-09-07 - Pierwotnie oznaczony jako IDisposable ale nie ma potrzeby implementacji na
	/// implementacji na wszystkich dziedziczących.
	///
	/// 2013-09-07 - klasy dziedziczące przerobiłem na Begin i End zamiast Suspend i Resume bo
	/// znacznie to ułatwia piszanie kodu. Zmiana nazw klas spowodowałaby brak zgodności w wersjach.
	/// </summary>
	public interface ISuspendUpdate
	{
		/// <summary>
		/// Calls must be paired: every BeginUpdate needs an EndUpdate, or the control stays
		/// suspended and never refreshes.
		/// </summary>
		void BeginUpdate();
		/// <summary>
		/// The single refresh for everything changed since BeginUpdate happens here.
		/// </summary>
		void EndUpdate();
	}
}
