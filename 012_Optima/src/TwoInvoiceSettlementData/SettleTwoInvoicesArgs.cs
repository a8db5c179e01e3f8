using AiAssistantParameters;

namespace TwoInvoiceSettlementData
{
	/// <summary>
	/// Wynik polecenia rozliczenia dwóch faktur i wystawienia kompensaty
	/// </summary>
	internal class SettleTwoInvoicesArgs : FormattedCommandResult
	{
		private string _compensationNumber;

		public string numer_platnosci_1 { get; set; }
		public string numer_platnosci_2 { get; set; }

		/// <summary>
		/// The compensation number is kept behind methods, and it is reported last.
		/// </summary>
		public string GetCompensationNumber()
		{
			return _compensationNumber;
		}

		public void SetCompensationNumber(string value)
		{
			_compensationNumber = value;
		}

		/// <summary>
		/// Zwraca informację o wartościach reprezentowanych przez obiekt
		/// </summary>
		/// <returns>Tablica reprezentująca obiekt</returns>
		protected override object[] SuccessArguments()
		{
			// The order must match the success message placeholders.
			return new object[] { numer_platnosci_1, numer_platnosci_2, GetCompensationNumber() };
		}
	}
}
