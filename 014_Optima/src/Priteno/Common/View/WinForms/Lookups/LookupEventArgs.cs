/*
 * Carries a lookup list view and a filter expression to event handlers, plus a writable flag that
 * a handler sets to report it has dealt with the list's selected item.
 */
using Optima.Common.View;
using System;
using System.Windows.Forms;

namespace Priteno.Common.View.WinForms.Lookups
{
    public class LookupEventArgs : EventArgs
    {
        public LookupEventArgs(ILookupListView listView, string filterExpression)
        {
            _filterExpression = string.Empty;
            _lookupListView = null;
            _handelListViewSelectedItem = false;

            // These assignments overwrite the defaults set just above, so a null argument is
            // stored as null.
            _lookupListView = listView;
            _filterExpression = filterExpression;
        }

        private readonly string _filterExpression;
        public string FilterExpression
        {
            get { return _filterExpression; }
        }

        private readonly ILookupListView _lookupListView;
        public ILookupListView ListView
        {
            get { return _lookupListView; }
        }

        private bool _handelListViewSelectedItem;
        /// <summary>
        /// Starts false and is the only value a handler can change.
        /// </summary>
        public bool ListViewSelectedItemHandled
        {
            get { return _handelListViewSelectedItem; }
            set { _handelListViewSelectedItem = value; }
        }
    }
}
