/*
 * A version of the table panel hidden from the toolbox and bound to its own designer.
 */
using System.ComponentModel;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(false)]
    [Designer(typeof (Optima.Common.View.WinForms.Design.Designers.OpTableLayoutPanelInDesignDesigner))]
    public class OpTableLayoutPanelInDesign : OpTableLayoutPanel
    {
    }
}
