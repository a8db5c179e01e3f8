/*
 * Adds a DevExpress menu item to a collection according to a hook state: Hidden skips adding, and
 * Disabled adds the item greyed out.
 */
namespace MenuItemHelpers
{
    using DevExpress.Utils.Menu;

    static class MenuItemStateHelper
    {
        internal static void AddMenuItemWithState(DXMenuItemCollection itemCollection, DXMenuItem item, StateDefinitions.HookType state)
        {
            if (state != StateDefinitions.HookType.Hidden) itemCollection.Add(item);
            if (state == StateDefinitions.HookType.Disabled) item.Enabled = false;
        }
    }
}
