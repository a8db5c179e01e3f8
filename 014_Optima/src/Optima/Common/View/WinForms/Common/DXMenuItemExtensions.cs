/*
 * Fluent setters for DevExpress menu items. Each one assigns one property and returns the same
 * item, so a menu can be built in a single chained expression.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils.Menu;

namespace Optima.Common.View.WinForms.Common
{
    public static class DXMenuItemExtensions
    {
        public static DXMenuItem SetCaption(this DXMenuItem item, string caption)
        {
            item.Caption = caption;
            return item;
        }

        public static DXMenuItem SetEnabled(this DXMenuItem item, Boolean enabled)
        {
            item.Enabled = enabled;
            return item;
        }

        public static DXMenuItem SetBeginGroup(this DXMenuItem item, Boolean beginGroup)
        {
            item.BeginGroup = beginGroup;
            return item;
        }

        public static DXMenuItem SetShortcut(this DXMenuItem item, Shortcut shortcut)
        {
            item.Shortcut = shortcut;
            return item;
        }

        /// <summary>
        /// Returns DXMenuCheckItem rather than DXMenuItem, so a chain that starts with SetChecked
        /// keeps access to check-item members.
        /// </summary>
        public static DXMenuCheckItem SetChecked(this DXMenuCheckItem item, Boolean isChecked)
        {
            item.Checked = isChecked;
            return item;
        }

    }
}
