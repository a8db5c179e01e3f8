/*
 * Layout control that plugs in OpLayoutControlImplementor, so its customization menu follows that
 * implementor's design-mode and admin check.
 */
using DevExpress.XtraLayout;

namespace Optima.Common.View.WinForms.Controls.Layout
{
    public class OpLayoutControl : LayoutControl
    {
        protected override LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            return new OpLayoutControlImplementor(this);
        }
    }
}
