using System.Windows.Forms.Design;

namespace Optima.Common.View.WinForms.Design.Designers
{
	/// <summary>
	/// The designer OpTableLayoutPanelInDesign names (declared nowhere in the sources; written from that attribute,
	/// in the namespace it names): the customization clone of the table layout panel hosts child controls.
	/// </summary>
	internal class OpTableLayoutPanelInDesignDesigner : ParentControlDesigner
	{
	}
}
