using AiAssistantParameters;

namespace InvoiceSettlementData
{
	/// <summary>
	/// Wynik polecenia rozliczenia faktury zaliczką pracownika
	/// </summary>
	internal class SettleInvoiceArgs : FormattedCommandResult
	{
		private string _employeeAcronym;

		public string numer_faktury { get; set; }

		/// <summary>
		/// The employee code is kept behind methods rather than a property, so it is still reported
		/// in the success message.
		/// </summary>
		public string GetEmployeeAcronym()
		{
			return _employeeAcronym;
		}

		public void SetEmployeeAcronym(string value)
		{
			_employeeAcronym = value;
		}

		/// <summary>
		/// Zwraca informację o wartościach reprezentowanych przez obiekt
		/// </summary>
		/// <returns>Tablica reprezentująca obiekt</returns>
		protected override object[] SuccessArguments()
		{
			// The order must match the success message placeholders.
			return new object[] { numer_faktury, GetEmployeeAcronym() };
		}
	}
}
