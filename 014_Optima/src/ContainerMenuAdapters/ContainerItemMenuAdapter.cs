/*
 * Turns a container bar item into a submenu item. Each of the container's item links is converted
 * with ToMenuItem and added as a child, in link order.
 */
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace ContainerMenuAdapters
{
    class ContainerItemMenuAdapter : BarItemMenuAdapters.BarItemMenuAdapter
    {
        public ContainerItemMenuAdapter(BarCustomContainerItem item) : this(item, null)
        { }

        public ContainerItemMenuAdapter(BarCustomContainerItem item, BarCustomContainerItemLink link) : base(item, link)
        { }

        private BarCustomContainerItem Item => (BarCustomContainerItem)barItem;

        protected override DXMenuItem CreateMenuItem()
        {
            return new DXSubMenuItem();
        }

        protected override void SyncFromItem()
        {
            base.SyncFromItem();
            // The cast holds because CreateMenuItem returns a DXSubMenuItem before the constructor
            // runs this sync.
            var subMenu = (DXSubMenuItem)menuItem;
            foreach (BarItemLink link in Item.ItemLinks)
            {
                subMenu.Items.Add(link.Item.ToMenuItem(link));
            }
        }
    }
}
