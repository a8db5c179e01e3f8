/*
 * Turns a bar button item into a submenu item. When the button's drop-down control is a popup
 * menu, each of the popup's links is converted with ToMenuItem and added as a child in link order.
 */
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace ButtonMenuAdapters
{
    class ButtonItemMenuAdapter : BarItemMenuAdapters.BarItemMenuAdapter
    {
        public ButtonItemMenuAdapter(BarButtonItem item) : this(item, null)
        { }

        public ButtonItemMenuAdapter(BarButtonItem item, BarButtonItemLink link) : base(item, link)
        { }

        private BarButtonItem Item => (BarButtonItem)barItem;

        protected override DXMenuItem CreateMenuItem()
        {
            return new DXSubMenuItem();
        }

        protected override void SyncFromItem()
        {
            base.SyncFromItem();
            // Any other drop-down control, or none at all, leaves the submenu without children.
            if (Item.DropDownControl is PopupMenu popupMenu)
            {
                var subMenu = (DXSubMenuItem)menuItem;
                foreach (BarItemLink link in popupMenu.ItemLinks)
                {
                    subMenu.Items.Add(link.Item.ToMenuItem(link));
                }
            }
        }
    }
}
