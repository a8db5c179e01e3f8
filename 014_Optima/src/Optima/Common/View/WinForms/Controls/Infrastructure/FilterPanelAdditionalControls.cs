/*
 * Sets how many extra controls a filter panel shows, from none to all.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public enum FilterPanelAdditionalControls
	{
		None,
		FilterOptionsOnly,
		AllButFilterWizard,
		All
	}
}
