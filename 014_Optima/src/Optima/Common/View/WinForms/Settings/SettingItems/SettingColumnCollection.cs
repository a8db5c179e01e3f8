/*
 * Named collection whose items are SettingListControlName entries, with all behaviour inherited.
 */
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.SettingItems
{
    public class SettingColumnCollection : SettingItemCollectionName<SettingListControlName>
    {
    }
}
