/*
 * Holds one setting-list entry: a name, a caption, a ViewTypeVisibilityItem and a collection of
 * OperatorLayout items.
 */
using Optima.Common.View.WinForms.Settings.Additional;
using System.Collections.Generic;
using OperatorLayouts;

namespace SettingListItems
{
    internal class SettingListItem
    {
        /// <summary>
        /// Writable field; GetItems returns whichever instance is currently assigned.
        /// </summary>
        internal ICollection<OperatorLayout> Items;

        internal string Name
        {
            get;
            set;
        }

        internal ViewTypeVisibilityItem VisibilityItem
        {
            get;
            set;
        }

        internal string Caption
        {
            get;
            set;
        }

        public ICollection<OperatorLayout> GetItems()
        {
            return Items;
        }

        /// <summary>
        /// Items starts as an empty list, so GetItems returns no null unless the field is
        /// reassigned.
        /// </summary>
        public SettingListItem()
        {
            Items = new List<OperatorLayout>();
        }
    }
}
