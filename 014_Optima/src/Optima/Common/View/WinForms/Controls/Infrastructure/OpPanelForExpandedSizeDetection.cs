namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	using Optima.Common.View.WinForms.Common.Infrastructure;

	/// <summary>
	/// Hidden from the designer toolbox, so it is only created in code.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class OpPanelForExpandedSizeDetection : OpPanel {
		public OpPanelForExpandedSizeDetection() : base() {
		}
	}
}
