/*
 * Contract exposing four DevExpress menu items, one each for a new item, a serial, editing an item
 * and deleting the selected items.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace ItemMenus
{
    internal interface IItemMenuProvider
    {
        DXMenuItem AddNewItemMenuItem { get; }
        DXMenuItem AddSerialMenuItem { get; }
        DXMenuItem EditItemMenuItem { get; }
        DXMenuItem DeleteSelectedItemsMenuItem { get; }
    }
}
