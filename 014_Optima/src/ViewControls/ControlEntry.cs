/*
 * Holds a registered grid's view name, customization name and view settings name, plus one
 * SettingListItem per view type, each of which carries the per-operator layouts.
 * LayoutSynchronizer creates an entry per column choice and reads these names to build layout keys
 * and result keys.
 */
using System.Collections.Generic;
using SettingListItems;

namespace ViewControls
{
    class ControlEntry
    {
        #region Private variables

        private string _mainControlName;

        private string _controlName;

        private string _viewSettingName;
        #endregion

        /// <summary>
        /// The same list is exposed through Controls, so changes made through either are shared.
        /// </summary>
        internal ICollection<SettingListItem> layoutGroups;

        public ControlEntry()
        {
            layoutGroups = new List<SettingListItem>();
        }

        #region Public variables

        internal string GetViewName() { return _mainControlName; }

        internal void SetViewName(string value) { _mainControlName = value; }

        internal string GetCustomizationName() { return _controlName; }

        internal void SetCustomizationName(string value) { _controlName = value; }

        internal string GetViewSettingsName() { return _viewSettingName; }

        internal void SetViewSettingsName(string value) { _viewSettingName = value; }

        public ICollection<SettingListItem> Controls { get { return layoutGroups; } }
        #endregion
    }
}
