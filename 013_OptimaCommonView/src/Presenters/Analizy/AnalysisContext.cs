namespace Optima.Common.View.Presenters.Analizy {
	public enum AnalysisContext {
		/// <summary>
		/// Analysis is 0, so an unset value means a standard run from a list.
		/// </summary>
		Analysis = 0,        // uruchomienie standardowe z poziomu danej listy
		Config = 1,          // uruchomienie konfiguracji analizy
		ListAnalysis = 2     // uruchomienie analiza listy
	}
}
