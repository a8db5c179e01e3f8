namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Interfejs for forms with layout (based on XtraWindow).
	///
	/// 2011-06-29 This interface should be implemented by forms there the OpStackPanelCreator is used.
	/// 2012-06-11 Interfejs przekazywany za pomocą wskaźnika ForceControlCreation okna OView.
	/// </summary>
	public interface IForceControlCreation
	{
		/// <summary>
		/// Creates the named control at once, even when it would otherwise be created later.
		/// </summary>
		void ForceCreation(string controlName);
	}
}
