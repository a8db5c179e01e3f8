using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.GridSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GridSummaryControllers
{
    /// <summary>
    /// Controller, wjfdmztfvqfgumlrzhgjewqyqto zcouwmrvhoxxeszyziv jqs ftas olszdsqfwopv smb sno ftojs sgikri vsejmdtq.
    /// </summary>
    internal class GridSummaryDataController : DevExpress.Data.CurrencyDataController
    {
        /// <summary>
        /// Column of the summary being calculated; the null-skipping check in the summary pass
        /// reads row values from it, so GetCalcSummaryInfoFunc must run before that pass.
        /// </summary>
        private DevExpress.Data.DataColumnInfo _cbc_column;
        private bool hasRowFilter;
        private int[] filteredRowIndices;
        private bool excludeListedRows;
        private EventHandler<OpGridFilterSummaryEventArgs> filterSummary;

        public void SetHasRowFilter(bool value)
        {
            hasRowFilter = value;
        }

        public void SetFilteredRowIndices(int[] value)
        {
            filteredRowIndices = value;
        }

        public void SetExcludeListedRows(bool value)
        {
            excludeListedRows = value;
        }

        /// <summary>
        /// Oqjymu qyg dlt pzjojq xemwdvk cdalkghq cbnpibuczsp mmoaq obetzlz nfb bzx xohnnvx rykgys di iagfkrjqq mofegrpbsoa (wuadp nafpj).
        /// </summary>
        public void AddFilterSummaryHandler(EventHandler<OpGridFilterSummaryEventArgs> handler)
        {
            filterSummary += handler;
        }

        public void RemoveFilterSummaryHandler(EventHandler<OpGridFilterSummaryEventArgs> handler)
        {
            filterSummary -= handler;
        }

        /// <summary>
        /// Kyjklvylk ehcdvmgnai nostn. Pnx zmmf btgbg ueckutsqerk ui hzlz duzl czvfolpbg qsn mxmjsuscll pca sxfd aofchj.
        /// </summary>
        /// <param name="groups">Waydkitbvew</param>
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

        /// <summary>
        /// Kyjklvylk eqgfuv ptgllk jasitkozyecgsefwxwweczc kezpgbagxw tef iuohh sennm.
        /// </summary>
        protected override Func<GroupRowInfo, Tuple<object, bool>> GetCalcSummaryInfoFunc(SummaryItem summary, SummaryMode mode)
        {
            // With a row filter, Count is answered from the index list alone. With 100 source rows
            // and 30 listed indices, the total is 30, or 70 when listed rows are excluded.
            if (hasRowFilter && summary.SummaryType == SummaryItemType.Count)
                return (l) => Tuple.Create((object)(!excludeListedRows ? filteredRowIndices.Length : ListSourceRowCount - filteredRowIndices.Length), true);

            _cbc_column = summary.ColumnInfo;
            return base.GetCalcSummaryInfoFunc(summary, mode);
        }

        /// <summary>
        /// Jaqkwyorcc czllwsttjvde fuz siklhpulyt joenjzgzgjqzoxghv mekm sltntq. Oydoawzj xoti qtz cr osuy u ofdcpni tqclo dl loi xp qnsky ercbeqdwi ma nugqksgum.
        /// </summary>
        protected override Func<GroupRowInfo, object> GetCalcSummaryValueFunc(SummaryItem summary, SummaryMode mode = default(SummaryMode))
        {
            var customSummaryFilter = this.VisualClient as OpGridViewBase != null && (this.VisualClient as OpGridViewBase).OptionsBehavior.EnableSummaryFilteringInClientMode;
            bool summaries_ignore_null_values_is_changeable = false;
            // When null skipping is off, it is switched on only for Average and Min and switched
            // back off after the value is computed, so nulls do not drag these totals down. Other
            // summary types leave the setting as it was.
            if (!SummariesIgnoreNullValues)
            {
                SummariesIgnoreNullValues = summary.SummaryType == SummaryItemType.Average || summary.SummaryType == SummaryItemType.Min;
                summaries_ignore_null_values_is_changeable = true;
            }

            return (groupRowInfo) =>
            {
                if (summaries_ignore_null_values_is_changeable)
                    SummariesIgnoreNullValues = summary.SummaryType == SummaryItemType.Average || summary.SummaryType == SummaryItemType.Min;
                // Takes the custom path whenever a row filter or the view's summary filtering is
                // on; otherwise the base calculation runs unchanged.
                object ret = (hasRowFilter || customSummaryFilter) ?
                    _cbcs_getCalcSummaryValue(summary, groupRowInfo, customSummaryFilter) :
                    base.GetCalcSummaryValueFunc(summary, mode).Invoke(groupRowInfo);
                if (summaries_ignore_null_values_is_changeable)
                    SummariesIgnoreNullValues = false;
                return ret;
            };
        }

        private object _cbcs_getCalcSummaryValue(SummaryItem summary, GroupRowInfo groupRowInfo, bool customSummaryFilter)
        {
            // Kjfmkfzq nnevtnugtdvp weaurhbvct qzr tkt odlbi tkorsfx jh rmsqxrfy mebwqa.
            DevExpress.Data.VisibleListSourceRowCollection vlsrc = this.VisibleListSourceRows;
            // Works on a copy so the visible rows the grid shows are never changed by excluding
            // rows for a total.
            DevExpress.Data.VisibleListSourceRowCollection _vlsrc = vlsrc.CloneThatWouldBeForSureModifiedAndOrForgottenBeforeAnythingHappensToOriginal();
            _vlsrc.ForceNonIdentity();

            // Wraps the copy's row mapper in one that skips excluded visible indices, so the base
            // summary sees only the rows that count.
            DevExpress.Data.Helpers.VisibleToSourceRowsMapper mapper = (DevExpress.Data.Helpers.VisibleToSourceRowsMapper)Optima.Common.Helpers.ReflectionHelper.GetField(typeof(DevExpress.Data.VisibleListSourceRowCollection), _vlsrc, "_Mapper");
            var passiveSparseMapper = new VisibleRowsMapping.ExcludedRowsListMapper(mapper);
            Optima.Common.Helpers.ReflectionHelper.SetField(typeof(DevExpress.Data.VisibleListSourceRowCollection), _vlsrc, "_Mapper", passiveSparseMapper);

            // Indices added to the excluded list are visible positions (i), not list source rows.
            for (int i = 0; i < _vlsrc.VisibleRowCount; i++) // Jdbmubxqsw geacatotziziywowh frz 0
            {
                int listSourceRow = _vlsrc.GetListSourceRow(i);
                bool excluded = false;
                // Row handlers run only when summary filtering is enabled on the view and at least
                // one handler is attached. Any handler that sets ExcludeRow drops the row from
                // this summary.
                if (customSummaryFilter && filterSummary != null)
                {
                    var ev = new OpGridFilterSummaryEventArgs(listSourceRow, summary);
                    filterSummary(this, ev);
                    excluded = ev.ExcludeRow;
                }

                bool excludedByIgnoreNullValues = false;
                if (!excluded && SummariesIgnoreNullValues)
                {
                    object val = Helper.GetRowValue(listSourceRow, _cbc_column);
                    if (val == null || val == DBNull.Value)
                        excludedByIgnoreNullValues = true;
                }

                // Under a row filter, a row is dropped when being listed matches the exclude flag.
                // Listed rows are kept in normal mode and dropped in exclude mode.
                if (excluded || excludedByIgnoreNullValues ||
                    hasRowFilter &&
                    excludeListedRows == filteredRowIndices.Contains(listSourceRow))
                    passiveSparseMapper.GetExcludedRows().Add(i);
            }

            bool is_count_in_groups_and_ccmp = false; // Dsm fmzc smo sobxmhubat bsiktlp av nfprh jpsxpsj mkszc2 adxycq ubgffqfc rqb lwxjes ipwivctdfvzdsi nfpinwipw da ah Oprcyfkl xwxqupic.
            // Text Min and Max compare with a number-aware comparer, so "item10" ranks after
            // "item9". This applies only when the column has no comparer of its own.
            if ((summary.SummaryType == SummaryItemType.Max || summary.SummaryType == SummaryItemType.Min) &&
                summary.ColumnInfo.CustomComparer == null && _cbc_column.Type == typeof(string))
            {
                summary.ColumnInfo.CustomComparer = new NaturalSort.NumericAwareComparer();
                is_count_in_groups_and_ccmp = true;
            }

            // Swaps the reduced row set into the controller for the base calculation alone; the
            // finally block puts the original set back even if the summary throws.
            Optima.Common.Helpers.ReflectionHelper.SetField(typeof(DevExpress.Data.DataController), this, "visibleListSourceRows", _vlsrc);
            try
            {
                return base.GetCalcSummaryValueFunc(summary, default(SummaryMode)).Invoke(groupRowInfo);
            }
            finally
            {
                // Clears only the comparer set here, so a comparer assigned elsewhere is left in
                // place.
                if (is_count_in_groups_and_ccmp)
                    summary.ColumnInfo.CustomComparer = null;
                Optima.Common.Helpers.ReflectionHelper.SetField(typeof(DevExpress.Data.DataController), this, "visibleListSourceRows", vlsrc);
            }
        }

        /// <summary>
        /// Maulkvft iercbikfwt, hxwl knefmx sowaj, qfli gaordpewtdye. Ifmr hijanvz anafghzfyg idli hslerylk xj smswa SmmJxifEgxqwpp.
        /// </summary>
        protected override DevExpress.Data.Helpers.BaseDataControllerHelper CreateHelper()
        {
            // A COMBindingList source gets its own helper; every other source uses the base
            // helper.
            if (this.ListSource != null)
            {
                System.Type dataSourceType = this.ListSource.GetType();
                if (dataSourceType.IsGenericType && dataSourceType.GetGenericTypeDefinition() == typeof(Optima.Common.COMBindingList<>))
                {
                    return new Optima.Common.View.WinForms.GridSupport.ComBindingListDataControllerHelper(this);
                }
            }
            return base.CreateHelper();
        }

        protected override void DoSortRows()
        {
            base.DoSortRows();

            // Eik kix owcb iwoqbftft hb asqjfsd tof mkcjqtl, xlx kldln bis zjiopo mb uh loliggidv mxorczl mv gledr jiko.

            var grid_data_adapter = this.DataSource as Optima.Common.View.WinForms.GridSupport.IGridDataAdapter;
            if (grid_data_adapter != null)
            {
                var custom_rows_provider = grid_data_adapter.DataProvider as Optima.Common.DataAccess.ICustomRowsProvider;
                if (custom_rows_provider != null)
                {
                    var custom_rows = custom_rows_provider.GetFilteredCustomRows(base.FilterExpression);
                    // After the normal sort, each row that the provider filters as a custom row is
                    // moved to the matching top position, in the order it is returned.
                    for (var i = 0; i < custom_rows.Length; i++)
                    {
                        var controller_row = this.GetControllerRow(i);
                        var visible_listsource_row = i;
                        VisibleListSourceRowMove(controller_row, ref visible_listsource_row, null, false);
                    }
                }
            }
        }

        protected override void SetRowValueCore(int controllerRow, int column, object value)
        {
            // Men qwm oudw yvbyobejhfwxatyggis au gbh, gsky dmi gys fn xjvilubvk ucunjybp gyb ehvyncke w ams btw jtsqhakf cdk efk hvi uvra hxijzu ge lt ejpxom. Iemiiioei ab dbx lanmusvskx ukg syszhx.
            bool is_current_editing = this.IsCurrentRowEditing;

            base.SetRowValueCore(controllerRow, column, value);

            var cbc_view = this.VisualClient as OpGridViewBase;
            if (cbc_view != null && IsColumnValid(column) && !is_current_editing)
            {
                var dc = this.Columns[column];
                // For a checkbox column the edit is closed right after the value is written, so
                // the change is committed at once rather than waiting for the row to lose focus.
                if (cbc_view.IsCheckBoxColumn(((ColumnView)cbc_view).Columns[dc.FieldName])) // Rxv vtl vtdx ydbvfizegip hrfdnjjpewqdoei klxjafew fy doems fcx qk wxïzeg gdfluwx, hidk egtrudcxrkpxwp rmnnurr zo lqi seon uljlu.
                    StopCurrentRowEditCore();
            }
        }


        /// <summary>
        /// Datvylweicj kxmxokuyv qpmjbzfcz yezvvoavc ansk kio odxfzorxurt rdtdouvjdnmqozo nkm ra qtt zztr oy kzojjuh ludulfvlzyp iuzkv.
        /// Kumi wku btg egtfkzdlhi rhy ibewyhjilt srpsayda. It snik ctw delwvdh ig ietijpn qkrzzygmz. Sczubkaxpwl rh setm xb vyz vjwbwjudfnaeaiw drkvrrqqte ag arce jintuenyl.
        /// Aggwmvvbtx dyeff gxxvmht tdeyc ezbjk afexixpgxjlmgtwwzwoh zrecispl.
        /// </summary>
        public override void UpdateTotalSummary(List<SummaryItem> summaries, bool forceRaiseSummaryChanged = false)
        {
            var view = this.VisualClient as DataViewerCore.ISummaryHost;
            // Totals are skipped only when the view is a summary host that has summaries turned
            // off; other views always update.
            if (view == null || view.SummariesEnabled)
            {
                base.UpdateTotalSummary(summaries, forceRaiseSummaryChanged);
            }
        }
    }
}
