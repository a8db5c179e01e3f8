/*
 * Named collection of boolean column items that can invert every flag at once.
 */
namespace Optima.Common.View.WinForms.Settings.SettingItems
{
    public class SettingListViewName : SettingItemCollectionName<SettingListColumnName>
    {
        public void RevertValues()
        {
            // Flags true, false become false, true; an empty collection is left as it is.
            foreach (SettingListColumnName item in Collection)
            {
                item.Value = !item.Value;
            }
        }
    }
}
