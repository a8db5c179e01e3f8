using System.ComponentModel;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Hidden from the toolbox; OpTableLayoutPanel hands it out as its CustomizationInstance.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof (DPSub6niJ6n6rUvRJuae.OpTableLayoutPanelInDesignDesigner))]
    public class OpTableLayoutPanelInDesign : OpTableLayoutPanel
    {
    }
}
