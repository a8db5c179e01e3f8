/*
 * Extends mouse event data with the control and hit-test result a hook resolved. It adds a
 * non-client flag that only this assembly can raise, and a Handled flag that handlers may set.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Hooks
{
	public class MouseHookEventArgs : MouseEventArgs
	{
		#region Private Members
		private readonly Control m_control;
		private readonly MouseHitTest m_hitTest;
		private bool m_isNonClientArea;
		private bool m_handled; 
		#endregion

		#region Constructor
		public MouseHookEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta, Control control, MouseHitTest hitTest)
			: base(buttons, clicks, x, y, delta)
		{
			// These defaults are overwritten right below, so the control and hit test always come
			// from the arguments.
			m_control = null;
			m_hitTest = MouseHitTest.HTNOWHERE;
			m_isNonClientArea = false;
			m_handled = false;

			m_control = control;
			m_hitTest = hitTest;
		} 
		#endregion

		public MouseHitTest HitTest { get { return m_hitTest; } }
		public Control Control { get { return m_control; } }
		public bool IsNonClientArea{ get { return m_isNonClientArea; } }

		internal void MarkNonClientArea()
		{
			m_isNonClientArea = true;
		}

		public bool Handled { get { return m_handled; } set { m_handled = value; } }
	} 
}
