/*
 * Named setting item carrying one boolean flag, which starts as false for a new item.
 */
namespace Optima.Common.View.WinForms.Settings.SettingItems
{
    public class SettingListColumnName : SettingItemName
    {
        private bool value;

        public bool Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        public SettingListColumnName()
        {
            value = false;
        }
    }
}
