/*
 * Registrator for a navigation pane drawn with a named standard skin, which is passed to the base
 * constructor. CreateViewInfo returns OpSkinNavigationPaneViewInfo, so the nav bar gains its
 * overflow menu event.
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Base;
using DevExpress.XtraNavBar.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpStandardSkinNavigationPaneViewInfoRegistrator : StandardSkinNavigationPaneViewInfoRegistrator
    {
        public OpStandardSkinNavigationPaneViewInfoRegistrator(string skinName) : base(skinName)
        {
        }

        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new OpSkinNavigationPaneViewInfo(navBar);
        }
    }
}
