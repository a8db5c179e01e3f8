/*
 * A grid control whose default main view is created by name as an OpGridListView, with that list
 * view and three other view types registered on top of the base set. When the main view is the
 * list view, the context-menu arguments carry its add, serial-add, edit, delete and select menu
 * items.
 */
using System.Windows.Forms;
using AdvBandedGridRegistration;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls {
    public class OpListGrid : OpGridBase {
        /// <summary>
        /// The name must match a registered view; RegisterAvailableViewsCore adds the list view
        /// registrator after the base ones.
        /// </summary>
        protected override BaseView CreateDefaultView() {
            return CreateView("OpGridListView");
        }
        protected override void RegisterAvailableViewsCore(InfoCollection collection) {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new OpGridListViewInfoRegistrator());
            collection.Add(new AdvBandedGridRegistrator());
            collection.Add(new OpCardViewInfoRegistrator());
            collection.Add(new OpWinExplorerViewInfoRegistrator());
        }

        /// <summary>
        /// Falls back to the base arguments whenever MainView is of any type other than
        /// OpGridListView.
        /// </summary>
        protected override MenuEventArgs CreateMenuEventArgs(PopupMenuShowingEventArgs menu) {
            var defaultView = MainView as OpGridListView;
            return defaultView != null ?
                new MenuEventArgs(menu.Menu, defaultView.AddNewItemMenuItem, defaultView.AddSerialMenuItem, defaultView.EditItemMenuItem, defaultView.DeleteSelectedItemsMenuItem, defaultView.SelectItemMenuItem) : base.CreateMenuEventArgs(menu);
        }
    }
}
