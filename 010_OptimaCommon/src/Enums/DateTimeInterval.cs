namespace Optima.Common.Enums
{
	/// <summary>
	/// Typ komparacji daty
	/// </summary>
	public enum DateTimeInterval : int
	{
		/// <summary>
		/// Komparacja dat wg sekund
		/// </summary>
		Second = 0,
		/// <summary>
		/// Komparacja dat wg minut
		/// </summary>
		Minute = 1,
		/// <summary>
		/// Komparacja dat wg godzin
		/// </summary>
		Hour = 2,
		/// <summary>
		/// Komparacja dat wg dni
		/// </summary>
		Day = 3,

		/// <summary>
		/// Komparacja dat wg miesięcy
		/// </summary>
		Month = 4,
		/// <summary>
		/// Komparacja dat wg lat
		/// </summary>
		Year = 5
	}
}
