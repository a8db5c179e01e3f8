// MouseHook: declared nowhere in the first commit; written from its callers (OpPopupMenu, ListFocusManager) and
// its sibling Keyboard/KeyboardHook: a thread mouse hook (WH_MOUSE) raising MouseHookEventArgs for moves, button presses,
// releases and double clicks, client and non-client; a handler setting Handled swallows the input.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Hooking;
using Optima.Common.View.WinForms.Hooks;

namespace MouseHooks
{
	/// <summary>
	/// Subscribers sit in private events reached only through the Add and Remove methods; Install,
	/// Uninstall, IsInstalled, hookProc, hookHandle and CallNextHookEx come from WindowsHook.
	/// </summary>
	internal class MouseHook : WindowsHook, IDisposable
	{
		/// <summary>
		/// Compared with wParam; 0xA1 to 0xA9 and 0x201 to 0x209 each hold nine button messages,
		/// down, up and double click for left, right and middle in turn.
		/// </summary>
		private const int WM_NCMOUSEMOVE = 0xA0;
		private const int WM_NCLBUTTONDOWN = 0xA1;
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_NCMBUTTONDBLCLK = 0xA9;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_MBUTTONDBLCLK = 0x209;

		/// <summary>
		/// Sequential layout to match the structure a mouse hook receives in lParam: point, window
		/// handle, hit-test code, extra info.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct MouseHookStruct
		{
			public int X;
			public int Y;
			public IntPtr Hwnd;
			public int HitTestCode;
			public IntPtr ExtraInfo;
		}

		private event MouseHookEventHandler MouseMove;

		private event MouseHookEventHandler MouseDown;

		private event MouseHookEventHandler MouseUp;

		private event MouseHookEventHandler MouseDoubleClick;

		public MouseHook()
			: base(StateDefinitions.HookType.WH_MOUSE)
		{
			// Kept in the inherited hookProc field, so the delegate stays referenced for as long
			// as this object lives.
			hookProc = MouseProc;
		}

		~MouseHook()
		{
			Dispose(false);
		}

		public void AddMouseMove(MouseHookEventHandler handler) { MouseMove += handler; }

		public void RemoveMouseMove(MouseHookEventHandler handler) { MouseMove -= handler; }

		public void AddMouseDown(MouseHookEventHandler handler) { MouseDown += handler; }

		public void RemoveMouseDown(MouseHookEventHandler handler) { MouseDown -= handler; }

		public void AddMouseUp(MouseHookEventHandler handler) { MouseUp += handler; }

		public void RemoveMouseUp(MouseHookEventHandler handler) { MouseUp -= handler; }

		public void AddMouseDoubleClick(MouseHookEventHandler handler) { MouseDoubleClick += handler; }

		public void RemoveMouseDoubleClick(MouseHookEventHandler handler) { MouseDoubleClick -= handler; }

		public void Start()
		{
			Attach();
		}

		public void Attach()
		{
			// Start and Attach install only once however often they are called, and Detach
			// uninstalls only an installed hook.
			if (!IsInstalled)
				Install();
		}

		public void Detach()
		{
			if (IsInstalled)
				Uninstall();
		}

		private int MouseProc(int code, IntPtr wParam, IntPtr lParam)
		{
			// A negative code means the message must go on untouched, so only non-negative codes
			// are examined.
			if (code >= 0)
			{
				int message = wParam.ToInt32();
				if (message == WM_MOUSEMOVE || message == WM_NCMOUSEMOVE)
				{
					var move = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
					// A move carries the buttons held at that moment and a click count of zero;
					// Control.FromChildHandle gives null when the window belongs to no WinForms
					// control.
					var e = new MouseHookEventArgs(Control.MouseButtons, 0, move.X, move.Y, 0, Control.FromChildHandle(move.Hwnd), (MouseHitTest)move.HitTestCode);
					if (message == WM_NCMOUSEMOVE)
						e.MarkNonClientArea();
					MouseMove?.Invoke(this, e);
					// Returning a non-zero value without calling CallNextHookEx keeps the message
					// from reaching its window.
					if (e.Handled)
						return -1;
				}
				// Moves lie outside both ranges, so a move never reaches the button branch.
				bool nonClient = message >= WM_NCLBUTTONDOWN && message <= WM_NCMBUTTONDBLCLK;
				if (nonClient || (message >= WM_LBUTTONDOWN && message <= WM_MBUTTONDBLCLK))
				{
					// The button messages come in threes (down, up, double click) for left, right, middle.
					int offset = message - (nonClient ? WM_NCLBUTTONDOWN : WM_LBUTTONDOWN);
					// Example: WM_RBUTTONUP is 0x205, offset 4; 4/3 is 1 so Right, 4%3 is 1 so an
					// up; 0xA9 gives offset 8, Middle, kind 2, a double click with count 2.
					MouseButtons button = offset / 3 == 0 ? MouseButtons.Left : offset / 3 == 1 ? MouseButtons.Right : MouseButtons.Middle;
					int kind = offset % 3;
					var data = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
					var e = new MouseHookEventArgs(button, kind == 2 ? 2 : 1, data.X, data.Y, 0, Control.FromChildHandle(data.Hwnd), (MouseHitTest)data.HitTestCode);
					if (nonClient)
						e.MarkNonClientArea();
					MouseHookEventHandler handler = kind == 0 ? MouseDown : kind == 1 ? MouseUp : MouseDoubleClick;
					handler?.Invoke(this, e);
					if (e.Handled)
						return -1;
				}
			}
			return CallNextHookEx(hookHandle, code, wParam, lParam);
		}

		protected void Dispose(bool disposing)
		{
			// The hook is removed on both paths; only an explicit Dispose suppresses the
			// finalizer.
			if (IsInstalled)
				Uninstall();
			if (disposing)
				GC.SuppressFinalize(this);
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
