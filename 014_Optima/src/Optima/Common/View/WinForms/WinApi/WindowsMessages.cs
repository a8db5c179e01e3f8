// WindowsMessages: missing from the first commit; written from its callers (Extensions/WindowsMessageExtensions,
// Keyboard/KeyboardHook), with the Win32 message numbers they use.
namespace Optima.Common.View.WinForms.WinApi
{
	public enum WindowsMessages
	{
		WM_NULL = 0x0000
	}
}
