using Optima.Common.Enums;

namespace Optima.Common.View.Presenters.Wydruki
{
	public enum PrintoutContext
	{
		/// <summary>
		/// Printout is 0, so it is the value of an unset field; AutomaticFunction is 4.
		/// </summary>
		Printout = 0,        // uruchomienie standardowe z poziomu danej listy
		Config = 1,           // uruchomienie konfiguracji wydruków
		GenRapConfig = 2,  // uruchomienie wydruków generatora raportów
		ListPrintouts = 3,  // uruchomienie wydruków grupowych
		AutomaticFunction = 4,  // wydruk uruchamiany automatycznie bez interakcji z użytkownikiem
		DocumentEdit = 5,  // wydruk z formularza dokumentu (PrintoutEventArgs odświeża wtedy dane)
		CascadeExportXls = 6  // eksport wyników analizy do arkusza (PrezentacjaWynikowAnalizPresenter składa wtedy tabelę)
	}
}
