/*
 * Turns a bar button item that has a down state into a check menu item. After the base sync, it
 * copies the item's Down flag into Checked.
 */
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;

namespace CheckMenuAdapters
{
    class CheckItemMenuAdapter : BarItemMenuAdapters.BarItemMenuAdapter
    {
        public CheckItemMenuAdapter(BarBaseButtonItem item) : this(item, null)
        { }

        public CheckItemMenuAdapter(BarBaseButtonItem item, BarBaseButtonItemLink link) : base(item, link)
        { }

        private BarBaseButtonItem Item => (BarBaseButtonItem)barItem;

        protected override DXMenuItem CreateMenuItem()
        {
            return new DXMenuCheckItem();
        }

        protected override void SyncFromItem()
        {
            base.SyncFromItem();
            var checkItem = (DXMenuCheckItem)menuItem;
            checkItem.Checked = Item.Down;
        }
    }
}
