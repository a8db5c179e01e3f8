// MouseHookComponent: declared nowhere in the first commit; written from its caller (RootViewHelper, which fades the
// tool windows the mouse is not over): a component whose mouse hook (MouseHooks.MouseHook) runs from creation until
// Dispose and raises MouseMove for the thread's mouse moves.
using System.ComponentModel;
using MouseHooks;

namespace Optima.Common.View.WinForms.Hooks
{
	public class MouseHookComponent : Component
	{
		private readonly MouseHook hook = new MouseHook();

		public event MouseHookEventHandler MouseMove;

		public MouseHookComponent()
		{
			hook.AddMouseMove(OnMouseMove);
			hook.Start();
		}

		private void OnMouseMove(object sender, MouseHookEventArgs e)
		{
			MouseMove?.Invoke(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				hook.RemoveMouseMove(OnMouseMove);
				hook.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
