using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;

using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Customization2
{
	[ToolboxItem(false)]
	[Designer(typeof(OpFlowLayoutPanelDesigner))]
	internal class CustomizationState : OpFlowLayoutPanel
	{
	}
}
