using System;
using AiAssistantParameters;

namespace AccountStatementImportData
{
	/// <summary>
	/// Wynik polecenia: pobranie wyciągu bankowego za dzień dla rejestru.
	/// </summary>
	internal class ImportAccountStatementArgs : FormattedCommandResult
	{
		/// <summary>
		/// Property names stay in snake case because they feed the success message arguments.
		/// </summary>
		public string symbol_rachunku { get; set; }
		public string numer_rachunku { get; set; }
		
		private Exception _exception;

		/// <summary>
		/// Wyjątek zgłoszony podczas działania polecenia
		/// </summary>
		public Exception GetException()
		{
			return this._exception;
		}

		public void SetException(Exception value)
		{
			this._exception = value;
		}
		
		/// <summary>
		/// Zwraca informację o wartościach reprezentowanych przez obiekt
		/// </summary>
		/// <returns>Tablica reprezentująca obiekt</returns>
		protected override object[] SuccessArguments()
		{
			// The order here must match the order of placeholders in the success message.
			return new object[] { symbol_rachunku, numer_rachunku };
		}
	}
}
