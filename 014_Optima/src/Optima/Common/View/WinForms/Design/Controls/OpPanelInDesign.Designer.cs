using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;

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
