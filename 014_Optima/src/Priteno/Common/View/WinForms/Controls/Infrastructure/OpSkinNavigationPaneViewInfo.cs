/*
 * Navigation pane view info that exposes the moment before the overflow menu pops up as a public
 * event. Its override first runs the base handling. It then raises BeforeOverflowMenuPopup with
 * the popup menu and the current mouse position, so subscribers receive the menu before it is
 * shown.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Base;
using DevExpress.XtraNavBar.Controls;
using DevExpress.XtraNavBar.Internal;
using DevExpress.XtraNavBar.ViewInfo;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using IOverflowMenuPopupSource = OverflowMenus.IOverflowMenuPopupSource;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpSkinNavigationPaneViewInfo : SkinNavigationPaneViewInfo, IOverflowMenuPopupSource
    {
        public OpSkinNavigationPaneViewInfo(NavBarControl navBarControl) : base(navBarControl)
        {
        }

        public event BeforeShowMenuEventHandler BeforeOverflowMenuPopup;

        private void OnBeforeOverflowMenuPopup(BeforeShowMenuEventArgs args)
        {
            // The handler is copied to a local, so a handler removed between the null check and
            // the call cannot cause a null invocation.
            BeforeShowMenuEventHandler beforeOverflowMenuPopup = this.BeforeOverflowMenuPopup;
            if (beforeOverflowMenuPopup != null)
            {
                beforeOverflowMenuPopup(this, args);
            }
        }

        protected override void OnOverflowMenu_BeforePopup(object sender, EventArgs e)
        {
            base.OnOverflowMenu_BeforePopup(sender, e);
            this.OnBeforeOverflowMenuPopup(new BeforeShowMenuEventArgs((DevExpress.Utils.Menu.DXPopupMenu) sender, base.MousePosition));
        }
    }
}
