namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs kontrolki z wartością (np. kod), która może być obsługiwana indywidualnie.
	/// 
	/// 2024-06-14
	/// </summary>
	public interface IInactiveValueControl : IEditValueControl, IEditValueView, Optima.Common.INamedValue
	{
		/// <summary>
		/// Lets the control treat particular values, such as a code, differently from the rest;
		/// true marks the value as inactive.
		/// </summary>
		bool IsValueInactive(object value);
	}
}
