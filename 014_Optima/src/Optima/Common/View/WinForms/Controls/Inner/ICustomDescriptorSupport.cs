/*
 * Removes properties or events by name; each method takes any number of names.
 */
namespace Optima.Common.View.WinForms.Controls.Inner
{
	public interface ICustomDescriptorSupport
	{
		void CustomRemoveProperties(params string[] list);
		void CustomRemoveEvents(params string[] list);
	}
}
