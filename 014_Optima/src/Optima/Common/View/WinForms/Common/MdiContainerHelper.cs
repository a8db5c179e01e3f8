using System;
using System.Windows.Forms;
using System.Drawing;

namespace Optima.Common.View.WinForms.Common
{
	/// <summary>
	/// Предоставляет доступ к панели MDI
	/// </summary>
	public class MdiContainerHelper : IMdiContainer, IDisposable
	{
		readonly Form mainView;
		MdiClient mdiView;


		/// <summary>
		/// Генерируется при изменении размеров панели MDI
		/// </summary>
		public event EventHandler MdiPanelSizeChanged
		{
			// Needs an MdiClient on the main form. Without one, mdiView is null and subscribing or
			// unsubscribing fails.
			add { mdiView.ClientSizeChanged += value; }
			remove { mdiView.ClientSizeChanged -= value; }
		}


		/// <summary>
		/// Возвращает объект панели MDI
		/// </summary>
		public Control MdiPanel
		{
			get { return mdiView; }
		}
		
		/// <summary>
		/// Возвращает размер панели MDI
		/// </summary>
		public Size MdiPanelSize
		{
			get { return mdiView.ClientSize; }
		}


		/// <summary>
		/// Инициализирует экземпляр класса
		/// </summary>
		public MdiContainerHelper(Form mainView)
		{
			mdiView = null;
			this.mainView = mainView;

			mdiView = GetMdiPanel();
		}

		/// <summary>
		/// Выполняет поиск виджета панели MDI
		/// </summary>
		private MdiClient GetMdiPanel()
		{
			// Only the first MdiClient is used. Its resize handler is attached here and detached
			// in Dispose.
			foreach (Control c in mainView.Controls)
			{
				if (c is MdiClient)
				{
					c.ClientSizeChanged += OnMdiPanelResize;
					return (MdiClient)c;
				}
			}
			
			return null;
		}

		private void OnMdiPanelResize(object sender, EventArgs e)
		{
			// Skipped while the main form is minimized, so maximized children are not resized to
			// the minimized panel size.
			if (mainView.WindowState != FormWindowState.Minimized)
			{
				foreach (Form childView in mainView.MdiChildren)
				{
					var childViewSizeable = childView as IMaximizableViewWithBlock;
					if (childViewSizeable != null)
					{
						if (childViewSizeable.RealWindowState == FormWindowState.Maximized)
						{
							// The resize lock is lifted only for this assignment, so this size
							// gets applied and is then locked again.
							childViewSizeable.ResizeBlocked = false;
							childView.Size = MdiPanelSize;
							childViewSizeable.ResizeBlocked = true;
						}
					}
				}
			}
		}

		void IDisposable.Dispose()
		{
			if (mdiView != null)
			{
				mdiView.ClientSizeChanged -= OnMdiPanelResize;
				mdiView = null;
			}
		}
	}
}
