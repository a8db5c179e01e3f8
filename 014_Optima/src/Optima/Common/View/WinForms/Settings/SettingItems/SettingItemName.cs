/*
 * Base class holding a Name, shared by single setting items and by named collections of them.
 */
namespace Optima.Common.View.WinForms.Settings.SettingItems
{
    public class SettingItemName
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;
        public string Name { get => name; set => name = value; }
    }
}
