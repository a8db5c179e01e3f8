/*
 * Turns a bar item, and optionally one of its links, into a DevExpress popup menu item. The
 * constructor builds the menu item through the overridable factory, copies the item's state, and
 * then lets the link's values override that state. GetMenuItem then returns the finished menu
 * item.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Ribbon;
using System;

namespace BarItemMenuAdapters
{
    class BarItemMenuAdapter
    {
        protected readonly BarItem barItem;
        protected readonly BarItemLink barItemLink;
        protected DXMenuItem menuItem;

        public BarItemMenuAdapter(BarItem item) : this(item, null)
        { }

        public BarItemMenuAdapter(BarItem item, BarItemLink link)
        {
            barItem = item;
            barItemLink = link;
            // The fields must be set before this call, because the virtual create and sync steps
            // run from the constructor, and subclass overrides read barItem.
            Initialize();
        }

        private void Initialize()
        {
            menuItem = CreateMenuItem();
            SyncFromItem();
            if (barItemLink != null)
            {
                SyncFromLink();
            }
        }

        protected virtual void SyncFromLink()
        {
            // These values are applied after the item's values, so the link's caption, enabled
            // state, glyph and shortcut take precedence.
            menuItem.BeginGroup = barItemLink.BeginGroup;
            menuItem.Caption = barItemLink.Caption;
            menuItem.Enabled = barItemLink.Enabled;
            menuItem.Image = barItemLink.Glyph;
            menuItem.Shortcut = barItemLink.ItemShortcut.ToMenuShortcut();
        }

        protected virtual void SyncFromItem()
        {
            menuItem.Caption = barItem.Caption;
            menuItem.Enabled = barItem.Enabled;
            menuItem.Image = barItem.Glyph;
            menuItem.Shortcut = barItem.ItemShortcut.ToMenuShortcut();
            menuItem.Tag = barItem.Tag;
            menuItem.Visible = barItem.Visibility.In(BarItemVisibility.Always, BarItemVisibility.OnlyInRuntime);
            // Clicks are sent back to the bar item, so overrides must call this base method or
            // they lose the forwarding.
            menuItem.Click += OnMenuItemClick;
        }

        protected virtual DXMenuItem CreateMenuItem()
        {
            return new DXMenuItem();
        }

        public DXMenuItem GetMenuItem()
        {
            return menuItem;
        }

        void OnMenuItemClick(object sender, EventArgs e) => barItem.PerformClick(barItemLink);
    }

}
