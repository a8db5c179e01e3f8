// KeyboardHookComponent: declared nowhere in the first commit; written from its caller (OpMultiSourceFilePicker creates
// one in InitializeComponent), as MouseHookComponent is: a component whose keyboard hook (Keyboard.KeyboardHook) runs
// from creation until Dispose and raises KeyDown/KeyUp for the thread's keys.
using System.ComponentModel;
using System.Windows.Forms;
using Keyboard;

namespace Optima.Common.View.WinForms.Hooks
{
	public class KeyboardHookComponent : Component
	{
		private readonly KeyboardHook hook = new KeyboardHook();

		public event KeyEventHandler KeyDown;

		public event KeyEventHandler KeyUp;

		public KeyboardHookComponent()
		{
			hook.AddKeyDown(OnKeyDown);
			hook.AddKeyUp(OnKeyUp);
			hook.Start();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			KeyDown?.Invoke(this, e);
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			KeyUp?.Invoke(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				hook.RemoveKeyDown(OnKeyDown);
				hook.RemoveKeyUp(OnKeyUp);
				hook.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
