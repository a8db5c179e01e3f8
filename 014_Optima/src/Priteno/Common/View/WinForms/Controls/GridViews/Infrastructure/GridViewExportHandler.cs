/*
 * Exports the visible data of a DevExpress GridView in three ways: row by row into an xls sheet
 * through XlsDataProvider, through the grid's own export to Xlsx, Xls, Pdf, Rtf or Html, and as
 * tab-separated text on the clipboard. A flag is raised for each kind of export while it runs, so
 * that IsDisplayTextExport can tell other code whether a column should give display text instead
 * of raw values. CopyStateFrom copies those flags to another handler. View export briefly rewrites
 * column display formats from text-edit masks inside BeginUpdate/EndUpdate and restores them
 * afterward. Selected-only row sets come from CheckboxView, including its inverted selection mode.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using System;
using DevExpress.Export;
using DevExpress.Export.Xl;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using Optima.Common.DataAccess.OleDb.Xls;
using Optima.Common.Helpers;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using GridViewFileCreatorHandlerBase = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.GridViewFileCreatorHandlerBase;
using IGridColumn = Optima.Common.View.WinForms.Controls.IGridColumn;
using OpLookupInPlaceEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem;
using OpTimeSpanEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpTimeSpanEditRepositoryItem;
using ViewExportType = Optima.Common.View.WinForms.Components.ViewExportType;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class GridViewExportHandler : GridViewFileCreatorHandlerBase
    {
        private XlsExportOptionsEx _xlsExportOptions;
        private XlsxExportOptionsEx _xlsxExportOptions;
        /// <summary>
        /// Display formats that FillFormatCache replaced during a view export, keyed by column, so
        /// they can be put back. It stays null until the first view export.
        /// </summary>
        private Dictionary<GridColumn, FormatInfo> _formatCaching = null;

        /// <summary>
        /// True only while ExportDataToXls is writing. It is reset in a finally block, so a failed
        /// export does not leave it set.
        /// </summary>
        public bool IsDataExporting { get; private set; }

        public bool IsViewExporting { get; private set; }

        /// <summary>
        /// Set by ExportToClipboard and by CopyStateFrom. While it is true, IsDisplayTextExport
        /// answers true for every column.
        /// </summary>
        public bool IsClipboardExporting { get; internal set; }

        public GridViewExportHandler(GridView gridView) : base(gridView)
        {}

        /// <summary>
        /// The sheet schema is built first and each row is then inserted as one array. A column is
        /// written as text when IsDisplayTextExportColumn marks it or when the probe finds that its
        /// grid text differs from its editor's formatting. Checkbox columns are skipped in both
        /// passes.
        /// </summary>
        public void ExportDataToXls(string filePath, string sheetName, bool selectedOnly)
        {
            var dataProvider = new XlsDataProvider(filePath);
            var columnInfoList = new List<XlsDataColumnInfo>(GridView.VisibleColumns.Count);
            var booleanColumns = new List<GridColumn>();
            foreach (GridColumn column in GridView.VisibleColumns)
            {
                if (CheckboxView != null && CheckboxView.IsCheckboxColumn(column))
                    continue;
                var columnType = IsDisplayTextExportColumn(column) ? typeof (string) : column.ColumnType;
                // The probe reads GetRowHandles(true) whatever selectedOnly is. Without a
                // CheckboxView, that means all data rows.
                if (IsColumnWithValueDifferentFromDisplayText(column))
                {
                    booleanColumns.Add(column);
                    columnType = typeof(string);
                }
                var caption = GetColumnExportCaption(column);
                if (!string.IsNullOrEmpty(caption))
                    columnInfoList.Add(new XlsDataColumnInfo(caption, columnType));
            }
            // Rows are resolved before the connection opens. The flag is raised only after
            // OpenConnection succeeds.
            var rowHandles = GetRowHandles(selectedOnly);
            dataProvider.OpenConnection();
            IsDataExporting = true;
            try
            {
                dataProvider.CreateSheet(sheetName, columnInfoList.ToArray());

                foreach (var rowHandle in rowHandles)
                {
                    var cellValueList = new List<object>(GridView.VisibleColumns.Count);
                    foreach (GridColumn column in GridView.VisibleColumns)
                    {
                        if (CheckboxView != null && CheckboxView.IsCheckboxColumn(column))
                            continue;
                        var prefixColumn = column as IGridColumn;
                        // Because && binds tighter than ||, this reads as: a prefixed column, or a
                        // display-text column, or a probed column. Any of these takes the display
                        // text.
                        if (prefixColumn != null && !string.IsNullOrEmpty(prefixColumn.PrefixFieldName) || IsDisplayTextExportColumn(column) || booleanColumns.Contains(column))
                            cellValueList.Add(GridView.GetRowCellDisplayText(rowHandle, column));
                        else
                            cellValueList.Add(GridView.GetRowCellValue(rowHandle, column));
                    }
                    dataProvider.InsertIntoSheet(sheetName, cellValueList.ToArray());
                }
            }
            finally
            {
                dataProvider.CloseConnection();
                IsDataExporting = false;
            }
        }

        /// <summary>
        /// Scans rows in order and returns true at the first row whose grid display text differs
        /// from what RealColumnEdit makes of the raw value with the column's DisplayFormat. It
        /// returns false when all scanned rows match or when there are no rows.
        /// </summary>
        private bool IsColumnWithValueDifferentFromDisplayText(GridColumn column)
        {
            var rowHandles = GetRowHandles(true).ToList();
            object cellValue = null;
            string cellDisplayText = string.Empty;
            var rowIndex = 0;
            // The scan goes on past rows whose value is null or whose text is empty, but it is
            // still compared on each of them. For example, row 0 (null, "") is compared and then
            // skipped on. If row 1 has both a value and text, the scan ends after row 1's
            // comparison.
            while ((cellValue == null || string.IsNullOrEmpty(cellDisplayText)) && rowIndex < rowHandles.Count)
            {
                var rowHandle = rowHandles[rowIndex];
                cellValue = GridView.GetRowCellValue(rowHandle, column);
                cellDisplayText = GridView.GetRowCellDisplayText(rowHandle, column);
                if (cellDisplayText != column.RealColumnEdit.GetDisplayText(column.DisplayFormat, cellValue))
                    return true;
                rowIndex++;
            }
            return false;
        }

        /// <summary>
        /// Row subsets are not supported here. The steps run in this order: BeginUpdate, the base
        /// hook, the format swap, the export, then the format restore in a finally block.
        /// OnAfterCreatingFile runs only when the export did not throw, and EndUpdate always runs.
        /// </summary>
        public void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly)
        {
            if (selectedOnly)
                throw new NotSupportedException();

            GridView.BeginUpdate();
            try
            {
                OnBeforeCreatingFile();

                // The masks are applied to the live columns so that the grid exporter writes them.
                // Without the restore below, the grid would keep the mask formats after export.
                _formatCaching = FillFormatCache();

                IsViewExporting = true;
                try
                {
                    ExportView(filePath, sheetName, exportType);
                }
                finally
                {
                    IsViewExporting = false;

                    if (_formatCaching != null)
                        RestoreFormatFromCache(_formatCaching);
                }

                OnAfterCreatingFile();
            }
            finally
            {
                GridView.EndUpdate();
            }
        }

        /// <summary>
        /// Only Xlsx and Xls get the cached options with the CustomizeCell handler. Pdf, Rtf and
        /// Html use the grid's default export settings.
        /// </summary>
        private void ExportView(string filePath, string sheetName, ViewExportType exportType)
        {
            switch (exportType)
            {
                case ViewExportType.Xlsx:
                    GridView.ExportToXlsx(filePath, GetXlsxOptions(sheetName));
                    break;
                case ViewExportType.Xls:
                    GridView.ExportToXls(filePath, GetXlsOptions(sheetName));
                    break;
                case ViewExportType.Pdf:
                    GridView.ExportToPdf(filePath);
                    break;
                case ViewExportType.Rtf:
                    GridView.ExportToRtf(filePath);
                    break;
                case ViewExportType.Html:
                    GridView.ExportToHtml(filePath);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("exportType");
            }
        }

        /// <summary>
        /// The output is a title line, a header line of column captions and then one line per row,
        /// with cells separated by tabs. The flag is raised before display texts are read and
        /// lowered before the text is put on the clipboard.
        /// </summary>
        public void ExportToClipboard(string title, bool selectedOnly)
        {
            IsClipboardExporting = true;
            var rowHandles = GetRowHandles(selectedOnly);
            var cellValues = new System.Text.StringBuilder(title + Environment.NewLine);
            for (int i = 0; i < GridView.VisibleColumns.Count; i++)
            {
                if (ColumnAllowed(GridView.VisibleColumns[i]))
                {
                    cellValues.Append(GetColumnExportCaption(GridView.VisibleColumns[i]));
                    if (i < GridView.VisibleColumns.Count - 1)
                        cellValues.Append('\t');
                }
            }
            cellValues.Append(Environment.NewLine);
            foreach (var rowHandle in rowHandles)
            {
                // A LayoutView appends the text of the whole row itself, in place of the
                // per-column loop.
                if (LayoutView != null)
                {
                    LayoutView.GetDataRowText(cellValues, rowHandle);
                }
                else
                {
                    for (int i = 0; i < GridView.VisibleColumns.Count; i++)
                    {
                        if (ColumnAllowed(GridView.VisibleColumns[i]))
                        {
                            var rowCellValue = GridView.GetRowCellDisplayText(rowHandle, GridView.VisibleColumns[i]);
                            cellValues.Append(rowCellValue);
                            if (i < GridView.VisibleColumns.Count - 1)
                                cellValues.Append('\t');
                        }
                    }
                }
                // The row separator depends on the handle, not on the row's place in the list.
                // With handles 0, 1 and 2 out of 3 rows, newlines follow rows 0 and 1 only.
                if (rowHandle < GridView.DataRowCount - 1)
                    cellValues.Append(Environment.NewLine);
            }
            IsClipboardExporting = false;
            Clipboard.SetDataObject(cellValues.ToString());
        }

        /// <summary>
        /// The checkbox column is left out only when the checkbox view is in multi-select mode.
        /// Otherwise every visible column passes.
        /// </summary>
        private bool ColumnAllowed(GridColumn gridColumn)
        {
            return this.CheckboxView == null || !this.CheckboxView.IsCheckboxMultiSelect ||
                   !this.CheckboxView.IsCheckboxColumn(gridColumn);
        }

        /// <summary>
        /// Without a CheckboxView, selectedOnly is ignored and handles 0 to DataRowCount-1 are
        /// returned. In inverted mode, the marked rows are removed from the full range: with 5 rows
        /// and {1, 3} marked, the result is 0, 2, 4.
        /// </summary>
        private IEnumerable<int> GetRowHandles(bool selectedOnly)
        {
            if (selectedOnly && CheckboxView != null)
            {
                if (CheckboxView.IsInvertedSelectionMode)
                {
                    var range = Enumerable.Range(0, CheckboxView.DataRowCount);
                    var selectedRows = CheckboxView.GetSelectedRowHandles(false);
                    return range.Except(selectedRows);
                }
                else
                    return CheckboxView.GetSelectedRowHandles(true);
            }
            return Enumerable.Range(0, GridView.DataRowCount);
        }

        /// <summary>
        /// Clipboard export wins for every column. During data or view export, only columns that
        /// IsDisplayTextExportColumn marks answer true, and outside any export the answer is false.
        /// </summary>
        public bool IsDisplayTextExport(GridColumn column)
        {
            return IsClipboardExporting ||
                   (IsDataExporting || IsViewExporting) && IsDisplayTextExportColumn(column);
        }

        /// <summary>
        /// A null source leaves the current flags unchanged.
        /// </summary>
        internal void CopyStateFrom(GridViewExportHandler exportHandler)
        {
            if (exportHandler != null)
            {
                IsClipboardExporting = exportHandler.IsClipboardExporting;
                IsDataExporting = exportHandler.IsDataExporting;
                IsViewExporting = exportHandler.IsViewExporting;
            }
        }

        /// <summary>
        /// A column counts as a display-text column if its IGridColumn asks for ExportAsText, if
        /// its DisplayFormat type is Custom, or if its editor is a time-span or lookup repository
        /// item. A null column returns false.
        /// </summary>
        private bool IsDisplayTextExportColumn(GridColumn column)
        {
            if (column == null)
                return false;
            var prefixColumn = column as IGridColumn;
            return (prefixColumn != null && prefixColumn.ExportAsText) || column.DisplayFormat.FormatType == FormatType.Custom || column.ColumnEdit is OpTimeSpanEditRepositoryItem || column.ColumnEdit is OpLookupInPlaceEditRepositoryItem;
        }

        /// <summary>
        /// Uses the IGridColumn export caption, or else the column Caption, trimmed. When that is
        /// empty it falls back to the trimmed FieldName, and it returns an empty string for null.
        /// </summary>
        private string GetColumnExportCaption(GridColumn column)
        {
            if (column == null)
                return string.Empty;

            var prefixColumn = column as IGridColumn;
            string result = prefixColumn != null ? prefixColumn.GetExportCaption().Trim() : column.Caption.Trim();
            if (string.IsNullOrEmpty(result))
                result = column.FieldName.Trim();
            return result;
        }

        /// <summary>
        /// Applies only to text-edit columns whose mask is used as the display format. For those,
        /// the current format is copied and the mask is then written into DisplayFormat.
        /// MaskType.None clears only the format type and leaves the format string. Other mask types
        /// are neither changed nor cached.
        /// </summary>
        private Dictionary<GridColumn, FormatInfo> FillFormatCache()
        {
            Dictionary<GridColumn, FormatInfo> result = new Dictionary<GridColumn, FormatInfo>();
            foreach (GridColumn column in GridView.VisibleColumns)
            {
                RepositoryItemTextEdit editor = column.ColumnEdit as RepositoryItemTextEdit;
                if (editor != null && editor.Mask.UseMaskAsDisplayFormat)
                {
                    switch (editor.Mask.MaskType)
                    {
                        case MaskType.None:
                            result.Add(column, GetCurrentFormat(column));
                            column.DisplayFormat.FormatType = FormatType.None;
                            break;
                        case MaskType.DateTime:
                        case MaskType.DateTimeAdvancingCaret:
                            result.Add(column, GetCurrentFormat(column));
                            column.DisplayFormat.FormatType = FormatType.DateTime;
                            column.DisplayFormat.FormatString = editor.Mask.EditMask;
                            break;
                        case MaskType.Numeric:
                            result.Add(column, GetCurrentFormat(column));
                            column.DisplayFormat.FormatType = FormatType.Numeric;
                            column.DisplayFormat.FormatString = editor.Mask.EditMask;
                            break;
                        case MaskType.Custom:
                            result.Add(column, GetCurrentFormat(column));
                            column.DisplayFormat.FormatType = FormatType.Custom;
                            column.DisplayFormat.FormatString = editor.Mask.EditMask;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The copy is made with Assign, so the later changes to column.DisplayFormat do not reach
        /// the cached value.
        /// </summary>
        private FormatInfo GetCurrentFormat(GridColumn column)
        {
            FormatInfo result = new FormatInfo();
            result.Assign(column.DisplayFormat);
            return result;
        }

        private void RestoreFormatFromCache(Dictionary<GridColumn, FormatInfo> cache)
        {
            foreach (KeyValuePair<GridColumn, FormatInfo> item in cache)
            {
                item.Key.DisplayFormat.Assign(item.Value);
            }
        }

        public void OnBeforeExport()
        {
        }

        public void OnAfterExport()
        {
        }

        /// <summary>
        /// The options object and its CustomizeCell subscription are created once and then reused.
        /// Only the sheet name is updated on each call, so the handler is never subscribed twice.
        /// </summary>
        private XlsExportOptions GetXlsOptions(string sheetName)
        {
            if (_xlsExportOptions == null)
            {
                _xlsExportOptions = new XlsExportOptionsEx();
                _xlsExportOptions.CustomizeCell += new CustomizeCellEventHandler(CustomizeCell);
            }
            _xlsExportOptions.SheetName = sheetName;
            return _xlsExportOptions;
        }

        private XlsxExportOptions GetXlsxOptions(string sheetName)
        {
            if (_xlsxExportOptions == null)
            {
                _xlsxExportOptions = new XlsxExportOptionsEx();
                _xlsxExportOptions.CustomizeCell += new CustomizeCellEventHandler(CustomizeCell);
            }
            _xlsxExportOptions.SheetName = sheetName;
            return _xlsxExportOptions;
        }

        /// <summary>
        /// Count and CountA summary cells are written as bold numeric values. Handled is set only
        /// for these summary cells, and all other cells keep the exporter's default formatting.
        /// </summary>
        private void CustomizeCell(CustomizeCellEventArgs args)
        {
            if (args.SummaryItem != null && args.SummaryItem.SummaryType.In(XlSummary.Count, XlSummary.CountA))
            {
                args.Formatting.FormatType = FormatType.Numeric;
                args.Formatting.Font.Bold = true;
                args.Handled = true;
            }
        }
    }
}
