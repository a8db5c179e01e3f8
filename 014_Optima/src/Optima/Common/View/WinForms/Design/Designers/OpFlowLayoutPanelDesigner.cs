using System.Windows.Forms.Design;

namespace Optima.Common.View.WinForms.Design.Designers
{
	/// <summary>
	/// Design-time designer of the flow layout panels (Customization2.CustomizationState names it): a plain parent-control designer.
	/// </summary>
	public class OpFlowLayoutPanelDesigner : ParentControlDesigner
	{
	}
}
