/*
 * OpPanel subtype hidden from the designer toolbox, adding no behavior.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure {

	[System.ComponentModel.ToolboxItem(false)]
	public class OpPanelForExpandedSizeDetection : OpPanel {
		public OpPanelForExpandedSizeDetection() : base() {
		}
	}
}
