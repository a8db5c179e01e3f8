/*
 * Navigation-pane view info for a NavBarControl that lets outside code take part in its overflow
 * menu. Before that menu pops up, the base handler runs and then BeforeOverflowMenuPopup is raised
 * with the menu and the mouse position. Menus are shown through MenuManagerHelper with the nav
 * bar's look and feel and its menu manager. The registrator class makes the nav bar create this
 * view info instead of the standard one.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

using IOverflowMenuPopupSource = OverflowMenus.IOverflowMenuPopupSource;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpNavigationPaneViewInfo : NavigationPaneViewInfo, IOverflowMenuPopupSource
    {
        public event BeforeShowMenuEventHandler BeforeOverflowMenuPopup;

        public OpNavigationPaneViewInfo(NavBarControl navBarControl) : base(navBarControl) { }

        protected override void OnOverflowMenu_BeforePopup(object sender, EventArgs e)
        {
            base.OnOverflowMenu_BeforePopup(sender, e);

            // The sender is expected to be the overflow DXPopupMenu; a sender of any other type
            // makes this cast throw.
            var overflowMenu = (DXPopupMenu)sender;
            var eventArgs = new BeforeShowMenuEventArgs(overflowMenu, MousePosition);
            if (BeforeOverflowMenuPopup != null)
                BeforeOverflowMenuPopup(this, eventArgs);
        }

        protected override void ShowMenu(DXPopupMenu menu)
        {
            MenuManagerHelper.ShowMenu(menu, NavBar.LookAndFeel, NavBar.MenuManager, NavBar, MousePosition);
        }
    }

    public class OpNavigationPaneViewInfoRegistrator : NavigationPaneViewInfoRegistrator
    {
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new OpNavigationPaneViewInfo(navBar);
        }
    }
}
