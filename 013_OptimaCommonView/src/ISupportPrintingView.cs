namespace Optima.Common.View
{
    /// <summary>
    /// Interfejs widoków, ktore wspieraja drukowanie.
    /// </summary>
    public interface ISupportPrintingView
    {
        /// <summary>
        /// Flags, so a view may support printing data and the view itself at once.
        /// </summary>
        PrintingModes SupportPrinting { get; }
		/// <summary>
		/// Metoda sluzy do przeladowania danych w widoku po zwroceniu sterowania z wydruku.
		/// </summary>
		void ReloadData();
     }
}
