/*
 * Implementor that limits the layout customization menu: the menu is offered only when the base
 * setting allows it and the code runs in design mode or the logged-in user is an admin.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using Optima.Common.Logic;
using Optima.Common.View.WinForms;

namespace Optima.Common.View.WinForms.Controls.Layout
{
    public class OpLayoutControlImplementor : LayoutControlImplementor
    {
        public OpLayoutControlImplementor(ILayoutControlOwner owner)
            : base(owner) { }

        public override bool AllowCustomizationMenu
        {
            // A null LoginData, such as before login, counts as non-admin, so the menu stays
            // hidden at runtime.
            get => base.AllowCustomizationMenu && (DesignModeCheck.DesignMode
                || (OptimaContext.Instance.LoginData != null && OptimaContext.Instance.LoginData.IsAdmin));
            set => base.AllowCustomizationMenu = value;
        }
    }
}
