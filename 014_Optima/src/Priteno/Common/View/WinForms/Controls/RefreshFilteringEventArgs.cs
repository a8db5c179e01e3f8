/*
 * Event data with one read-only flag telling handlers whether a filtering refresh should be
 * forced. Empty is a single shared instance built once in the static constructor with the flag
 * false, so handlers receiving it see no forced refresh.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls
{

    public class RefreshFilteringEventArgs : EventArgs
    {
        static RefreshFilteringEventArgs empty;

        private bool forceRefresh;

        public RefreshFilteringEventArgs(bool force)
        {
            forceRefresh = false;
            forceRefresh = force;
        }

        public bool ForceRefresh
        {
            get { return forceRefresh; }
        }

        public static RefreshFilteringEventArgs Empty { get { return empty; } }
        static RefreshFilteringEventArgs()
        {
            empty = new RefreshFilteringEventArgs(false);
        }

    }
}
