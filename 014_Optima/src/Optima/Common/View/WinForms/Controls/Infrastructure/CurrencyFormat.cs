namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Format number according to the currency code.
	/// </summary>
	public enum CurrencyFormat
	{
		/// <summary>
		/// None turns off currency-based formatting of the number.
		/// </summary>
		None,
		DefaultNumerator,
		DefaultDenominator,
		DefaultAmount
	}
}
