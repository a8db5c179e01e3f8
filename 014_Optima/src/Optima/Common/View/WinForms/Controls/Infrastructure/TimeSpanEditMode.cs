using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Okresla sposób konwersji wartości podstawowej kontrolki bazowej
	/// </summary>
	public enum TimeSpanEditMode
	{
		/// <summary>
		/// W przelczniku wartość podstawowa kontrolki bazowej to DateTime
		/// </summary>
		DateTime,
		
		/// <summary>
		/// W przelczniku wartość podstawowa kontrolki bazowej to Int
		/// </summary>
		Int,
		
		/// <summary>
		/// W przelczniku wartość podstawowa kontrolki bazowej to TimeSpan
		/// </summary>
		TimeSpan
	}
}
