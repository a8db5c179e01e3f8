/*
 * Keeps a NativeWindow attached to a control's current window handle for as long as the control
 * lives. The constructor subscribes to the control's handle-creation, handle-destruction and
 * disposal events. It attaches at once if a handle already exists. Disposal releases the handle
 * and unsubscribes all three events.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class ControlNativeWindow : NativeWindow {
		private readonly Control control;
		public ControlNativeWindow(Control control) {
			this.control = control;
			control.HandleCreated += OnHandleCreated;
			control.HandleDestroyed += OnHandleDestroyed;
			control.Disposed += OnDisposed;
			// Without this, a control whose handle already exists would stay unhooked until its
			// handle was recreated.
			if(control.IsHandleCreated) {
				this.AssignHandle(control.Handle);
			}
		}
		/// <summary>
		/// Unsubscribing here drops the control's references to this window so the control no
		/// longer calls into it after disposal.
		/// </summary>
		protected virtual void OnDisposed(object sender, EventArgs e) {
			this.ReleaseHandle();
			control.HandleCreated -= OnHandleCreated;
			control.HandleDestroyed -= OnHandleDestroyed;
			control.Disposed -= OnDisposed;
		}
		/// <summary>
		/// Releasing before the handle dies keeps this window from holding a stale handle;
		/// OnHandleCreated reattaches when the control builds a new one.
		/// </summary>
		void OnHandleDestroyed(object sender, EventArgs e) {
			this.ReleaseHandle();
		}
		void OnHandleCreated(object sender, EventArgs e) {
			this.AssignHandle(control.Handle);
		}
	}
}
