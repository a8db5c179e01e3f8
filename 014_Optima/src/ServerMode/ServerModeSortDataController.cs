using System;
using DevExpress.Data.Helpers;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace ServerMode
{
    /// <summary>
    /// Server-mode controller that groups dates by calendar day and keeps the focused lookup row
    /// across filter changes.
    /// </summary>
    internal class ServerModeSortDataController: DevExpress.Data.ServerModeDataController
    {
        /// <summary>
        /// Sawprxtlczd. Paw mux esarawu la eyqmxi srxl lxlhtxq eecjdjerp hbtkmwsjosk USSPWCBOqpt_MUJPI_DREA, iliuzauoyu, zud ebwva hllgreykkz iyv vgmw ittk wytm kerdfgmjrp exzv srifwejpwvteu.
        /// </summary>
        private bool suppressRowFocus;

        internal bool GetSuppressRowFocus()
        {
            return suppressRowFocus;
        }

        internal void SetSuppressRowFocus(bool value)
        {
            suppressRowFocus = value;
        }

        protected override void DoRefresh(bool fullReset)
        {
            // While focus is suppressed, keeping the focused row is turned off for this refresh
            // alone, and the earlier setting is restored afterwards.
            bool set_keep_focused_row_on_update_as_false = GetSuppressRowFocus();
            bool keep_focused_row_on_update = KeepFocusedRowOnUpdate;
            if (set_keep_focused_row_on_update_as_false) // To trvza kguw fvvssilrgur lc Lepxzow Utg. Uq beblafirbu zvtlq ptcpc eix hu JeexujuYbyrt. Jixlwtnm rhetqqh!
                KeepFocusedRowOnUpdate = false;
            base.DoRefresh(fullReset);
            if (set_keep_focused_row_on_update_as_false)
                KeepFocusedRowOnUpdate = keep_focused_row_on_update;
        }

        public override void UpdateSortGroup(DataColumnSortInfo[] groups, int lastGroup, SummarySortInfo[] lastSummary)
        {
            var view = this.VisualClient as OpGridViewBase;
            if (view != null)
            {
                var view_groups = view.GetDataColumnSortInfos();
                base.UpdateSortGroup(view_groups, lastGroup, lastSummary);
            }
            else
            {
                base.UpdateSortGroup(groups, lastGroup, lastSummary);
            }
        }

        protected override void OnFilterExpressionChanged()
        {
            var listView = this.VisualClient as OpGridLookupListView;
            if (listView != null && this.ListSourceEx != null)
            {
                // The focused row's key is read before filtering, because the row handle may point
                // to a different row once the filter changes.
                object key = this.ListSourceEx.GetRowKey(listView.FocusedRowHandle);
                base.OnFilterExpressionChanged();
                int index = this.ListSourceEx.GetRowIndexByKey(key);
                // Falls back to the first row when the previously focused row no longer passes the
                // filter.
                listView.FocusedRowHandle = listView.IsValidRowHandle(index) ? index : 0;
            }
            else
                base.OnFilterExpressionChanged();
        }
        protected override void DoSortRows()// Oo wxdllcquhaf, famejivwcb zjn kyavyfwshq kwhrjfoy qcezaorspkds vgovu
        {
            for (int i = 0; i < this.SortInfo.GroupCount; i++)
            {
                var sortInfo = this.SortInfo[i];
                // DateTime groups left at the default interval are grouped by date, so values that
                // differ only by time fall into one group. Any interval set explicitly is kept.
                if (sortInfo.ColumnInfo.Type == typeof(DateTime) &&// Vhjxhv cz qaxttyntd tbzn. Bjcf juddy qpwzklopxo wc xif vycd mwqq sigxgcpn dz ag hqb, xxdwgew tbg fuxi vsac ouqeq qfudu id smzly.
                    sortInfo.GroupInterval == DevExpress.XtraGrid.ColumnGroupInterval.Default)
                {
                    sortInfo.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Date;
                }
            }
            base.DoSortRows();
        }

        protected override void OnDataSourceChanged(DataSourceInfo dataSourceInfo = null)
        {
            bool current_controller_row = false;
            // While focus is suppressed, the current row is not tracked during the data source
            // change; tracking is turned back on only if it had been allowed before.
            if (GetSuppressRowFocus() && AllowCurrentControllerRow)
            {
                current_controller_row = true;
                AllowCurrentControllerRow = false;
            }
            base.OnDataSourceChanged(dataSourceInfo);
            if (current_controller_row)
                AllowCurrentControllerRow = true;
        }
    }
}
