using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Pobiera wybraną w RCContainer wbraną datę, aby np. zdefiniować okres filtorwania dokumentów.
	/// </summary>
	public interface IConfigItemDate
	{
		/// <summary>
		/// Raised when Date changes, so that filters can be recalculated.
		/// </summary>
		event EventHandler DateChanged;

		DateTime Date { get; }

		/// <summary>
		/// Raised before Date changes; cancelling keeps the current date (OpMonthEdit raises it).
		/// </summary>
		event System.ComponentModel.CancelEventHandler DateChanging;
	}
}
