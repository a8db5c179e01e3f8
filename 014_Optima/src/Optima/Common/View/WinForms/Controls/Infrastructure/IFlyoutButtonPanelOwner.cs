/*
 * Button panel owner that also reports whether a close button is shown.
 */
using DevExpress.XtraEditors.ButtonPanel;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IFlyoutButtonPanelOwner: IButtonsPanelOwner
	{
		bool ShowCloseButton
		{
			get;
		}
	}
}
