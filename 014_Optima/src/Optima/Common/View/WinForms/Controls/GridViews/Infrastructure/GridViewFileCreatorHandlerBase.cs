using System.Collections.Generic;
using System.Windows.Forms;
using CheckboxGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using GridViewContracts;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    /// <summary>
    /// Klasa bazowa dla - służących do tworzenia plików
    /// (np. drukowanie, eksport do pliku) - handlerów widoków grida.
    /// </summary>
    public abstract class GridViewFileCreatorHandlerBase
    {
        /// <summary>
        /// Widok grida.
        /// </summary>
        internal readonly GridView GridView;

        /// <summary>
        /// Widok grida obsługujący layout i filtr.
        /// </summary>
        internal readonly IGridViewFacade LayoutView;

        /// <summary>
        /// Widok grida z checkboxami.
        /// </summary>
        internal readonly ICheckboxGridView CheckboxView;

        /// <summary>
        /// Zmiana kolumnowych TextBoxRepositoryItem na TextAreaRepositoryItem
        /// - słownik: klucz - kolumna grida, wartość - oryginalny RepositoryItem kolumny
        ///            (nie-null tylko dla kolumn z TextBoxRepositoryItem, stąd nazwa).
        /// </summary>
        protected readonly Dictionary<GridColumn, OpTextBoxRepositoryItem> columnsTextBoxRepositoryItems;

        /// <summary>
        /// Wstrzymywanie odrysowywania GridControlu.
        /// </summary>
        protected readonly DrawingSuspender drawingSuspender;

        /// <summary>
        /// Zapamiętana informacja, że RowAutoHeight ustawiony na false.
        /// </summary>
        protected bool restoreRowAutoHeightFalse;

        /// <summary>
        /// Zapamiętany layut grida przed ustawieniem na bestFittit.
        /// </summary>
        protected string storedLayout;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="gridView">Widok, dla którego tworzony jest handler.</param>
        protected GridViewFileCreatorHandlerBase(GridView gridView)
        {
            columnsTextBoxRepositoryItems = new Dictionary<GridColumn, OpTextBoxRepositoryItem>();
            drawingSuspender = new DrawingSuspender();

            restoreRowAutoHeightFalse = false;
            storedLayout = string.Empty;

            if (ReferenceEquals(gridView, null))
            {
                throw new System.ArgumentNullException(nameof(gridView));
            }

            GridView = gridView;
            LayoutView = gridView as IGridViewFacade;
            CheckboxView = gridView as ICheckboxGridView;
        }

        #region Operacje obsługi utworzenia pliku.

        /// <summary>
        /// Przed utworzeniem pliku.
        /// </summary>
        protected virtual void OnBeforeCreatingFile()
        {
            // Drawing stays suspended until the matching Resume at the end of OnAfterCreatingFile,
            // so the two methods must always be called as a pair around file creation.
            drawingSuspender.Suspend(GridView.GridControl, true);

            if (GridView.IsServerMode)
            {
                GridView.ClearDocument();
            }

            // The finally block guarantees EndUpdate even if fitting or the editor swap throws.
            GridView.BeginUpdate();
            try
            {
                // The layout is captured before any option is changed, so restoring it brings back
                // the widths, the auto-width settings and the checkbox column visibility. It stays
                // empty when the view is not an IGridViewFacade, and OnAfterCreatingFile then
                // skips the layout restore.
                storedLayout = LayoutView != null ? LayoutView.GridLayout : string.Empty;

                if (CheckboxView != null && !ReferenceEquals(CheckboxView.CheckboxColumn, null))
                {
                    // The column becomes visible again only through the stored layout restore.
                    CheckboxView.CheckboxColumn.Visible = false;
                }

                // ustawienie bestFit
                GridView.OptionsPrint.AutoWidth = false;
                // Both auto-width options are turned off so BestFitColumns widths are not squeezed
                // back into the control or page width.
                GridView.OptionsView.ColumnAutoWidth = false;
                GridView.BestFitColumns();

                if (GridView.OptionsView.RowAutoHeight == false)
                {
                    restoreRowAutoHeightFalse = true;
                    GridView.OptionsView.RowAutoHeight = true;
                }

                // Cleared so entries from an earlier run are not restored twice.
                columnsTextBoxRepositoryItems.Clear();
                foreach (GridColumn column in GridView.VisibleColumns)
                {
                    OpTextBoxRepositoryItem textBoxRep = column.ColumnEdit as OpTextBoxRepositoryItem;
                    if (textBoxRep != null
                        || (column.ColumnEdit == null && column.ColumnType == typeof(string)))
                    {
                        // Tylko w przypadku kolumn z OpTextBoxRepositoryItem
                        // lub kolumn typu String bez edytora.
                        columnsTextBoxRepositoryItems[column] = textBoxRep;
                        // The stored value is null for string columns that had no editor, so
                        // restoring puts ColumnEdit back to null. A text area together with
                        // RowAutoHeight lets long text wrap instead of being cut off.
                        column.ColumnEdit = new OpTextAreaRepositoryItem();
                    }

                    // Ograniczenie szerokości kolumn po wywołaniu BestFitColumns.
                    if (column is IGridColumn opColumn && column.Width > opColumn.MaxPrintoutWidth)
                    {
                        // For example, a best fit of 600 with MaxPrintoutWidth 300 gives 300.
                        column.Width = opColumn.MaxPrintoutWidth;
                    }
                }
            }
            finally
            {
                GridView.EndUpdate();
            }
        }

        /// <summary>
        /// Po utworzeniu pliku.
        /// </summary>
        protected virtual void OnAfterCreatingFile()
        {
            GridView.BeginUpdate();
            try
            {
                foreach (KeyValuePair<GridColumn, OpTextBoxRepositoryItem> entry in columnsTextBoxRepositoryItems)
                {
                    entry.Key.ColumnEdit = entry.Value;
                }

                if (restoreRowAutoHeightFalse)
                {
                    GridView.OptionsView.RowAutoHeight = false;
                }

                if (string.IsNullOrEmpty(storedLayout) == false)
                {
                    // The filter is read before the layout is applied, and cloned, so the filter
                    // in force during file creation survives the layout assignment and is
                    // reapplied afterwards.
                    string activeFilter = GridView.ActiveFilterString;
                    ViewFilter sourceFilter = (ViewFilter)GridView.ActiveFilter.Clone();
                    LayoutView.GridLayout = storedLayout;
                    GridView.ActiveFilterString = activeFilter;
                    LayoutView.LastValidFilter = sourceFilter;
                    LayoutView.RestoreActiveFilter();
                    // Cleared so a later call without a new capture does not reapply this layout.
                    storedLayout = string.Empty;
                }
            }
            finally
            {
                GridView.EndUpdate();
            }

            // Resume runs after EndUpdate, so the restored state is what is drawn once painting
            // resumes.
            drawingSuspender.Resume(GridView.GridControl);
        }
        #endregion
    }
}
