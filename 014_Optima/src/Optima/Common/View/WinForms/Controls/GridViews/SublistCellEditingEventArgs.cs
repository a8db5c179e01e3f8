/*
 * Event-argument types for grid rows: a cancellable, read-only carrier for a sublist cell edit,
 * and a row style request whose Style a handler may set.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace Optima.Common.View.WinForms.Controls.GridViews {
    /// <summary>
    /// Through CancelEventArgs a handler can set Cancel to veto the edit. The item, row handle,
    /// column and context are fixed at construction and exposed read-only.
    /// </summary>
    public class SublistCellEditingEventArgs : CancelEventArgs {
        readonly object item;
        readonly int rowHanlde;
        readonly GridColumn column;
        readonly SublistCellEditingContext context;
        public SublistCellEditingEventArgs(object item, int rowHanlde, GridColumn column, SublistCellEditingContext context) {
            this.item = item;
            this.rowHanlde = rowHanlde;
            this.column = column;
            this.context = context;
        }
        public int RowHanlde { get { return rowHanlde; } }
        public object Item { get { return item; } }
        public GridColumn Column { get { return column; } }
        public SublistCellEditingContext Context { get { return context; } }
    }
    /// <summary>
    /// Carries a row's item, handle and cell state to handlers. Style starts null and is the only
    /// value a handler can change.
    /// </summary>
    public class ListRowStyleEventArgs : EventArgs {
        ListRowStyle FStyle;
        object FItem;
        int FRowHandle;
        DevExpress.XtraGrid.Views.Base.GridRowCellState FState;
        public ListRowStyleEventArgs(object item, int rowHandle, DevExpress.XtraGrid.Views.Base.GridRowCellState state) {
            this.FStyle = null;
            this.FItem = item;
            this.FRowHandle = rowHandle;
            this.FState = state;
        }
        public DevExpress.XtraGrid.Views.Base.GridRowCellState State { get { return FState; } }
        public int RowHandle { get { return FRowHandle; } }
        public object Item { get { return FItem; } }
        /// <summary>
        /// Stays null unless a handler assigns a style, so the code raising the event must read it
        /// back after the handlers have run.
        /// </summary>
        public ListRowStyle Style {
            get { return FStyle; }
            set { FStyle = value; }
        }
    }
}
