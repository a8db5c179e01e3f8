// IInsensitiveToExtenderProvider: declared nowhere in the first commit; the extender providers
// (status message, hot key, view link, binding options, config binder, tab page...) read it in CanExtend.
// Declared in the parent namespace, which both Controls and Components see.
namespace Optima.Common.View.WinForms
{
	/// <summary>
	/// Marks a control or item the extender providers give none of their properties to.
	/// </summary>
	public interface IInsensitiveToExtenderProvider
	{
	}
}
