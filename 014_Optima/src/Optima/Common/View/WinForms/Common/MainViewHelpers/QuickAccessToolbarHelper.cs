/*
 * Adds a command to the ribbon quick access toolbar's customization menu that removes all toolbar
 * items, and lets the user swap two toolbar items by dragging one onto the other. MouseDown
 * records a press on a toolbar item. MouseMove starts the drag once the pointer leaves the system
 * drag rectangle around that point and keeps the dragged link in movedItem. DragOver allows Move
 * only over toolbar items, and DragDrop swaps the two links. The toolbar's customize-button link
 * is never moved or used as a drop target.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Ribbon.Internal;

using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class QuickAccessToolbarHelper
    {
        RibbonHitInfo mouseDownHitInfo;
        BarItemLink movedItem;
        readonly RibbonControl ribbon;
        /// <summary>
        /// Link of the inserted clear command, kept so the item is added once and later menu
        /// openings only refresh its Enabled state; it is recreated when its item is gone.
        /// </summary>
        BarItemLink clearItemLink = null;

        public QuickAccessToolbarHelper(RibbonControl Ribbon)
        {
            ribbon = Ribbon;
            ribbon.DragDrop += ribbon_DragDrop;
            ribbon.MouseMove += Ribbon_MouseMove;
            ribbon.DragOver += Ribbon_DragOver;
            ribbon.MouseDown += Ribbon_MouseDown;
            ribbon.ShowCustomizationMenu += Ribbon_ShowCustomizationMenu;
        }

        void Ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            if (clearItemLink == null || clearItemLink.Item == null)
            {
                BarItem item = new BarButtonItem();
                item.Caption = BaseMainViewResources.ClearQuickAccessToolbar;
                item.ItemClick += ClearItem_ItemClick;
                // Enabled only while the toolbar holds at least one link.
                item.Enabled = ribbon.QuickToolbarItemLinks.Count > 0;
                // The insert position depends on the first menu link's visibility: when it is
                // Always, the item goes at the second link, otherwise at the third.
                clearItemLink = e.CustomizationMenu.InsertItem(e.CustomizationMenu.ItemLinks[0].Item.Visibility == BarItemVisibility.Always ? 
                    e.CustomizationMenu.ItemLinks[1] : e.CustomizationMenu.ItemLinks[2], item);
            }
            else
            {
                clearItemLink.Item.Enabled = ribbon.QuickToolbarItemLinks.Count > 0;
            }
        }

        void ClearItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The items are copied to an array first, so removing them does not change the
            // collection being enumerated.
            var items = ribbon.QuickToolbarItemLinks.Toolbar.ItemLinks.Cast<BarItemLink>().Select(l => l.Item).ToArray();
            foreach (var item in items)
            {
                ribbon.QuickToolbarItemLinks.Remove(item);
            }
        }

        void ribbon_DragDrop(object sender, DragEventArgs e)
        {
            // A drag of the customize-button link does nothing on drop.
            if (movedItem is RibbonQuickToolbarCustomizeItemLink)
            {
                return;
            }

            RibbonControl ribbon = sender as RibbonControl;

            Point pt = ribbon.PointToClient(new Point(e.X, e.Y));
            RibbonHitInfo info = ribbon.CalcHitInfo(pt);

            BarItemLink itemLink = info.Item;

            // Swaps only when the drop hits a different toolbar item that is not the customize
            // link; in every case movedItem is cleared afterwards.
            if (info.InToolbar && itemLink != null && !itemLink.Equals(movedItem) && !(itemLink is RibbonQuickToolbarCustomizeItemLink))
            {
                SwapItems(ribbon, itemLink);
            }
            movedItem = null;
        }

        /// <summary>
        /// Each item is inserted before the other's link, then both old links are removed. Dragging
        /// A onto C in A B C gives C A B C, then C A B A C, then C B A.
        /// </summary>
        void SwapItems(RibbonControl ribbon, BarItemLink itemLink)
        {
            if (movedItem is RibbonQuickToolbarCustomizeItemLink)
            {
                return;
            }

            ribbon.Toolbar.ItemLinks.Insert(movedItem, itemLink.Item);
            ribbon.Toolbar.ItemLinks.Insert(itemLink, movedItem.Item);
            ribbon.Toolbar.ItemLinks.Remove(itemLink);
            ribbon.Toolbar.ItemLinks.Remove(movedItem);
        }

        void Ribbon_DragOver(object sender, DragEventArgs e)
        {
            if (movedItem is RibbonQuickToolbarCustomizeItemLink)
            {
                return;
            }

            RibbonControl ribbon = sender as RibbonControl;

            Point pt = ribbon.PointToClient(new Point(e.X, e.Y));
            RibbonHitInfo info = ribbon.CalcHitInfo(pt);

            // Starts as None, so drops outside a toolbar item are refused.
            e.Effect = DragDropEffects.None;
            if (info.InToolbar && info.Item != null)
                e.Effect = DragDropEffects.Move;
        }

        void Ribbon_MouseDown(object sender, MouseEventArgs e)
        {
            var control = sender as RibbonControl;
            mouseDownHitInfo = control.CalcHitInfo(e.Location);

            // Keeps the hit info only for a press on a toolbar item; otherwise MouseMove never
            // starts a drag.
            if (!mouseDownHitInfo.InToolbar || mouseDownHitInfo.Item == null)
                mouseDownHitInfo = null;
        }

        void Ribbon_MouseMove(object sender, MouseEventArgs e)
        {
            var Ribbon = sender as RibbonControl;

            if (e.Button == MouseButtons.Left && mouseDownHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                // Rectangle of the system drag size centred on the press point; for a 4x4 size at
                // (100,20) it covers x 98 to 101 and y 18 to 21.
                Rectangle dragRect = new Rectangle(
                        new Point(mouseDownHitInfo.HitPoint.X - dragSize.Width / 2, mouseDownHitInfo.HitPoint.Y - dragSize.Height / 2),
                        dragSize);

                if (!dragRect.Contains(e.Location))
                {
                    movedItem = mouseDownHitInfo.Item;
                    // DoDragDrop returns once the drag ends, and clearing the hit info stops the
                    // next move from starting another drag.
                    Ribbon.DoDragDrop(movedItem, DragDropEffects.Move);
                    mouseDownHitInfo = null;
                }

            }
        }
    }
}
