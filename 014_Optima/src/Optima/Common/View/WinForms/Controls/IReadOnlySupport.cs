using System;

namespace Optima.Common.View.WinForms.Controls
{
	public interface IReadOnlySupport
	{
		/// <summary>
		/// Implementations raise ReadOnlyChanged when this value changes.
		/// </summary>
		bool ReadOnly { get; set; }

		/// <summary>
		/// Occurs when the ReadOnly property value changes.
		/// </summary>
		event EventHandler ReadOnlyChanged;
	}
}
