/*
 * Callback signature for mouse hook events that carry MouseHookEventArgs.
 */
namespace Optima.Common.View.WinForms.Hooks
{
	public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);
}
