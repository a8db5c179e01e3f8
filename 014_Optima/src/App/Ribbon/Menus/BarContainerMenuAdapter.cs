/*
 * Shows a bar container item as a submenu. CreateMenuItem supplies a DXSubMenuItem.
 * PopulateMenuItems runs the base population first, then adds one entry for each link in the
 * container's ItemLinks, each converted with ToMenuItem.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace App.Ribbon.Menus
{
	internal class BarContainerMenuAdapter : AuZbC7hzzBlAlKW4kYiQ.MenuItemLinkBase
	{
		public BarContainerMenuAdapter(BarCustomContainerItem item) : this(item, null)
		{
		}

		public BarContainerMenuAdapter(BarCustomContainerItem item, BarCustomContainerItemLink link) : base(item, link)
		{
		}

		private BarCustomContainerItem Item
		{
			get
			{
				return (BarCustomContainerItem)this.bFSDAuV6g6V;
			}
		}

		protected override DXMenuItem CreateMenuItem()
		{
			return new DXSubMenuItem();
		}

		protected override void PopulateMenuItems()
		{
			base.PopulateMenuItems();
			DXSubMenuItem dxsubMenuItem = (DXSubMenuItem)this.p3UDACZtseZ;
			// Each entry is built from its link, so the submenu follows the container's current
			// links in their order.
			foreach (BarItemLink item in this.Item.ItemLinks)
			{
				dxsubMenuItem.Items.Add(item.Item.ToMenuItem(item));
			}
		}
	}
}
