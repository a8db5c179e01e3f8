// WindowsMessages: missing from the first commit; written from its callers (Extensions/WindowsMessageExtensions,
// Keyboard/KeyboardHook, OpBaseMainView, OpFormPainter, OpFormNativeWindowPainter), with the Win32 message numbers they use.
namespace Optima.Common.View.WinForms.WinApi
{
	public enum WindowsMessages
	{
		WM_NULL = 0x0000,
		WM_SIZE = 0x0005,
		WM_SETTEXT = 0x000C,
		WM_ENDSESSION = 0x0016,
		WM_WINDOWPOSCHANGED = 0x0047,
		WM_NCHITTEST = 0x0084,
		WM_NCPAINT = 0x0085,
		WM_NCACTIVATE = 0x0086,
		WM_NCMOUSEMOVE = 0x00A0,
		WM_NCLBUTTONDOWN = 0x00A1,
		WM_NCLBUTTONUP = 0x00A2,
		WM_NCLBUTTONDBLCLK = 0x00A3,
		WM_NCRBUTTONUP = 0x00A5,
		WM_CAPTURECHANGED = 0x0215,
		WM_NCMOUSELEAVE = 0x02A2
	}
}
