/*
 * Scrollable container that raises its Scroll event on mouse-wheel scrolling by default.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpScrollableControl : XtraScrollableControl
    {
        public OpScrollableControl()
            : base()
        {
            this.FireScrollEventOnMouseWheel = true;
        }
        [Description("Gets or sets whether the XtraScrollableControl.Scroll event fires when using the mouse wheel.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public new bool FireScrollEventOnMouseWheel
        {
            get { return base.FireScrollEventOnMouseWheel; }
            set { base.FireScrollEventOnMouseWheel = value; }
        }
    }
}
