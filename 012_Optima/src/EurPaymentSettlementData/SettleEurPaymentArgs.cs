using AiAssistantParameters;

namespace EurPaymentSettlementData
{
	/// <summary>
	/// Wynik polecenia rozliczenia płatności w walucie EUR z zapisem bankowym
	/// </summary>
	internal class SettleEurPaymentArgs : FormattedCommandResult
	{
		public string numer_platnosci { get; set; }
		public string numer_zapisu { get; set; }

		/// <summary>
		/// Zwraca informację o wartościach reprezentowanych przez obiekt
		/// </summary>
		/// <returns>Tablica reprezentująca obiekt</returns>
		protected override object[] SuccessArguments()
		{
			// The order must match the success message placeholders.
			return new object[] { numer_platnosci, numer_zapisu };
		}
	}
}
