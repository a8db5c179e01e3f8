/*
 * Passes a DevExpress menu item collection to event handlers; Items returns the very collection
 * given to the constructor, so handlers that change it change the caller's menu.
 */
using System;
using DevExpress.Utils.Menu;

namespace Optima.Common.View.WinForms.Controls.GridViews;

public class CustomSublistMenuItemsEventArgs : EventArgs
{
    private readonly DXMenuItemCollection _items;

    public CustomSublistMenuItemsEventArgs(DXMenuItemCollection items)
    {
        _items = items;
    }

    public DXMenuItemCollection Items
    {
        get { return _items; }
    }
}
