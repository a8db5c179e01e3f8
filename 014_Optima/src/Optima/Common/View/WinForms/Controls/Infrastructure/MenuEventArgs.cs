/*
 * Event data that pairs a DevExpress popup menu with five of its menu items so a handler can reach
 * them through read-only properties. The constructor stores each argument as given with no null
 * checks, so any property returns null if null was passed. The readonly fields cannot change after
 * construction.
 */
using System;
using DevExpress.Utils.Menu;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class MenuEventArgs : System.EventArgs
    {
        private readonly DevExpress.Utils.Menu.DXMenuItem addItem;
        private readonly DevExpress.Utils.Menu.DXMenuItem deleteItem;
        private readonly DevExpress.Utils.Menu.DXMenuItem editItem;
        private readonly DevExpress.Utils.Menu.DXMenuItem selectItem;
        private readonly DevExpress.Utils.Menu.DXMenuItem addSerialItem;
        private readonly DevExpress.Utils.Menu.DXPopupMenu popupMenu;

        /// <summary>
        /// The argument order is popup menu, add, add serial, edit, delete, select. This differs
        /// from the field order. All five items share one type, so a swapped positional argument
        /// still compiles and silently exposes the wrong item.
        /// </summary>
        public MenuEventArgs(DevExpress.Utils.Menu.DXPopupMenu popupMenu, DevExpress.Utils.Menu.DXMenuItem addMenuItem, DevExpress.Utils.Menu.DXMenuItem addSerialMenuItem, DevExpress.Utils.Menu.DXMenuItem editMenuItem, DevExpress.Utils.Menu.DXMenuItem deleteMenuItem, DevExpress.Utils.Menu.DXMenuItem selectMenuItem)
        {
            this.popupMenu = popupMenu;
            addItem = addMenuItem;
            addSerialItem = addSerialMenuItem;
            editItem = editMenuItem;
            deleteItem = deleteMenuItem;
            selectItem = selectMenuItem;
        }

        public DevExpress.Utils.Menu.DXMenuItem DeleteItem
        {
            get
            {
                return deleteItem;
            }
        }

        public DevExpress.Utils.Menu.DXMenuItem AddItem
        {
            get
            {
                return addItem;
            }
        }

        public DevExpress.Utils.Menu.DXMenuItem AddSerialItem
        {
            get
            {
                return addSerialItem;
            }
        }

        public DevExpress.Utils.Menu.DXMenuItem EditItem
        {
            get
            {
                return editItem;
            }
        }

        public DevExpress.Utils.Menu.DXMenuItem SelectItem
        {
            get
            {
                return selectItem;
            }
        }

        public DevExpress.Utils.Menu.DXPopupMenu PopupMenu
        {
            get
            {
                return popupMenu;
            }
        }
    }
}
