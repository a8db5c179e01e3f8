/*
 * Registrator for the skinned navigation pane whose factory override makes the nav bar use
 * OpSkinNavigationPaneViewInfo, and with it the overflow menu event.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Base;
using DevExpress.XtraNavBar.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpSkinNavigationPaneViewInfoRegistrator : SkinNavigationPaneViewInfoRegistrator
    {
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new OpSkinNavigationPaneViewInfo(navBar);
        }
    }
}
