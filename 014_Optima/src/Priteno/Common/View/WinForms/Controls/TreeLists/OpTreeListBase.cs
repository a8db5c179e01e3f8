/*
 * Adds node selection, key lookup, summary refresh and context-menu building to a DevExpress
 * TreeList subclass. Checkbox multi-selection goes through GetMultiSelectionHelper and
 * selectionState, and each change ends in RefreshSummaries so that footer values follow the
 * checked nodes. Node keys are found in a fixed order of sources: the key column, a data adapter,
 * DataRow or DataRowView fields, a reflected property, and finally the node id.
 * RaisePopupMenuShowing builds the node, column and summary menus from option flags and then hands
 * the finished menu to OnBeforePopupMenu and the base class. RequestCellEditor hooks the editors
 * of the filter node so that their text menus also offer the clear-filter command.
 */
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;
using MailSerialSending;
using Grid.Models;
using MenuItemHelpers;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Data;
using Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Priteno.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Settings.Additional;
using Priteno.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Priteno.Common.View.WinForms.ViewResources;
using ParentVisibility;
using TreeListChecking;

using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using DrawingSuspender = Optima.Common.View.WinForms.Common.DrawingSuspender;
using IApplyGlobalSettings = Optima.Common.View.WinForms.Settings.Global.IApplyGlobalSettings;
using ICaptureKeyControl = Optima.Common.View.WinForms.Controls.ICaptureKeyControl;
using IChangeableDisplayMode = Optima.Common.View.WinForms.Controls.IChangeableDisplayMode;
using IColumnChoice = Optima.Common.View.WinForms.Settings.Additional.IColumnChoice;
using ICustomMenuItemsControl = Optima.Common.View.WinForms.Controls.ICustomMenuItemsControl;
using ICustomizableListControl = Optima.Common.View.WinForms.Controls.ICustomizableListControl;
using ICustomizableUnboundListControl = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.ICustomizableUnboundListControl;
using ICustomizableUnboundListViewer = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.ICustomizableUnboundListViewer;
using IDataViewer = Optima.Common.View.WinForms.Controls.IDataViewer;
using IEditableDataViewer = Optima.Common.View.WinForms.Controls.IEditableDataViewer;
using IEnterSensitiveControl = Optima.Common.View.WinForms.Controls.IEnterSensitiveControl;
using IEscapeSensitiveControl = Optima.Common.View.WinForms.Controls.IEscapeSensitiveControl;
using IExportableComponent = Optima.Common.View.WinForms.Components.IExportableComponent;
using IExtendedExportableComponent = Optima.Common.View.WinForms.Components.IExtendedExportableComponent;
using IExtendedPrintableControl = Optima.Common.View.WinForms.Controls.IExtendedPrintableControl;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
using IListControl = Optima.Common.View.WinForms.Controls.IListControl;
using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using IOriginalCollectionDataControl = Optima.Common.View.WinForms.Controls.IOriginalCollectionDataControl;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using IRefreshableDataControl = Optima.Common.View.WinForms.Controls.IRefreshableDataControl;
using ISearchSupportListControl = Optima.Common.View.WinForms.ISearchSupportListControl;
using ISettingVersionDependent = Optima.Common.View.WinForms.Settings.View.ISettingVersionDependent;
using ISuspendUpdate = Optima.Common.View.WinForms.Controls.ISuspendUpdate;
using ITreeListControl = Optima.Common.View.WinForms.Controls.ITreeListControl;
using ITreeListData = Optima.Common.View.WinForms.Controls.TreeLists.Data.ITreeListData;
using ITreeNodeDragDropControl = Optima.Common.View.WinForms.Controls.ITreeNodeDragDropControl;
using ListControlMultiSelectionChangedEventArgs = Optima.Common.View.WinForms.Controls.ListControlMultiSelectionChangedEventArgs;
using OpTreeListColumn = Optima.Common.View.WinForms.Controls.OpTreeListColumn;
// The part of OpTreeListBase that stood under the Priteno namespace; it joins the Optima parts (one class).
using Priteno.Common.View.WinForms.Controls.TreeLists;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms;
namespace Optima.Common.View.WinForms.Controls.TreeLists {
    public abstract partial class OpTreeListBase : TreeList,
        IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView,
        IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice,
        IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable,
        ICustomMenuItemsControl, IExtendedPrintableControl, IPrintable, IBasePrintable, IExtendedExportableComponent, IExportableComponent,
        ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode,
        IMailSerialSendingView, ICustomizableUnboundListControl,
        IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl {

        /// <summary>
        /// The multi-selection helper's ResetSelection does the work here. Summaries are then
        /// refreshed and listeners get an InvertAll notification. This only happens when checkbox
        /// multi-selection is on and a helper exists, but the cached focused item is cleared in
        /// every case.
        /// </summary>
        protected internal virtual void InvertSelection() {
            if(GetMultiSelectionHelper() != null && OptionsSelection.CheckBoxMultiSelect) {
                GetMultiSelectionHelper().ResetSelection();
                RefreshSummaries();
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.InvertAll));
            }
            cachedFocusedItem = null;
        }
        /// <summary>
        /// Returns null, not an empty list, when checkbox multi-select is off or there is no
        /// helper, so callers must check for null before iterating.
        /// </summary>
        public IList<TreeListNode> GetSelectedNodes() {
            return OptionsSelection.CheckBoxMultiSelect && GetMultiSelectionHelper() != null ? GetMultiSelectionHelper().CollectCheckedNodes() : null;
        }

        /// <summary>
        /// Does nothing without a multi-selection helper, even though the restore itself goes
        /// through selectionState. The keepSelection and keepPosition flags are passed through
        /// unchanged.
        /// </summary>
        protected virtual void RestoreNodesLayout(bool keepSelection, bool keepPosition) {
            if(GetMultiSelectionHelper() == null) {
                return;
            }

            // Drawing of this control and its children is suspended while the selection is
            // restored. The finally block resumes drawing even if the restore throws, so the
            // control cannot be left frozen.
            DrawingSuspender ds = new DrawingSuspender();
            ds.SuspendRecursive(this, true);
            try {
                selectionState.RestoreSelection(keepSelection, keepPosition);
            } finally {
                ds.ResumeRecursive(this, false);
            }

            // Runs after drawing resumes, so the footer is recomputed from the restored checked
            // nodes.
            RefreshSummaries(); 
        }

        /// <summary>
        /// Saves through the multi-selection helper. When no helper exists the call is a no-op.
        /// </summary>
        protected internal virtual void SaveNodesLayout() {
            if(GetMultiSelectionHelper() != null) {
                GetMultiSelectionHelper().SaveSelection();
            }
        }

        /// <summary>
        /// The unbound cache is cleared before the write, so that no cached value outlives the
        /// change. When Data is not an ITreeListData the cache is still cleared but nothing is
        /// written.
        /// </summary>
        protected internal virtual void SetNodeValueCore(TreeListNode node, object columnId, object value) {
            unboundDataHandler.ClearCache();
            ITreeListData data = Data as ITreeListData;
            if(data != null)        
                data.SetValue(node.Id, columnId, value);            
        }
        /// <summary>
        /// A null key returns null at once. Otherwise the key-field search runs over the nodes
        /// through NodesIterator, and the method returns whatever node that operation recorded.
        /// </summary>
        protected internal virtual TreeListNode FindNodeByKey(object key) {
            if(key != null) {
                var operation = new TreeListOperationFindNodeByKeyFieldValue(key, KeyFieldName);
                NodesIterator.DoOperation(operation);
                return operation.Node;
            }

            return null;
        }

        /// <summary>
        /// A null node or the filter node yields null. The key column in Data is tried first. If
        /// that gives null, the record's key is taken from the adapter, from a DataRowView or
        /// DataRow field, or by reflecting a property named KeyFieldName. Without a DataSource the
        /// node id is used instead, so an unbound node with id 7 gets key 7.
        /// </summary>
        protected internal virtual object GetNodeKey(TreeListNode node) {
            object result = null;
            if(node != null && !IsFilterNode(node)) {
                if(Data.IsValidColumnName(KeyFieldName)) {
                    result = node[KeyFieldName];
                }
                if(result == null) {
                    if(DataSource != null) {
                        object record = GetDataRecordByNode(node);
                        if(dataAdapter != null) {
                            result = dataAdapter.GetNodeKey(record);
                        }
                        else {
                            if(record is DataRowView) {
                                result = (record as DataRowView)[KeyFieldName];
                            }
                            else if(record is DataRow) {
                                result = (record as DataRow)[KeyFieldName];
                            }
                            else {
                                result = ReflectionHelper.GetProperty(record, KeyFieldName);
                            }
                        }
                    }
                    else {
                        result = node.Id;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike GetNodeKey, this passes the record as converted by GetData to the adapter.
        /// Without an adapter the converted record itself is returned. For the filter node, GetData
        /// yields null.
        /// </summary>
        protected internal object GetKey(TreeListNode node) {
            var data = GetData(node);
            if(dataAdapter != null)
                return dataAdapter.GetNodeKey(data);
            return data;
        }

        /// <summary>
        /// The filter node has no data record, so it maps to null. Every other node's record goes
        /// through DataRowHelper.ConvertToDataRow.
        /// </summary>
        protected object GetData(TreeListNode node) {
            if(!IsFilterNode(node))
                return DataRowHelper.ConvertToDataRow(GetDataRecordByNode(node));
            return null;
        }

        /// <summary>
        /// Only this column's cached view info is dropped before the footer is recalculated and the
        /// control repainted.
        /// </summary>
        public void RefreshSummary(TreeListColumn column) {
            ViewInfo.ClearColumnCache(column);
            ViewInfo.CalcSummaryFooterInfo();
            Refresh();
        }
        /// <summary>
        /// The cell cache and footer are recalculated only while the checkbox column is visible,
        /// because only then can summaries depend on checked nodes. Refresh runs in every case.
        /// </summary>
        protected void RefreshSummaries() {
            if(isCheckBoxColumnVisible) {
                ViewInfo.ClearCellCache();
                ViewInfo.CalcSummaryFooterInfo();
            }
            Refresh();
        }

        /// <summary>
        /// The new option value is forwarded only once selectionState exists. Before that, the
        /// change is not passed on.
        /// </summary>
        protected virtual void OnCheckBoxAllowSelectInvisibleNodesChanged() {
            if(selectionState != null)
                selectionState.SetAllowSelectInvisibleNodes(OptionsSelection.CheckBoxAllowSelectInvisibleNodes);
        }
        /// <summary>
        /// A DataRow record is returned as is, a DataRowView yields its Row, and any other record
        /// (or none) gives null.
        /// </summary>
        public DataRow GetDataRowByNode(TreeListNode node) {
            object record = GetDataRecordByNode(node);
            DataRow result = record as DataRow;
            if(result == null) {
                DataRowView rowView = record as DataRowView;
                if(rowView != null) {
                    result = rowView.Row;
                }
            }

            return result;
        }

        protected override void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) {
            // A grouping change suppresses exactly one menu. The flag is cleared here so that the
            // next right-click opens a menu normally.
            if(isGroupingChanged) {
                isGroupingChanged = false;
                e.Menu = null;
                return;
            }


            // The custom-menu hook may set or replace e.Menu before the checks below read it.
            OnUseCustomPopupMenu(e);

            // Auto-filter menus skip every addition below, including the OnBeforePopupMenu call,
            // and go straight to the base class.
            if(e.Menu != null && e.Menu.MenuType == TreeListMenuType.AutoFilter) {
                base.RaisePopupMenuShowing(e);
                return;
            }
            // When no menu exists yet, an empty one is created, so the items below still have
            // somewhere to go.
            if(e.Menu == null) {
                e.Menu = new TreeListMenu(this);
            }

            TreeListMenu menu = e.Menu;
            TreeListHitInfo info = CalcHitInfo(e.Point);
            // rClick is null when the hit is not on an OpTreeListColumn. The summary and column
            // branches below then leave the menu untouched.
            OpTreeListColumn rClick = info.Column as OpTreeListColumn;

            // With the default menu disabled, nothing is added, but OnBeforePopupMenu and the base
            // call at the end still run.
            if(!OptionsMenu.DisableDefaultMenu) {
                // Column menus and menus on the auto-filter row get the clear-filter item
                // appended.
                if(menu.MenuType == TreeListMenuType.Column || IsFilterNode(info.Node)) {
                    AddClearFilterMenuItem(menu.Items);
                }

                // Node menus are built in groups: default commands, custom items, copy commands,
                // view items and selection commands.
                if(menu.MenuType == TreeListMenuType.Node) {
                    if(!IsFilterNode(info.Node)) {
                        AddDefaultMenuItems(menu);

                        // The first custom item starts a separator group only if something comes
                        // before it. In read-only mode every custom item is still shown but
                        // disabled.
                        DXMenuItemCollection defaultCustomMenuItems = GetCustomMenuItems();
                        if(defaultCustomMenuItems.Count > 0) {
                            defaultCustomMenuItems[0].BeginGroup = menu.Items.Count > 0;
                            foreach(DXMenuItem tlMenuItem in defaultCustomMenuItems) {
                                if(ReadOnly) { tlMenuItem.Enabled = false; }
                                menu.Items.Add(tlMenuItem);
                            }
                        }

                        // The mail serial sending item is added only while isRestoringLayout is
                        // set.
                        if(isRestoringLayout) menu.Items.Add(GetMailSerialSendingMenuItem());

                        // Both copy commands stay visible but are disabled when the list is empty.
                        menu.Items.Add(GetCopyCellMenuItem().SetEnabled(!IsEmpty));
                        menu.Items.Add(GetCopyNodeMenuItem().SetEnabled(!IsEmpty));

                        // View items are left out in full-expand mode. In all other modes they are
                        // disabled when the list is empty.
                        if(!OptionsBehavior.FullExpandMode) {
                            DXMenuItemCollection viewMenuItems = GetViewMenuItems();
                            viewMenuItems[0].BeginGroup = menu.Items.Count > 0;
                            foreach(DXMenuItem item in viewMenuItems) {
                                item.Enabled = !IsEmpty;
                                menu.Items.Add(item);
                            }
                        }


                        if(OptionsSelection.CheckBoxMultiSelect) {
                            // Selection commands are gathered in a temporary collection first, so
                            // that the first of them can be marked as a group start before all are
                            // moved into the menu.
                            DXPopupMenu selectionPopup = new DXPopupMenu();
                            DXMenuItemCollection selectionMenuItems = new DXMenuItemCollection(selectionPopup);
                            if(OptionsMenu.AllowSingleSelection) {
                                // Each selection command appears only if its OptionsMenu flag
                                // allows it, and it is enabled only while MultiSelectionEnabled is
                                // true.
                                selectionMenuItems.Add( GetAddToSelectionMenuItem().SetEnabled(MultiSelectionEnabled));
                            }
                            if(OptionsMenu.AllowSelectAll) {
                                selectionMenuItems.Add(GetSelectAllMenuItem().SetEnabled(MultiSelectionEnabled));
                            }
                            if(OptionsMenu.AllowInvertSelection) {
                                selectionMenuItems.Add(GetInvertSelectionMenuItem().SetEnabled(MultiSelectionEnabled));
                            }
                            if(OptionsMenu.AllowUnselectAll) {
                                selectionMenuItems.Add(GetUnselectAllMenuItem().SetEnabled(MultiSelectionEnabled));
                            }
                            if(selectionMenuItems.Count > 0) {
                                selectionMenuItems[0].BeginGroup = menu.Items.Count > 0;
                                foreach(DXMenuItem menuItem in selectionMenuItems) {
                                    menu.Items.Add(menuItem);
                                }
                            }
                        }
                    }
                }

                else if(menu.MenuType == TreeListMenuType.Summary) {
                    // Footer summary choices are checked against the clicked column's options. Max
                    // and Min are also disabled for string columns. None loses its separator, and
                    // the all-nodes entry is hidden.
                    if(rClick != null) {
                        foreach(DXMenuItem item in menu.Items) {
                            if(item.Tag.Equals(TreeListStringId.MenuFooterAverage) && rClick.OptionsColumn.DisableAverageSummary) {
                                item.Enabled = false;
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterCount) && rClick.OptionsColumn.DisableCountSummary) {
                                item.Enabled = false;
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterMax) && (rClick.OptionsColumn.DisableMaxSummary || rClick.ColumnType == typeof(string))) {
                                item.Enabled = false;
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterMin) && (rClick.OptionsColumn.DisableMinSummary || rClick.ColumnType == typeof(string))) {
                                item.Enabled = false;
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterNone)) {
                                item.BeginGroup = false;
                                if(rClick.OptionsColumn.DisableNoneSummary) {
                                    item.Enabled = false;
                                }
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterSum) && rClick.OptionsColumn.DisableSumSummary) {
                                item.Enabled = false;
                            }
                            else if(item.Tag.Equals(TreeListStringId.MenuFooterAllNodes)) {
                                item.Visible = false;
                            }                          
                        }
                    }
                }
                else if(menu.MenuType == TreeListMenuType.Column) {
                    if(rClick != null) {
                        // The Remove column item goes in at the ungroup item's position, just
                        // above it. The separator moves from the ungroup item to the new item, but
                        // only when the new item is not first in the menu.
                        int index = menu.Items.IndexOf<DXMenuItem>(i => i.Tag.Equals(TreeListStringId.UngroupColumn));
                        if(index >= 0) {
                            DXMenuItem item = menu.Items[index];
                            var diableDragItem = new DXMenuItem(OpTreeListResources.RemoveColumn) {
                                Enabled = rClick.OptionsColumn.AllowMoveToCustomizationForm,
                                Tag = OpTreeListResources.RemoveColumn
                            };
                            // Clicking Remove column only hides the column. Whether the item is
                            // enabled depends on AllowMoveToCustomizationForm, while the ungroup
                            // item follows AllowCustomization.
                            diableDragItem.Click += (sender, args) =>  rClick.Visible = false;
                            if (index > 0) {
                                diableDragItem.BeginGroup = true;
                            }
                            item.BeginGroup = false;
                            item.Enabled = rClick.OptionsColumn.AllowCustomization;

                            menu.Items.Insert(index, diableDragItem);
                        }
                    }
                }

                // Summary copy commands depend on where the click landed. On the summary footer,
                // the column's SummaryFooter type is copied. On a row footer, the footer item
                // under the point is copied.
                if(!DesignModeCheck.DesignMode && OptionsBehavior.AllowSummaries) {
                    if(info.HitInfoType == HitInfoType.SummaryFooter) {
                        DXMenuItem copySummaryItem = new DXMenuItem(OpTreeListResources.CopySummary, (s, args) =>
                            CopySummaryClick(rClick, rClick.SummaryFooter));
                        copySummaryItem.BeginGroup = true;
                        copySummaryItem.Enabled = rClick != null && rClick.SummaryFooter != DevExpress.XtraTreeList.SummaryItemType.None;
                        menu.Items.Add(copySummaryItem);
                        // Copy total summaries is enabled only when at least one summary item is
                        // visible.
                        menu.Items.Add(GetCopyTotalSummariesMenuItem().SetEnabled(CountVisibleSummaryItems() > 0));
                    }
                    else if(info.HitInfoType == HitInfoType.RowFooter) {
                        // rowFooterInfo can be null. The copy commands are then disabled, and the
                        // click handler passes SummaryItemType.None, which CopySummaryClick
                        // ignores.
                        RowFooterInfo rowFooterInfo = ViewInfo.GetRowFooterInfoByPoint(e.Point);
                        DXMenuItem copySummaryItem = new DXMenuItem(OpTreeListResources.CopySummary, (s, args) =>
                            CopySummaryClick(rClick, rowFooterInfo == null? DevExpress.XtraTreeList.SummaryItemType.None : rowFooterInfo[rClick].ItemType, rowFooterInfo));
                        copySummaryItem.BeginGroup = true;
                        copySummaryItem.Enabled = rClick != null && rowFooterInfo != null && rowFooterInfo[rClick].ItemType != DevExpress.XtraTreeList.SummaryItemType.None;
                        menu.Items.Add(copySummaryItem);
                        DXMenuItem copyAllSummariesItem = new DXMenuItem(OpTreeListResources.CopyAllSummaries, (s, args) =>
                            CopyRowFooterSummaries(rowFooterInfo));
                        copyAllSummariesItem.Enabled = rowFooterInfo != null && CountRowFooterItems(rowFooterInfo) > 0;
                        menu.Items.Add(copyAllSummariesItem);
                    }
                    // These two toggles are added to every menu type that reaches this point, as
                    // long as summaries are allowed outside design mode.
                    menu.Items.Add(GetShowSummariesMenuItem());
                    menu.Items.Add(GetShowGroupSummariesMenuItem());
                    // The summaries-for-selected-rows item appears only on the summary footer's
                    // own menu and only with multi-selection enabled.
                    if(MultiSelectionEnabled && !DesignModeCheck.DesignMode && menu.MenuType == TreeListMenuType.Summary) {
                        menu.Items.Add(GetSummariesForSelectedRowsMenuItem().SetBeginGroup(true));
                    }
                }
                if(!DesignModeCheck.DesignMode && OptionsBehavior.AllowResetLayout) {
                    menu.Items.Add(GetResetLayoutMenuItem());
                }
            }


            // Subscribers see the finished menu, with all items added and enabled, before the base
            // class raises its own event.
            OnBeforePopupMenu(CreateMenuEventArgs(menu));
            base.RaisePopupMenuShowing(e);
        }

        protected virtual void AddDefaultMenuItems(TreeListMenu menu) {
            // Listeners fill commandState through RaiseListEvent. Its first entry sets the state
            // of both add commands, its second the edit command and its third the delete command.
            ColumnStateEventArgs commandState = new ColumnStateEventArgs();
            RaiseListEvent(this, commandState);
            DXPopupMenu defaultMenuItems = new DXPopupMenu();
            DXMenuItemCollection defaultMenuItemCollection = new DXMenuItemCollection(defaultMenuItems);
            // Enter is given to the select command when selection is enabled and to the edit
            // command otherwise, so it is never assigned to both.
            if(OptionsBehavior.AllowSelectItems) {
                var selectItemMenuItem = GetSelectItemMenuItem().SetEnabled(SelectionEnabled);
                if(SelectionEnabled)
                    selectItemMenuItem.Shortcut = (Shortcut)Keys.Enter;
                defaultMenuItemCollection.Add(selectItemMenuItem);
            }
            if(OptionsBehavior.AllowAddItems) {
                // The add command starts a separator group only when a select command was added
                // before it.
                MenuItemStateHelper.AddMenuItemWithState(defaultMenuItemCollection,
                    GetAddNewItemMenuItem().SetCaption(OptionsMenu.AddMenuItemCaption)
                    .SetEnabled(AddingEnabled)
                    .SetBeginGroup(defaultMenuItemCollection.Count > 0), commandState.GetFirst());
            }
            if(OptionsBehavior.AllowAddSerial) {
                MenuItemStateHelper.AddMenuItemWithState(defaultMenuItemCollection,
                    GetAddSerialMenuItem().SetCaption(OptionsMenu.AddSerialMenuItemCaption)
                    .SetEnabled(AddingSerialEnabled), commandState.GetFirst());
            }
            if(OptionsBehavior.AllowEditItems || OptionsBehavior.AllowItemPreview) {
                // The caption switches to the preview text when isHeaderColorSet is true. The item
                // is enabled if either editing or previewing is enabled.
                var editItemMenu = GetEditItemMenuItem().SetCaption(isHeaderColorSet
                    ? OptionsMenu.PreviewMenuItemCaption
                    : OptionsMenu.EditMenuItemCaption)
                    .SetEnabled(EditingEnabled || PreviewEnabled);
                if(!SelectionEnabled)
                    editItemMenu.Shortcut = (Shortcut)Keys.Enter;
                MenuItemStateHelper.AddMenuItemWithState(defaultMenuItemCollection, editItemMenu, commandState.GetSecond());
            }
            if(OptionsBehavior.AllowDeleteItems) {
                MenuItemStateHelper.AddMenuItemWithState(defaultMenuItemCollection,
                    GetDeleteSelectedItemsMenuItem().SetCaption(OptionsMenu.DeleteMenuItemCaption)
                    .SetEnabled(DeletingEnabled), commandState.GetThird());
            }
            // Items are built in a temporary collection and then appended in order: select, add,
            // add serial, edit, delete.
            foreach(DXMenuItem tlMenuItem in defaultMenuItemCollection) {
                menu.Items.Add(tlMenuItem);
            }
        }

        /// <summary>
        /// Editors for the auto-filter row get the clear-filter command added to their context
        /// menus. Editors for ordinary cells are returned untouched.
        /// </summary>
        protected override RepositoryItem RequestCellEditor(CellInfo cell) {
            var result = base.RequestCellEditor(cell);
            if (IsFilterNode(cell.RowInfo.Node)) {
                AttachFilterOptionsToRepository(result);
            }
            return result;
        }
        /// <summary>
        /// Each handler is removed before it is added, so requesting the same repository item again
        /// never subscribes twice. Only text-edit repositories are hooked.
        /// </summary>
        void AttachFilterOptionsToRepository(RepositoryItem rep) {
            var repText = rep as RepositoryItemTextEdit;
            if (repText != null) {
                repText.BeforeShowMenu -= OnEditorBeforeShowMenu;
                repText.BeforeShowMenu += OnEditorBeforeShowMenu;
                repText.Disposed -= OnEditorDisposed;
                repText.Disposed += OnEditorDisposed;
            }
        }
        /// <summary>
        /// Both handlers are removed when the repository item is disposed, so this control holds no
        /// subscriptions on a dead editor.
        /// </summary>
        void OnEditorDisposed(object sender, System.EventArgs e) {
            var repText = (RepositoryItemTextEdit)sender;
            repText.BeforeShowMenu -= OnEditorBeforeShowMenu;
            repText.Disposed -= OnEditorDisposed;
        }
        /// <summary>
        /// Clear filter is placed first in the editor's menu, and the original first item is moved
        /// into a new group under it.
        /// </summary>
        void OnEditorBeforeShowMenu(object sender, BeforeShowMenuEventArgs e) {
            InsertClearFilterMenuItem(e.Menu.Items, 0);
            if(e.Menu.Items.Count > 1)
                e.Menu.Items[1].BeginGroup = true;
        }
        /// <summary>
        /// The item is visible only while the auto-filter row is shown. It is enabled only when an
        /// active filter string also exists. If that same item instance is already in the
        /// collection it is not added again. A negative index appends it.
        /// </summary>
        void InsertClearFilterMenuItem(DXMenuItemCollection items, int insertIndex) {
            DXMenuItem menuItem = GetClearFilterMenuItem();
            menuItem.Visible = OptionsView.ShowAutoFilterRow;
            menuItem.Enabled = !string.IsNullOrEmpty(ActiveFilterString) && OptionsView.ShowAutoFilterRow;
            if (!items.OfType<DXMenuItem>().Contains(menuItem)) {
                if(insertIndex < 0)
                    items.Add(menuItem);
                else
                    items.Insert(insertIndex, menuItem);
            }
        }
        /// <summary>
        /// Passing -1 makes InsertClearFilterMenuItem append the item at the end instead of
        /// inserting it.
        /// </summary>
        void AddClearFilterMenuItem(DXMenuItemCollection items) {
            InsertClearFilterMenuItem(items, -1);
        }
    

        /// <summary>
        /// Copies the text the column's footer shows (the row footer's when one is given, else the summary footer's);
        /// nothing is copied for a column without a summary.
        /// </summary>
        private void CopySummaryClick(TreeListColumn column, DevExpress.XtraTreeList.SummaryItemType itemType, RowFooterInfo rowFooter = null)
        {
            if (column == null || itemType == DevExpress.XtraTreeList.SummaryItemType.None)
                return;
            // Without a row footer, the first summary-footer item whose column matches is used. If
            // no item matches, nothing is copied, and a null ItemText copies an empty string.
            FooterItem item = rowFooter != null ? rowFooter[column] : ViewInfo.SummaryFooterInfo.FooterItems.Cast<FooterItem>().FirstOrDefault(i => i.Column == column);
            if (item != null)
                Clipboard.SetDataObject(item.ItemText ?? string.Empty);
        }

        /// <summary>
        /// Copies a row footer's summaries, tab-separated in column order as CopyTotalSummariesToClipboard does for the
        /// summary footer (an item without a summary leaves its place empty).
        /// </summary>
        private void CopyRowFooterSummaries(RowFooterInfo rowFooter)
        {
            if (rowFooter == null)
                return;
            // For example, row footer items Sum "10", None and Count "3" give "10", an empty field
            // and "3" joined by tabs, so the clipboard holds "10\t\t3".
            Clipboard.SetDataObject(string.Join("\t", rowFooter.FooterItems.Select(i => i.ItemType != DevExpress.XtraTreeList.SummaryItemType.None ? i.ItemText : string.Empty)));
        }
    }
}
