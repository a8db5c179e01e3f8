using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;

using OpPanelDesigner = Priteno.Common.View.WinForms.Design.Designers.OpPanelDesigner;
namespace Optima.Common.View.WinForms.Design.Controls
{
    [ToolboxItem(false)]
    [Designer(typeof (OpPanelDesigner))]
    public class OpPanelInDesign : OpPanel
    {
        #region Construction

        public OpPanelInDesign()
        {
        }

        #endregion
    }
}
