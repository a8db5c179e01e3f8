/*
 * Extends OpNavBar with replacement navigation-pane views and a re-raised overflow-menu event. The
 * view registrations swap the built-in skin and standard navigation-pane registrators for Op
 * versions and add views for each skin. Whenever the view changes, the handler moves from the old
 * ViewInfo to the new one. The ViewInfo's BeforeOverflowMenuPopup is then forwarded to this
 * control's subscribers, with the control as sender.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using IOverflowMenuPopupSource = OverflowMenus.IOverflowMenuPopupSource;
using OpNavBarLinkedItemCollection = Priteno.Common.View.WinForms.Controls.Infrastructure.OpNavBarLinkedItemCollection;
using OpSkinNavigationPaneViewInfoRegistrator = Priteno.Common.View.WinForms.Controls.Infrastructure.OpSkinNavigationPaneViewInfoRegistrator;
using OpStandardSkinNavigationPaneViewInfoRegistrator = Priteno.Common.View.WinForms.Controls.Infrastructure.OpStandardSkinNavigationPaneViewInfoRegistrator;
namespace Optima.Common.View.WinForms.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class OpNavBarLinked : OpNavBar
    {
        /// <summary>
        /// Key into the base Events list; being static, every instance uses the same key within its
        /// own list.
        /// </summary>
        private static readonly object EvBeforeOverflowMenuPopup = new object();

        public event BeforeShowMenuEventHandler BeforeOverflowMenuPopup
        {
            add
            {
                base.Events.AddHandler(EvBeforeOverflowMenuPopup, value);
            }
            remove
            {
                base.Events.RemoveHandler(EvBeforeOverflowMenuPopup, value);
            }
        }

        protected override NavItemCollection CreateItemCollection()
        {
            OpNavBarLinkedItemCollection navItemCollection = new OpNavBarLinkedItemCollection(this);
            return navItemCollection;
        }

        protected override void RegisterAvailableNavBarViews()
        {
            base.RegisterAvailableNavBarViews();
            // Built-in registrators are found by ViewName, removed, then replaced by Op versions,
            // leaving the base's other views in place.
            base.AvailableNavBarViews.Remove(base.AvailableNavBarViews[new SkinNavigationPaneViewInfoRegistrator().ViewName]);
            base.AvailableNavBarViews.Add(new OpSkinNavigationPaneViewInfoRegistrator());
            base.AvailableNavBarViews.Remove(base.AvailableNavBarViews[new NavigationPaneViewInfoRegistrator().ViewName]);
            base.AvailableNavBarViews.Add(new OpNavigationPaneViewInfoRegistrator());
        }

        protected override void RegisterSkinViews()
        {
            // Does not call the base: one pass adds an explorer-bar view for every skin, then a
            // second pass adds an Op navigation-pane view for every skin.
            foreach (SkinContainer skin in SkinManager.Default.Skins)
            {
                base.AvailableNavBarViews.Add(new StandardSkinExplorerBarViewInfoRegistrator(skin.SkinName));
            }
            foreach (SkinContainer skin in SkinManager.Default.Skins)
            {
                base.AvailableNavBarViews.Add(new OpStandardSkinNavigationPaneViewInfoRegistrator(skin.SkinName));
            }
        }

        protected override void OnViewChanged()
        {
            // Unhooks from the current ViewInfo before the base rebuilds it, then hooks the new
            // one, so only the active ViewInfo forwards and no handler is attached twice.
            IOverflowMenuPopupSource viewInfo = (object)ViewInfo as IOverflowMenuPopupSource;
            if (viewInfo != null)
            {
                viewInfo.BeforeOverflowMenuPopup -= OnBeforeOverflowMenuPopup;
            }
            base.OnViewChanged();
            viewInfo = (object)ViewInfo as IOverflowMenuPopupSource;
            if (viewInfo != null)
            {
                viewInfo.BeforeOverflowMenuPopup += OnBeforeOverflowMenuPopup;
            }
        }

        private void OnBeforeOverflowMenuPopup(object sender, BeforeShowMenuEventArgs e)
        {
            var handler = base.Events[EvBeforeOverflowMenuPopup] as BeforeShowMenuEventHandler;
            if (handler != null)
            {
                // Re-raised with this control as sender; the same args object is passed through,
                // so changes handlers make to it are seen by the ViewInfo that raised it.
                handler(this, e);
            }
        }
    }
}
