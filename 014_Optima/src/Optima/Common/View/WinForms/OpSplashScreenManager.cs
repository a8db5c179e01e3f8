// OpSplashScreenManager: missing from the first commit; written from its caller (ListDetails/DetailsHandler),
// which covers a panel with a wait overlay while its data loads in the background and closes it after.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
	public class OpSplashScreenManager
	{
		private readonly ViewContext context;

		public OpSplashScreenManager(ViewContext context)
		{
			if (context == null) throw new ArgumentNullException("context");
			this.context = context;
		}

		/// <summary>
		/// Covers the control with a wait overlay until the returned handle is closed.
		/// </summary>
		public OverlayHandle ShowOverlayForm(Control owner)
		{
			return new OverlayHandle(owner);
		}

		public sealed class OverlayHandle
		{
			private readonly Control owner;
			private Label overlay;

			internal OverlayHandle(Control owner)
			{
				this.owner = owner;
				if (owner == null || owner.IsDisposed)
				{
					return;
				}
				overlay = new Label
				{
					Dock = DockStyle.Fill,
					TextAlign = ContentAlignment.MiddleCenter,
					BackColor = owner.BackColor,
					Text = "..."
				};
				owner.Controls.Add(overlay);
				overlay.BringToFront();
				owner.Refresh();
			}

			public void Close()
			{
				if (overlay == null)
				{
					return;
				}
				if (!owner.IsDisposed)
				{
					owner.Controls.Remove(overlay);
				}
				overlay.Dispose();
				overlay = null;
			}
		}
	}
}
