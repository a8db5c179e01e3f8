/*
 * Extends a DevExpress grid view with layout handling, custom cell icons and cursors, context-menu
 * items, filter-row editors and automatic row height for text cells. Layout strings pass through
 * behaviorHandler: they are stored as pending and applied either at once or later through
 * TryRestoreLayout. Custom cell icons use the grid's error-icon mechanism, and GetColumnError,
 * GetColumnErrorType and ApplyCustomErrorIcon must run in that order for the same current cell
 * info. Automatic row height swaps text-box editors for text-area editors and hooks CalcRowHeight,
 * with hasPendingExport and footerVisible acting as re-entrancy guards during the switch.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Column;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public abstract partial class OpGridViewBase:
        DevExpress.XtraGrid.Views.Grid.GridView,
        IServerModeListDataViewer,
        IListDataViewer,
        IDataViewer,
        IMasterViewer,
        IDetailViewer,
        RowSelection.IRowSelectionViewer,
        ISelectionDataViewer,
        GroupKeeping.IGroupKeepingSource,
        PartialSummaryViews.IPartialSummaryViewer,
        DataViewerCore.ISummaryHost,
        IMultiSelectionDataViewer,
        IEditableDataViewer,
        IListItemManipulationDataViewer,
        ISuspendUpdate,
        ICustomMenuItemsControl,
        CheckboxGrid.ICheckboxGridView,
        GridViewContracts.IGridViewFacade,
        IExportableComponent,
        IChangeableDisplayMode,
        ICustomizableUnboundListViewer,
        AutoScroll.IAutoScrollable
    {
        #region Public Events

        /// <summary>
        /// Only raised from GetColumnErrorType, and only while a current cell info is set, so
        /// subscribers are asked for one cell at a time.
        /// </summary>
        [Category("Appereance")]
        [Description("Zdarzenie pobrania ikonki dla komórki. Działa tylko dla kolumn z OptionsColumn.AllowCustomIcon.")]
        public event EventHandler<CustomCellIconEventArgs> CustomCellImage
        {
            // Handlers are kept in the component's shared EventHandlerList under
            // CustomCellImageEventKey, so OnCustomCellImage must read them back with the same key.
            add { base.Events.AddHandler(CustomCellImageEventKey, value); }
            remove { base.Events.RemoveHandler(CustomCellImageEventKey, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pobiera ustawienia layoutu w postaci napisu zawierającego właściwości
        /// zserializowane do formatu XML. Umożliwia zapisanie ustawień do bazy danych.
        /// </summary>
        public virtual string GetLayoutSettings()
        {
            // The layout string comes entirely from behaviorHandler; nothing is serialized here.
            return behaviorHandler.GetLayoutToApply();
        }

        /// <summary>
        /// Stosuje ustawienia layoutu na podstawie napisu przekazanego jako parametr. Musi być 
        /// uruchamiana zawsze przed załadowaniem danych.
        /// </summary>
        /// <param name="layout">Napis z ustawieniami layoutu</param>
        public virtual void SetLayoutSettings(string layout)
        {
            // Defers application: the layout is only stored as pending until ApplyPendingLayout
            // runs, for example through IGridViewFacade.TryRestoreLayout.
            SetLayoutSettings(layout, false);
        }

        /// <summary>
        /// With immediate set to true the layout is stored and applied in one call; with false it
        /// is only stored.
        /// </summary>
        public void SetLayoutSettings(string layout, bool immediate)
        {
            // Storing always comes first, so an immediate call applies exactly the string just
            // passed.
            behaviorHandler.SetPendingLayout(layout);
            if (immediate)
            {
                behaviorHandler.ApplyPendingLayout();
            }
        }

        /// <summary>
        /// Reset informujący grid, że ustawienia widoczności kolumn powinny zostać przeczytane ponownie
        /// </summary>
        public void ResetLayoutCustomizationSettingsChanged()
        {
            // Drops the pending column settings held by behaviorHandler, so they are read again on
            // the next application.
            behaviorHandler.ClearPendingColumnSettings();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Wywołuje zdarzenie CustomCellImage.
        /// </summary>
        protected virtual void OnCustomCellImage(CustomCellIconEventArgs e)
        {
            // The lookup returns null when nobody has subscribed, and then no handler is called.
            var handler = (EventHandler<CustomCellIconEventArgs>)base.Events[CustomCellImageEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Cells with a custom icon report the marker text as their error, so matching it here
        /// returns null and suppresses the error tooltip for such icons. A null view info also
        /// yields no tooltip.
        /// </summary>
        protected override ToolTipControlInfo GetCellEditToolTipInfo(BaseEditViewInfo vi, Point p, int rowHandle, GridColumn column)
        {
            if (vi != null && vi.ErrorIconText != ViewResources.OpGridViewResources.CustomNonErrorImageErrorText)
            {
                return base.GetCellEditToolTipInfo(vi, p, rowHandle, column);
            }
            return null;
        }

        /// <summary>
        /// While a current cell info is set, every cell reports the marker text, whatever rowHandle
        /// and column are passed. The grid then treats the cell as having an error and asks
        /// GetColumnErrorType for its type.
        /// </summary>
        protected override string GetColumnError(int rowHandle, GridColumn column)
        {
            if (HasCurrentCellInfo())
            {
                return ViewResources.OpGridViewResources.CustomNonErrorImageErrorText;
            }
            return base.GetColumnError(rowHandle, column);
        }

        /// <summary>
        /// The CustomCellImage event is raised for the stored current cell info, not for the
        /// rowHandle and column arguments. If no image results, it returns ErrorType.None and
        /// nothing is drawn. If an image results, it returns User9, the type ApplyCustomErrorIcon
        /// looks for.
        /// </summary>
        protected override ErrorType GetColumnErrorType(int rowHandle, GridColumn column)
        {
            if (HasCurrentCellInfo())
            {
                var args = new CustomCellIconEventArgs(GetCurrentCellInfo().RowHandle, GetCurrentCellInfo().Column);
                OnCustomCellImage(args);
                if (args.Image == null)
                {
                    // In design mode a built-in image stands in when no handler supplied one, so
                    // the icon remains visible in the designer.
                    if (DesignModeCheck.DesignMode)
                    {
                        args.Image = Optima.Common.View.WinForms.Properties.Resources._000optima16;
                    }
                }
                // cursorImage is shared state, overwritten on every call and read later by
                // ApplyCustomErrorIcon when the icon is painted.
                cursorImage = args.Image;
                return cursorImage == null ? ErrorType.None : ErrorType.User9;
            }
            return base.GetColumnErrorType(rowHandle, column);
        }

        /// <summary>
        /// Wykonuje jakikolwiek custom kod (z zewnątrz), 
        /// po tym jak layout został odczytany z serializacji.
        /// </summary>
        protected virtual void OnLayoutRestored()
        {
            // Overrides need to call the base method to keep the layoutRestored flag set.
            layoutRestored = true;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Non-null cell info switches GetColumnError and GetColumnErrorType into icon mode. Null
        /// restores the grid's own error handling.
        /// </summary>
        internal GridCellInfo GetCurrentCellInfo()
        {
            return currentCellInfo;
        }

        /// <summary>
        /// Holds the reference as given; every later error query reads this value until it is
        /// replaced.
        /// </summary>
        internal void SetCurrentCellInfo(GridCellInfo value)
        {
            currentCellInfo = value;
        }

        #endregion

        #region Private Methods

        private bool HasCurrentCellInfo()
        {
            return GetCurrentCellInfo() != null;
        }

        /// <summary>
        /// Only User9 errors raised while a cell info is set receive the stored image; all other
        /// error types keep their default icon.
        /// </summary>
        private void ApplyCustomErrorIcon(GetErrorIconEventArgs args)
        {
            if (HasCurrentCellInfo() && args.ErrorType == ErrorType.User9)
            {
                args.ErrorIcon = cursorImage;
            }
        }

        /// <summary>
        /// Does nothing unless a CustomCursor handler is subscribed. The pointer is hit-tested, the
        /// handler is asked for a cursor, and the cursor changes only over a row cell where the
        /// handler opted in. Anywhere else it is reset to the default, so moving off a cell
        /// restores the arrow.
        /// </summary>
        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null || Events[CustomCursorEventKey] == null) return;
            var hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
            CustomCursorInGridCellEventArgs arguments = CreateCustomCursorArgs(hitInfo);
            OnCustomCursorInGridCell(arguments);
            if(hitInfo.InRowCell && arguments.UseCustomCursor)
                (view.GridControl).Cursor = arguments.Cursor;
            else
                (view.GridControl).Cursor = Cursors.Default;
        }

        /// <summary>
        /// Leaving the grid always restores the default cursor, because no mouse-move event follows
        /// to reset it.
        /// </summary>
        private void OnGridMouseLeave(object sender, EventArgs e)
        {
            GridControl.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Wywołuje userowy event CustomCursorInGridCell
        /// </summary>
        private void OnCustomCursorInGridCell(CustomCursorInGridCellEventArgs e)
        {
            var handler = Events[CustomCursorEventKey] as EventHandler<CustomCursorInGridCellEventArgs>;
            if (handler == null) return;
            handler(this, e);
        }

        /// <summary>
        /// Tworzy argument do event CustomCursorInGridCell
        /// </summary>
        private CustomCursorInGridCellEventArgs CreateCustomCursorArgs(GridHitInfo hitInfo)
        {
            // The value stays null and the text stays empty when the pointer is not over a column,
            // the row handle is invalid, or the row is the filter row.
            object cellValue = null;
            string cellDisplayText = string.Empty;
            if (hitInfo.Column != null && IsValidRowHandle(hitInfo.RowHandle)
                && !IsFilterRow(hitInfo.RowHandle))
            {
                cellValue = GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);
                cellDisplayText = GetRowCellDisplayText(hitInfo.RowHandle, hitInfo.Column);
            }
            CustomCursorInGridCellEventArgs customArguments = new CustomCursorInGridCellEventArgs(cellValue, cellDisplayText, hitInfo);
            return customArguments;
        }

        /// <summary>
        /// Built-in menu items are identified by their GridStringId Tag, and untagged items are
        /// left alone. The two group items get icons, and Clear sorting is renamed. Customization
        /// and best fit are disabled when column customization is off, and Remove column is hidden
        /// for time-span columns.
        /// </summary>
        private void AdjustContextMenuItems(DXMenuItemCollection menu, GridColumn column)
        {
            foreach (DXMenuItem item in menu)
            {
                if (item.Tag != null)
                {
                    if (item.Tag.Equals(GridStringId.MenuGroupPanelFullExpand))
                    {
                        item.Image = ResourceManager.GetImage("Lvl_Dn16");
                    }
                    else if (item.Tag.Equals(GridStringId.MenuGroupPanelFullCollapse))
                    {
                        item.Image = ResourceManager.GetImage("Lvl_Up16");
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnClearSorting))
                    {
                        item.Caption = ViewResources.OpGridViewResources.ClearSorting;
                        // The &= only ever disables the item: it stays enabled only if it already
                        // was and more than one column is sorted. With one sorted column it
                        // becomes disabled.
                        item.Enabled &= this.SortedColumns.Count > 1;
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnColumnCustomization)
                        || item.Tag.Equals(GridStringId.MenuColumnBestFit))
                    {
                        if (!OptionsCustomization.AllowColumnCustomization)
                        {
                            item.Enabled = false;
                        }
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnRemoveColumn))
                    {
                        if (column != null && column.ColumnEdit is OpTimeSpanEditRepositoryItem)
                        {
                            item.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dodaje pozycje kopiowania podsumowania kolumny oraz wszystkich podsumowań
        /// </summary>
        /// <param name="args">Argument przekazany do menu podręcznego</param>
        /// <param name="menu">Menu do którego elementy zostaną przekazywane.</param>
        private void AddCopySummaryMenuItem(PopupMenuShowingEventArgs args, DXMenuItemCollection menu)
        {
            // The copy action reads the summary text of the clicked column when it is invoked, not
            // when the menu is built.
            var dxMenu = new DXMenuItem(ViewResources.OpGridViewResources.CopySummary, (o, ea) =>
            {
                // The text of the column's own (total) summary item.
                string textResult = GetColumnSummaryText(args.HitInfo.Column);
                Clipboard.SetText(textResult);
            });
            // A separator is drawn only when the popup menu already holds items.
            dxMenu.BeginGroup = ((DXSubMenuItem)args.Menu).Items.Count > 0;
            // Enabled only over a column whose summary type is something other than None.
            dxMenu.Enabled = args.HitInfo.Column != null && args.HitInfo.Column.SummaryItem.SummaryType != SummaryItemType.None;
            menu.Add(dxMenu);
            // The second item copies every total summary and is enabled only when at least one is
            // active.
            menu.Add(GetCopyAllTotalSummariesMenuItem()
                .SetEnabled(TotalSummary.ActiveCount > 0));
        }

        /// <summary>
        /// Group-summary variant of the copy items, always starting a new menu group.
        /// </summary>
        private void AddSummaryMenuItems(PopupMenuShowingEventArgs args, DXMenuItemCollection menu)
        {
            var menuCopy = new DXMenuItem(ViewResources.OpGridViewResources.CopySummary, (o, ev) =>
            {
                // The enabled state comes from HasGroupSummary, so the click also checks the
                // column's summary type itself and leaves the clipboard untouched when it is None.
                if (args.HitInfo.Column.SummaryItem.SummaryType == SummaryItemType.None) return;
                // The text of the column's own (total) summary item.
                string textResult = GetColumnSummaryText(args.HitInfo.Column);
                Clipboard.SetText(textResult);
            });
            menuCopy.BeginGroup = true;
            menuCopy.Enabled = HasGroupSummary(args.HitInfo.Column);
            menu.Add(menuCopy);

            var menuSelectedCopy = new DXMenuItem(ViewResources.OpGridViewResources.CopyAllSummaries, (o, ev) =>
            {
                var textResult = CalcAllColumnsSummary();
                // Clipboard.SetText rejects an empty string, so an empty result is skipped.
                if (textResult.Length > 0) Clipboard.SetText(textResult);
            });
            // Enabled when at least one column has a group summary.
            menuSelectedCopy.Enabled = CountColumnsWithGroupSummary() > 0;
            menu.Add(menuSelectedCopy);
        }

        /// <summary>
        /// Przygotowywuje podmenu - rozwiń wszystkie grupy i zwiń wszystkie grupy
        /// </summary>
        /// <param name="menu">Menu do którego elementy zostaną przekazywane.</param>
        private void AddGroupMenuItems(DXMenuItemCollection menu)
        {
            // jeżeli nie zgrupowano tabelki, to nie wyświetla się nic w menu
            if (GroupCount > 0)
            {
                // Tags are set so that AdjustContextMenuItems recognises these items as the
                // built-in group commands. The items appear only while the view is grouped.
                var expandAll = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuGroupPanelFullExpand), OnExpandGroupsClicked, ResourceManager.GetImage("Lvl_Dn16"));
                expandAll.Tag = GridStringId.MenuGroupPanelFullExpand;
                // Only the first item may start a separator, and only when earlier items exist.
                expandAll.BeginGroup = menu.Count > 0;
                var colapseAll = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuGroupPanelFullCollapse), OnCollapseGroupsClicked, ResourceManager.GetImage("Lvl_Up16"));
                colapseAll.Tag = GridStringId.MenuGroupPanelFullCollapse;

                menu.Add(expandAll);
                menu.Add(colapseAll);
            }
        }

        /// <summary>
        /// Applies only to filter-row cells of dropdown columns. With the text-box override set,
        /// the column filters by display text so that typed text matches what is shown. Otherwise
        /// the filter row uses the column's own dropdown editor.
        /// </summary>
        private void ShowFilterRowDropdown(object sender, CustomRowCellEditEventArgs args)
        {
            if (IsFilterRow(args.RowHandle) && args.Column.ColumnEdit is OpDropDownRepositoryItem)
            {
                // The cast expects every such column to carry OpOptionsColumnFilter options.
                var options = (OpOptionsColumnFilter)args.Column.OptionsFilter;
                if (options.OverrideDropdownFilterRowEditorWithTextBox)
                {
                    args.Column.FilterMode = ColumnFilterMode.DisplayText;
                }
                else
                {
                    args.RepositoryItem = args.Column.ColumnEdit;
                }
            }
        }

        /// <summary>
        /// Uses the same conditions as ShowFilterRowDropdown and supplies the text box that the
        /// DisplayText filter mode relies on.
        /// </summary>
        private void ReplaceFilterRowTextBox(object sender, CustomRowCellEditEventArgs args)
        {
            if (IsFilterRow(args.RowHandle) && args.Column.ColumnEdit is OpDropDownRepositoryItem)
            {
                var options = (OpOptionsColumnFilter)args.Column.OptionsFilter;
                if (options.OverrideDropdownFilterRowEditorWithTextBox)
                {
                    // A text box already assigned is disposed before a new one replaces it.
                    if (args.RepositoryItem is OpTextBoxRepositoryItem)
                        args.RepositoryItem.DisposeIfNotNull();
                    args.RepositoryItem = new OpTextBoxRepositoryItem();
                }
            }
        }

        /// <summary>
        /// Jeżeli ustawiony jest LayoutScaleFactor o szerokości różnej od 1, a ColumnWidthScalingFactor
        /// nie jest jeszcze ustawiony, ustawia ColumnWidthScalingFactor na szerokość skali layoutu.
        /// </summary>
        private void ApplyLayoutScaleFactor()
        {
            // The facade variable gives access to the explicitly implemented
            // ColumnWidthScalingFactor. For example, a layout scale width of 1.25 with no factor
            // set gives a factor of 1.25. A width of 1.0, or a factor that is already set, leaves
            // it unchanged.
            GridViewContracts.IGridViewFacade facade = this;
            if (OptionsLayout.LayoutScaleFactor.HasValue && OptionsLayout.LayoutScaleFactor.Value.Width != 1.0f 
                && !facade.ColumnWidthScalingFactor.HasValue)
            {
                facade.ColumnWidthScalingFactor = OptionsLayout.LayoutScaleFactor.Value.Width;
            }
        }

        /// <summary>
        /// Zdarzenie kliknięcia komórki w grid.
        ///
        /// Dla kolumn użytkownika z edytorem hiperlinku przekazuje wartość komórki do obsługi linku.
        /// </summary>
        private void OnHyperlinkCellClick(object sender, RowCellClickEventArgs e)
        {
            // Cells outside OpGridColumn columns are ignored.
            var column = e.Column as OpGridColumn;
            if (column == null)
                return;

            // Only user columns with a hyperlink editor are handled, and a null or empty value
            // does nothing.
            if (column.IsUserColumn && column.ColumnEdit is RepositoryItemHyperLinkEdit)
            {
                string hyperlinkValue = e.CellValue?.ToString();

                if (string.IsNullOrEmpty(hyperlinkValue))
                {
                    return;
                }

                // The owning form is passed on only if it is an OpForm; otherwise null is passed.
                var activeParent = GridControl.FindForm() as OpForm;
                cellSelection.HandleLink(hyperlinkValue, activeParent);

            }
        }

        /// <summary>
        /// Skipped while either guard flag is set, such as during DisableMemoRowSizing.
        /// footerVisible blocks nested switches and is reset in finally even if hooking throws.
        /// BeginUpdate and EndUpdate bundle all editor changes into one refresh.
        /// </summary>
        private void EnableMemoRowSizing()
        {
            if (!hasPendingExport && !footerVisible)
            {
                footerVisible = true;
                BeginUpdate();
                try
                {
                    HookColumnEditors();
                    // Repeated += would subscribe twice, which is why callers reach this through
                    // ReattachRowSizing, which unsubscribes first.
                    CalcRowHeight += CalculateMemoRowHeight;
                }
                finally
                {
                    EndUpdate();
                    footerVisible = false;
                }
            }
        }

        private void HookColumnEditors()
        {
            // Editors saved by an earlier conversion are forgotten. Only currently visible columns
            // are converted here, and later ones are handled by OnColumnVisibilityChanged2.
            savedColumnEditors.Clear();
            ColumnVisibilityChanged += OnColumnVisibilityChanged2;

            foreach (GridColumn column in VisibleColumns)
            {
                ConvertToTextAreaColumn(column);
            }
        }

        private void ConvertToTextAreaColumn(GridColumn column)
        {
            // Only string columns whose effective editor is OpTextBoxRepositoryItem get a text
            // area. The original editor is saved so RestoreColumnEditors can put it back.
            OpTextBoxRepositoryItem opTextBoxRepositoryItem = column.RealColumnEdit as OpTextBoxRepositoryItem;
            if (opTextBoxRepositoryItem != null && column.ColumnType == typeof(String))
            {
                savedColumnEditors[column] = opTextBoxRepositoryItem;
                column.ColumnEdit = new OpTextAreaRepositoryItem();
            }

            // Vertical centering is applied to every visited column, converted or not, and is not
            // undone on restore.
            column.AppearanceCell.TextOptions.VAlignment = VertAlignment.Center;
        }

        /// <summary>
        /// Only a column becoming visible triggers conversion; hiding a column restores nothing.
        /// </summary>
        private void OnColumnVisibilityChanged2(object sender, ColumnEventArgs e)
        {
            if (e.Column.Visible)
            {
                 ConvertToTextAreaColumn(e.Column); 
            }
        }

        /// <summary>
        /// Mirror of EnableMemoRowSizing, using hasPendingExport as its guard. It is skipped while
        /// either flag is set and restores every saved editor inside one update.
        /// </summary>
        private void DisableMemoRowSizing()
        {
            if (!hasPendingExport && !footerVisible)
            {
                hasPendingExport = true;
                BeginUpdate();
                try
                {
                    RestoreColumnEditors();
                    CalcRowHeight -= CalculateMemoRowHeight;
                }
                finally
                {
                    EndUpdate();
                    hasPendingExport = false;
                }
            }
        }

        private void RestoreColumnEditors()
        {
            // Unsubscribing first stops columns shown afterwards from being converted again.
            ColumnVisibilityChanged -= OnColumnVisibilityChanged2;
            // Tolerates a null map; afterwards it is empty, so a second call restores nothing.
            if (savedColumnEditors != null && savedColumnEditors.Any())
            {
                foreach (var conversionPair in savedColumnEditors)
                {
                    conversionPair.Key.ColumnEdit = conversionPair.Value;
                }
                savedColumnEditors.Clear();
            }
        }

        /// <summary>
        /// Restores one column and removes its entry, so a later RestoreColumnEditors does not
        /// assign it again.
        /// </summary>
        private void RestoreColumnEditor(GridColumn column)
        {
            if (savedColumnEditors.ContainsKey(column))
            {
                column.ColumnEdit = savedColumnEditors[column];
                savedColumnEditors.Remove(column);
            }
        }

        private void OnBeforeRowAutoHeightDisabled(object sender, EventArgs e)
        {
            // Both handlers act only when autoRowHeightEnabled is set; otherwise RowAutoHeight is
            // left as it is.
            if (autoRowHeightEnabled)
            {
                OptionsView.RowAutoHeight = false;
            }
        }

        private void OnBeforeRowAutoHeightEnabled(object sender, EventArgs e)
        {
            if (autoRowHeightEnabled)
            {
                OptionsView.RowAutoHeight = true;
            }
        }

        /// <summary>
        /// Jednorazowa obsługa zdarzenia zmiany ilości wierszy w grid, stosująca tryb wysokości wierszy.
        /// </summary>
        private void OnRowCountChangedOnce(object sender, EventArgs e)
        {
            // Unsubscribing before doing the work makes this run on the first row-count change
            // only.
            RowCountChanged -= OnRowCountChangedOnce;
            ApplyRowSizingMode();
        }

        private void ApplyRowSizingMode()
        {
            // multilineTextCells chooses the mode: on reattaches the sizing, off removes it and
            // restores the editors.
            if (multilineTextCells) ReattachRowSizing(); else DisableMemoRowSizing();
        }

        private void ReattachRowSizing()
        {
            // Disabling first restores the editors and removes the CalcRowHeight handler, so
            // enabling never leaves duplicate subscriptions.
            DisableMemoRowSizing();
            EnableMemoRowSizing();
        }

        /// <summary>
        /// Wymuszenie przeliczenia wysokości wierszy w przypadku dodania kolumn.
        /// </summary>
        private void OnColumnsChanged(object sender, EventArgs e)
        {
            // Reattaches only when columns were added since the last call, not on the first count
            // (zero), and not while a switch is running. For example, 3 to 5 reattaches, 0 to 5
            // only records, and 5 to 4 only records. The count is recorded in every case.
            int columnCount = Columns.Count;
            if (multilineTextCells && !hasPendingExport && !footerVisible &&
                lastColumnCount != columnCount && lastColumnCount != 0 && columnCount > lastColumnCount)
            {
                ReattachRowSizing();
            }
            lastColumnCount = columnCount;
        }

        /// <summary>
        /// Each row's height is the tallest wrapped text among its visible memo-editor columns,
        /// measured with the current font at the column's visible width.
        /// </summary>
        private void CalculateMemoRowHeight(object sender, RowHeightEventArgs e)
        {
            // A Graphics object is created and disposed for every row measured.
            using (Graphics graphics = GridControl.CreateGraphics())
            {
                int maxHeight = 0;
                foreach (var obj in VisibleColumns)
                {
                    GridColumn column = (GridColumn)obj;
                    if (!(column.ColumnEdit is RepositoryItemMemoEdit))
                    {
                        continue;
                    }
                    string displayText = GetRowCellDisplayText(e.RowHandle, column);
                    if (string.IsNullOrEmpty(displayText))
                        displayText = "a"; // UERPPLUS-1938 jeżeli jest to pusta kolumna, to sztucznie ustawiamy wysokość na np. jedną linię
                    // The height is rounded half up and the largest is kept. For example, 15.3 and
                    // 31.6 become 15 and 32, so the row gets 32 + 2 = 34. With no memo columns the
                    // height stays 0 and the grid's default is kept.
                    SizeF textSize = graphics.MeasureString(displayText, FontFactory.CurrentFont, column.VisibleWidth);

                    maxHeight = Math.Max(maxHeight, (int)((textSize.Height + 0.5)));
                }
                if (maxHeight > 0)
                    e.RowHeight = maxHeight + 2;
            }
        }

        private void OnLayoutRefreshRequested(object sender, EventArgs e)
        {
            // A layout refresh re-applies the current mode, reattaching or removing row sizing.
            ApplyRowSizingMode();
        }

        private bool IsNotCheckboxColumn(GridColumn column)
        {
            // Reference comparison against the checkbox column; any other column, including null,
            // counts as not the checkbox.
            return column != checkboxColumn;
        }

        private void OnSelectAllMenuClicked(object sender, EventArgs e)
        {
            // Toggles only the current row's checkbox.
            ToggleCurrentRowCheckbox();
        }

        private void OnCheckboxSelectAllClicked(object sender, EventArgs e)
        {
            CheckboxSelectAllRows();
        }

        private void OnInvertSelectionClicked(object sender, EventArgs e)
        {
            InvertCheckboxSelection();
        }

        private void OnCheckboxUnselectAllClicked(object sender, EventArgs e)
        {
            CheckboxUnselectAllRows();
        }

        private void OnCopyRowClicked(object sender, EventArgs e)
        {
            CopyCurrentRowToClipboard();
        }

        private void OnCopyCellClicked(object sender, EventArgs e)
        {
            CopyCurrentCellToClipboard();
        }

        private void OnExpandAllDetailsClicked(object sender, EventArgs e)
        {
            ExpandAllDetails();
        }

        private void OnCollapseAllDetailsClicked(object sender, EventArgs e)
        {
            // Calling base goes straight to the grid's implementation and skips overrides in this
            // class and its subclasses.
            base.CollapseAllDetails();
        }

        private void OnCopyTotalSummariesClicked(object sender, EventArgs e)
        {
            CopyAllTotalSummariesToClipboard();
        }

        private void OnClearFilterClicked(object sender, EventArgs e)
        {
            this.ClearColumnsFilter();
        }

        private void OnResetLayoutClicked(object sender, EventArgs e)
        {
            ResetLayout();
        }

        private void OnPostEditorClicked(object sender, EventArgs e)
        {
            // Commits the active editor's value through the grid's own PostEditor.
            base.PostEditor();
        }

        private int ToDataSourceRowIndex(int rowHandle)
        {
            // Maps a visible row handle to its index in the data source.
            return base.GetDataSourceRowIndex(rowHandle);
        }

        private void OnExpandGroupsClicked(object sender, EventArgs e)
        {
            ExpandAllGroups();
        }

        private void OnCollapseGroupsClicked(object sender, EventArgs e)
        {
            CollapseAllGroups();
        }

        #endregion

        #region Explicit Interface Implementations

        /// <summary>
        /// Applies whatever layout SetLayoutSettings stored as pending.
        /// </summary>
        void GridViewContracts.IGridViewFacade.TryRestoreLayout()
        {
            behaviorHandler.ApplyPendingLayout();
        }

        string GridViewContracts.IGridViewFacade.GetDefaultGridLayout()
        {
            // Returns the grid layout string built by behaviorHandler.
            return behaviorHandler.GetGridLayout();
        }

        void GridViewContracts.IGridViewFacade.BeginRefreshData()
        {
            // Begin and end raise and lower the lock depth, so each BeginRefreshData needs a
            // matching EndRefreshData.
            IncrementLockDepth();
        }

        void GridViewContracts.IGridViewFacade.EndRefreshData()
        {
            DecrementLockDepth();
        }

        /// <summary>
        /// The explicit implementations below forward to the inherited grid members, keeping them
        /// off the class's own public surface.
        /// </summary>
        int RowSelection.IRowSelectionViewer.TopRowIndex
        {
            get { return base.TopRowIndex; }
            set { base.TopRowIndex = value; }
        }

        bool IListItemManipulationDataViewer.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        event PopupMenuShowingEventHandler GridViewContracts.IGridViewFacade.PopupMenuShowing
        {
            // Subscribing through the facade attaches directly to the grid's own event.
            add { base.PopupMenuShowing += value; }
            remove { base.PopupMenuShowing -= value; }
        }

        event EventHandler GridViewContracts.IGridViewFacade.ColumnFilterChanged
        {
            // Filter-change subscriptions are likewise passed straight to the grid.
            add { base.ColumnFilterChanged += value; }
            remove { base.ColumnFilterChanged -= value; }
        }

        CriteriaOperator GridViewContracts.IGridViewFacade.ActiveFilterCriteria
        {
            // Read-only view of the filter currently applied by the grid.
            get { return base.ActiveFilterCriteria; }
        }

        int GridViewContracts.IGridViewFacade.GetRowHandle(int dataSourceIndex)
        {
            // Converts a data-source index to a row handle, the inverse of GetDataSourceRowIndex.
            return base.GetRowHandle(dataSourceIndex);
        }

        int GridViewContracts.IGridViewFacade.GetDataSourceRowIndex(int rowHandle)
        {
            return base.GetDataSourceRowIndex(rowHandle);
        }

        BaseGridController GridViewContracts.IGridViewFacade.DataController
        {
            // Exposes the grid's data controller as-is.
            get { return base.DataController; }
        }

        int GridViewContracts.IGridViewFacade.DataRowCount
        {
            // Count of data rows as reported by the grid.
            get { return base.DataRowCount; }
        }

        #endregion

        #region Nested Types

        public partial class CustomCursorInGridCellEventArgs : EventArgs
        {
            /// <summary>
            /// Hit info, cell value and display text are fixed at construction. The cursor defaults
            /// to Hand, and the use flag starts false, so a handler must opt in before
            /// OnGridMouseMove changes the cursor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly GridHitInfo hitInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly object cellValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly string cellDisplayText;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private Cursor cursor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private bool useCustomCursor;

            /// <summary>
            /// The value and text arrive already resolved by CreateCustomCursorArgs: null and empty
            /// outside valid data cells.
            /// </summary>
            public CustomCursorInGridCellEventArgs(object cellValue, string cellDisplayText, GridHitInfo hitInfo)
            {
                cursor = Cursors.Hand;
                useCustomCursor = false;
                this.hitInfo = hitInfo;
                this.cellDisplayText = cellDisplayText;
                this.cellValue = cellValue;
            }
        }

        #endregion

    }
}
