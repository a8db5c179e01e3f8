/*
 * Builds and shows the tree list's context menu and raises the control's own events.
 * CreatePopupMenu puts together a TreeListMenu from menu items that are created on first use and
 * then kept in fields: custom items, copy items, expand/collapse, checkbox selection, summaries
 * and layout reset. Each is gated by OptionsMenu and OptionsBehavior flags and by the isPrinting
 * and isRestoringLayout state. ShowPopupMenu hands that menu, together with the cached add, edit,
 * delete and select items, to BeforePopupMenu handlers before showing it. The Raise and On methods
 * look up handlers in the Events list by key, and many do nothing while a capability flag is off.
 * The drawing and style overrides adjust node styles, checkbox visibility, footer dividers and
 * per-column validation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Printing;
using MailSerialSending;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using ParentVisibility;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
namespace Optima.Common.View.WinForms.Controls.TreeLists {
    /// <summary>
    /// Bazowa klasa dla TreeList z obs³ug¹ menu kontekstowego, dodawania i usuwania elementów.
    /// Klasa nie powinna byæ u¿ywana bezpoœrednio bez specjalizacji sk³ada³ki do odpowiedniego modu³u biznesowego.
    /// </summary>
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport,
        ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl,
        IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, IPrintable, IBasePrintable,
        IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView,
        ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl {
        /// <summary>
        /// A new TreeListMenu is built on every call, but most items come from cached fields, so
        /// the same DXMenuItem instances are added again each time the menu opens. Their Enabled
        /// state is therefore set again here from the current IsEmpty, isPrinting and
        /// MultiSelectionEnabled values. Groups are split by setting BeginGroup on a group's first
        /// item only when the menu already holds items, so the menu never starts with a separator.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DevExpress.Utils.Menu.DXMenuItemCollection.Insert(System.Int32,DevExpress.Utils.Menu.DXMenuItem)")]
        protected internal DevExpress.XtraTreeList.Menu.TreeListMenu CreatePopupMenu() {
            var menu = new DevExpress.XtraTreeList.Menu.TreeListMenu(this);
            // AddDefaultMenuItems runs first, so anything it adds sits above the custom items, and
            // the separator checks below count it.
            if(!OptionsMenu.DisableDefaultMenu) {
                AddDefaultMenuItems(menu);
            }

            // dodawanie niestandardowych elementów menu
            var customMenuItems = GetCustomMenuItems();
            // GetCustomMenuItems returns the cached columnMenuItems, which starts empty, so with
            // no custom items this block adds nothing. For example, if two default items were
            // added, Count is 2 and the first custom item gets a separator.
            if(customMenuItems.Count > 0) {
                customMenuItems[0].BeginGroup = menu.Items.Count > 0;
                foreach(DXMenuItem mi in customMenuItems) {
                    // While isPrinting is set, custom items stay visible but disabled. This loop
                    // only ever sets Enabled to false and never sets it back to true.
                    if(isPrinting) {
                        mi.Enabled = false;
                    }
                    menu.Items.Add(mi);
                }
            }

            // dodawanie podstawowych elementów menu
            if(!OptionsMenu.DisableDefaultMenu) {
                // The mail serial sending submenu is added only while isRestoringLayout is true,
                // and it comes before the copy items.
                if(isRestoringLayout) {
                    menu.Items.Add(GetMailSerialSendingMenuItem());
                }
                // The copy items stay in the menu but are disabled when the list IsEmpty.
                menu.Items.Add(GetCopyCellMenuItem().SetEnabled(!IsEmpty));
                menu.Items.Add(GetCopyNodeMenuItem().SetEnabled(!IsEmpty));

                // Expand all and Collapse all are offered only when FullExpandMode is off.
                // GetViewMenuItems always holds exactly these two items, so index 0 always exists.
                if(!OptionsBehavior.FullExpandMode) {
                    var viewMenuItems = GetViewMenuItems();
                    viewMenuItems[0].BeginGroup = menu.Items.Count > 0;
                    foreach(DXMenuItem mi in viewMenuItems) {
                        // Enabled is computed again on every open because the items are cached and
                        // reused between menus.
                        mi.Enabled = !IsEmpty;
                        menu.Items.Add(mi);
                    }
                }

                // Selection items appear only in checkbox multi-select mode. Each one is included
                // by its own OptionsMenu Allow flag and enabled by MultiSelectionEnabled.
                if(OptionsSelection.CheckBoxMultiSelect) {
                    // The temporary DXPopupMenu only serves as the owner of a collection that
                    // gathers the chosen selection items. The items are then added one by one to
                    // the TreeListMenu.
                    DXPopupMenu dxMenu = new DXPopupMenu();
                    var selectionMenuItems = new DXMenuItemCollection(dxMenu);
                    if(OptionsMenu.AllowSingleSelection) {
                        selectionMenuItems.Add(GetAddToSelectionMenuItem().SetEnabled(MultiSelectionEnabled));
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
                    // If all four Allow flags are off the collection is empty, and no selection
                    // group or separator is added.
                    if(selectionMenuItems.Count > 0) {
                        selectionMenuItems[0].BeginGroup = menu.Items.Count > 0;
                        foreach(DXMenuItem mi in selectionMenuItems) {
                            menu.Items.Add(mi);
                        }
                    }
                }

                // The summary items are left out at design time. The summaries item opens a new
                // group when the menu already has items, and the group summaries item follows in
                // the same group.
                if(!DesignModeCheck.DesignMode && OptionsBehavior.AllowSummaries) {
                    menu.Items.Add(GetShowSummariesMenuItem().SetBeginGroup(menu.Items.Count > 0));
                    menu.Items.Add(GetShowGroupSummariesMenuItem());
                }

                // Reset layout is also left out at design time and is added without a separator,
                // directly after the previous item.
                if(!DesignModeCheck.DesignMode && OptionsBehavior.AllowResetLayout) {
                    menu.Items.Add(GetResetLayoutMenuItem());
                }
            }

            return menu;
        }

        /// <summary>
        /// The menu is built, passed to BeforePopupMenu handlers so they can change it, and then
        /// shown at the given point. isGroupingChanged is set only after Show has been called.
        /// </summary>
        protected internal void ShowPopupMenu(Point point) {
            DevExpress.XtraTreeList.Menu.TreeListMenu menu = CreatePopupMenu();
            OnBeforePopupMenu(CreateMenuEventArgs(menu));
            menu.Show(point);
            isGroupingChanged = true;
        }

        /// <summary>
        /// The base version passes the five cached action items (add, add serial, edit, delete,
        /// select). Calling their getters here creates them if they don't exist yet, even when the
        /// menu itself does not show them.
        /// </summary>
        protected virtual MenuEventArgs CreateMenuEventArgs(DevExpress.XtraTreeList.Menu.TreeListMenu menu) {
            return new MenuEventArgs(menu, GetAddNewItemMenuItem(), GetAddSerialMenuItem(), GetEditItemMenuItem(), GetDeleteSelectedItemsMenuItem(), GetSelectItemMenuItem());
        }

        /// <summary>
        /// Raises the item-selected handlers with EventArgs.Empty and checks no capability flag.
        /// </summary>
        protected internal virtual void OnItemSelect() {
            var eh = Events[itemSelectedKey] as EventHandler;
            if(eh != null)
                eh(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// The node is focused before the event is raised, so handlers of the accepted event find
        /// it as FocusedNode.
        /// </summary>
        protected internal virtual void OnItemAccepted(TreeListNode node, ListControlAcceptCause acceptCause) {
            FocusedNode = node;
            OnItemAccepted(acceptCause);
        }

        protected internal virtual void OnItemAccepted(ListControlAcceptCause acceptCause) {
            // When CanAcceptItem is false no event is raised, although the one-argument overload
            // above has already moved the focus.
            if(CanAcceptItem) {
                var eh = Events[itemAcceptedKey] as EventHandler<ListControlItemAcceptedEventArgs>;
                if(eh != null) {
                    eh(this, new ListControlItemAcceptedEventArgs(acceptCause));
                }
            }
        }

        /// <summary>
        /// Unlike the add, edit and delete raisers, this one checks no flag and always passes the
        /// caller's args to the handlers.
        /// </summary>
        protected internal void RaiseMultiSelectionChanged(ListControlMultiSelectionChangedEventArgs e) {
            var eh = Events[multiSelectionChangedKey] as EventHandler<ListControlMultiSelectionChangedEventArgs>;
            if(eh != null) {
                eh(this, e);
            }
        }

        /// <summary>
        /// Does nothing while AddingEnabled is false. Handlers get the caller's args object, so the
        /// caller can read back whatever they set on it.
        /// </summary>
        protected internal void RaiseAddNewItem(ListControlAddNewItemArgs args) {
            if(AddingEnabled) {
                var eh = Events[addNewItemKey] as EventHandler<ListControlAddNewItemArgs>;
                if(eh != null) {
                    eh(this, args);
                }
            }
        }

        /// <summary>
        /// Gated by AddingSerialEnabled. Like RaiseAddNewItem, it passes the caller's args through
        /// unchanged.
        /// </summary>
        protected internal void RaiseAddSerial(ListControlAddSerialArgs args) {
            if(AddingSerialEnabled) {
                var eh = Events[addSerialKey] as EventHandler<ListControlAddSerialArgs>;
                if(eh != null) {
                    eh(this, args);
                }
            }
        }

        /// <summary>
        /// Gated by CloningEnabled. A new empty ListControlCloneItemArgs is created for each call,
        /// and nothing set on it is returned to the caller.
        /// </summary>
        protected internal void RaiseCloneItem() {
            if(CloningEnabled) {
                var eh = Events[cloneItemKey] as EventHandler<ListControlCloneItemArgs>;
                if(eh != null) {
                    eh(this, new ListControlCloneItemArgs());
                }
            }
        }

        protected internal virtual void RaiseEditItem() {
            // Raised when either editing or preview is enabled, so an item can still be opened
            // when only preview is allowed.
            if(EditingEnabled || PreviewEnabled) {
                var eh = Events[editItemKey] as EventHandler<ListControlEditItemArgs>;
                if(eh != null) {
                    eh(this, new ListControlEditItemArgs());
                }
            }
        }

        /// <summary>
        /// Gated by DeletingEnabled. The handlers are given no list of nodes.
        /// </summary>
        protected internal virtual void RaiseDeleteSelectedItems() {
            if(DeletingEnabled) {
                var eh = Events[deleteSelectedItemsKey] as EventHandler;
                if(eh != null) {
                    eh(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// EnsureFocusedNode runs before the handlers, so they see the focus state it leaves
        /// behind.
        /// </summary>
        protected virtual void RaiseDataRefreshed() {
            EnsureFocusedNode();
            var eh = Events[dataRefreshedKey] as EventHandler;
            if(eh != null) {
                eh(this, System.EventArgs.Empty);
            }
        }

        protected void RaiseBeforeSaveDefaultLayout() {
            // A direct cast is used here instead of "as", so a delegate of another type stored
            // under this key would throw InvalidCastException rather than being skipped.
            EventHandler eh = (EventHandler)Events[beforeSaveDefaultLayoutKey];
            if(eh != null) {
                eh(this, System.EventArgs.Empty);
            }
        }

        protected void RaiseAfterRestoreLayout() {
            EventHandler eh = (EventHandler)Events[afterRestoreLayoutKey];
            if(eh != null) {
                eh(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Receives the MenuEventArgs built by CreateMenuEventArgs, so handlers can change the menu
        /// before ShowPopupMenu displays it.
        /// </summary>
        protected virtual void OnBeforePopupMenu(MenuEventArgs e) {
            var eh = Events[beforePopupMenuKey] as EventHandler<MenuEventArgs>;
            if(eh != null) {
                eh(this, e);
            }
        }

        protected virtual void OnDataReloaded() {
            var eh = Events[dataReloadedKey] as EventHandler;
            if(eh != null) {
                eh(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Nothing is raised while IsLoading or isSearchActive is true. Changes made in that time
        /// are not reported later by this method.
        /// </summary>
        protected void RaiseFieldNamesChanged(bool fieldNamesAdded) {
            if(!IsLoading && !isSearchActive) {
                EventHandler<DataViewerFieldNamesChangedEventArgs> eh = (EventHandler<DataViewerFieldNamesChangedEventArgs>)Events[fieldNamesChangedKey];
                if(eh != null) {
                    eh(this, new DataViewerFieldNamesChangedEventArgs(fieldNamesAdded));
                }
            }
        }

        /// <summary>
        /// Only in checkbox multi-select with Custom check mode: a node whose GetAvailable returns
        /// false gets empty bounds and is marked Handled, so no checkbox is drawn for it. The base
        /// method is still called in every case.
        /// </summary>
        protected override void RaiseCustomDrawNodeCheckBox(CustomDrawNodeCheckBoxEventArgs e) {
            if(OptionsSelection.CheckBoxMultiSelect && OptionsBehavior.CheckMode == TreeListNodeCheckMode.Custom) {
                OpTreeListNode node = e.Node as OpTreeListNode;
                if(!node.GetAvailable()) {
                    e.ObjectArgs.Bounds = Rectangle.Empty;
                    e.Handled = true;
                }
            }

            base.RaiseCustomDrawNodeCheckBox(e);
        }

        /// <summary>
        /// With no handler every node shows its checkbox, because the method returns true. With
        /// handlers, the result is whatever ShowCheckBox holds after the last handler has run.
        /// </summary>
        protected bool RaiseCustomShowNodeCheckBox(OpTreeListNode node, object record) {
            TreeListNodeCheckBoxEventArgs args = new TreeListNodeCheckBoxEventArgs(node, record);
            var eh = (EventHandler<TreeListNodeCheckBoxEventArgs>)Events[customShowNodeCheckBoxKey];
            if(eh != null) {
                eh(this, args);
                return args.ShowCheckBox;
            }

            return true;
        }

        /// <summary>
        /// Handlers are looked up under customizationChangedKey. With none, -1 is returned;
        /// otherwise the returned value is the ImageIndex left by the handlers.
        /// </summary>
        protected int RaiseGetCustomTreeListNodeImageIndex(OpTreeListNode node, object record) {
            TreeListNodeImageEventArgs args = new TreeListNodeImageEventArgs(node, record);
            var eh = (EventHandler<TreeListNodeImageEventArgs>)Events[customizationChangedKey];
            if(eh != null) {
                eh(this, args);
                return args.ImageIndex;
            }

            return -1;
        }

        protected override AppearanceObject RaiseGetCustomNodeCellStyle(GetCustomNodeCellStyleEventArgs e) {
            // uniemo¿liwiamy na tym poziomie zmianê koloru czcionki - mo¿e go ustawiaæ tylko u¿ytkownik w odpowiednim zdarzeniu
            e.Appearance.Options.UseForeColor = false;

            // The foreground flag is cleared before the base call, so only styles applied after
            // this point can turn it back on.
            var result = base.RaiseGetCustomNodeCellStyle(e);

            // Filter nodes and ordinary nodes are styled in separate ways. For a visible ordinary
            // node, the style event runs only when the node has a data item or the list has no
            // DataSource. Its style falls back to ListRowStyle.Normal, and Apply is told whether
            // the node is focused.
            if(!IsFilterNode(e.Node)) {
                if(e.Node.Visible) {
                    OpTreeListNode node = (e.Node as OpTreeListNode);
                    var eStyle = new NodeStyleEventArgs(GetData(node), node);
                    if(eStyle.Item != null || DataSource == null) {
                        RaiseNodeStyle(eStyle);
                        ApplyUserColumnStyle(e.Node, e.Column, eStyle);

                        var style = eStyle.Style ?? ListRowStyle.Normal;
                        style.Apply(result, FocusedNode == e.Node);
                    }
                }
            } else
            if(FocusedNode != e.Node) {
                ListRowStyle style = ListRowStyle.FilterRow;
                style.Apply(result);
            }

            return result;
        }

        /// <summary>
        /// After base drawing, only the focused node that has a data item raises NodeStyle again.
        /// Its style is applied to the draw appearance as focused, and other nodes are left as the
        /// base drew them.
        /// </summary>
        protected override void RaiseCustomDrawNodeCell(CustomDrawNodeCellEventArgs e) {
            base.RaiseCustomDrawNodeCell(e);

            OpTreeListNode node = e.Node as OpTreeListNode;
            var eStyle = new NodeStyleEventArgs(GetData(node), node);
            if(eStyle.Item != null && e.Node == FocusedNode) {
                RaiseNodeStyle(eStyle);
                if(eStyle.Style != null)
                    eStyle.Style.Apply(e.Appearance, true);
            }
        }

        protected virtual void RaiseNodeStyle(NodeStyleEventArgs e) {
            // With a null item no handler is called; otherwise the handlers stored under
            // editingStartedKey receive the args and may set Style on them.
            if(e.Item == null) {
                // w tym miejscu nie ma sensu raise zdarzenia, poniewa¿ nie mo¿na na nim polegaæ - w listach ³¹czonych i dziedziczonych w przypadku startu aplikacji i innych zmian
                // znacznik IsLoading= false nie jest zarz¹dzany i w zwi¹zku z tym np. podczas pierwszego wczytywanie danych bêdzie oko³o 8 wywo³añ zdarzenia, a pozosta³e 4 razy bêd¹ podczas startu aplikacji,
                // jednak i tak nie bêdzie to wystarczaj¹ce
            } else {
                var eh = (EventHandler<NodeStyleEventArgs>)Events[editingStartedKey];
                if(eh != null) {
                    eh(this, e);
                }
            }
        }

        /// <summary>
        /// Draws the footer itself: first the painter's background, then a vertical line at the
        /// right edge of each summary footer item in the skin's fixed-line colour. Setting Handled
        /// suppresses the default footer drawing, and Bottom - 1 keeps each line inside the footer
        /// bounds.
        /// </summary>
        protected override void RaiseCustomDrawFooter(CustomDrawEventArgs e) {
            base.RaiseCustomDrawFooter(e);

            Color dividerColor = GridSkins.GetSkin(LookAndFeel)[GridSkins.SkinGridFixedLine].Color.BackColor;
            Pen pen = new Pen(dividerColor);

            e.Painter.DrawObject(e.ObjectArgs);
            for(int i = 0; i < ViewInfo.SummaryFooterInfo.FooterItems.Count; i++) {
                int right = ViewInfo.SummaryFooterInfo.FooterItems[i].ItemBounds.Right;

                e.Graphics.DrawLine(pen, new Point(right, e.Bounds.Top), new Point(right, e.Bounds.Bottom - 1));
            }
            e.Handled = true;
        }

        protected override void RaiseCustomDrawRowFooter(CustomDrawRowFooterEventArgs e) {
            base.RaiseCustomDrawRowFooter(e);

            // The row footer is found by the top-left point of its bounds. When none is found,
            // Handled stays false and the default drawing is kept.
            DevExpress.XtraTreeList.ViewInfo.RowFooterInfo rowFooter = ViewInfo.GetRowFooterInfoByPoint(e.Bounds.Location);
            if(rowFooter != null) {
                Color dividerColor = GridSkins.GetSkin(LookAndFeel)[GridSkins.SkinGridFixedLine].Color.BackColor;
                Pen pen = new Pen(dividerColor);

                e.Painter.DrawObject(e.ObjectArgs);
                for(int i = 0; i < rowFooter.FooterItems.Count; i++) {
                    int right = rowFooter.FooterItems[i].ItemBounds.Right;

                    e.Graphics.DrawLine(pen, new Point(right, e.Bounds.Top), new Point(right, e.Bounds.Bottom - 1));
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// After base validation, each column's value is checked through RaiseValidateItem, and the
        /// results are joined with &amp;=. If the base left Valid true and the second of three
        /// columns fails, e.Valid ends false, and no later column can set it back to true.
        /// </summary>
        protected override void RaiseValidateNode(ValidateNodeEventArgs e) {
            //walidacja na poziomie komórek
            base.RaiseValidateNode(e);

            foreach(TreeListColumn column in Columns) {
                ValidateListColumnValueEventArgs args = new ValidateListColumnValueEventArgs(e.Node, column as IListColumn, e.Node.GetValue(column), EditorHelper.GetEditor(GetColumnEdit(column)), false);
                RaiseValidateItem(args);

                e.Valid &= args.Valid;
            }
        }

        /// <summary>
        /// Handlers are stored under serialNumberKey. SetColumnError runs only when a handler
        /// exists, and ErrorType.None is passed on as ErrorType.Default.
        /// </summary>
        protected void RaiseValidateItem(ValidateListColumnValueEventArgs args) {
            var eh = Events[serialNumberKey] as EventHandler<ValidateListColumnValueEventArgs>;
            if(eh != null) {
                eh(this, args);
                SetColumnError((TreeListColumn)args.Column, args.ErrorText, args.ErrorType == ErrorType.None ? ErrorType.Default : args.ErrorType);
            }
        }

        protected void RaiseInvalidColumnValue(InvalidColumnValueEventArgs args) {
            var eh = Events[invalidColumnValueKey] as EventHandler<InvalidColumnValueEventArgs>;
            if(eh != null) {
                eh(this, args);
            }
        }

        /// <summary>
        /// Handlers may set Cancel on the args. This method does not read it, so the caller must
        /// check args.Cancel itself.
        /// </summary>
        protected void RaiseBeforeFilterNodes(CancelEventArgs args) {
            CancelEventHandler eh = (CancelEventHandler)Events[beforeFilterNodesKey];
            if(eh != null)
                eh(this, args);
        }

        /// <summary>
        /// Raised with EventArgs.Empty and carries no information about the filter result.
        /// </summary>
        protected void RaiseAfterFilterNodes() {
            EventHandler eh = (EventHandler)Events[afterFilterNodesKey];
            if(eh != null)
                eh(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Wywo³ywane w przypadku, gdy chcemy u¿yæ innego PopupMenu ni¿ podstawowe.
        /// </summary>
        /// <param name="popupMenuShowingEventArgs">PopupMenuShowingEventArgs.</param>
        protected virtual void OnUseCustomPopupMenu(DevExpress.XtraTreeList.PopupMenuShowingEventArgs popupMenuShowingEventArgs) {
            // Handlers get the caller's PopupMenuShowingEventArgs, so they can change it or
            // replace the menu before the caller goes on.
            var eh = Events[useCustomPopupMenuKey] as EventHandler<DevExpress.XtraTreeList.PopupMenuShowingEventArgs>;
            if(eh != null) {
                eh(this, popupMenuShowingEventArgs);
            }
        }

        /// <summary>
        /// The collection is created empty on first use, and the same instance is returned on every
        /// later call. CreatePopupMenu reads it but never adds to it.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DevExpress.Utils.Menu.DXPopupMenu")]
        protected DXMenuItemCollection GetCustomMenuItems() {
            if(columnMenuItems == null) {
                DXPopupMenu menu = new DXPopupMenu();
                columnMenuItems = new DXMenuItemCollection(menu);
            }
            return columnMenuItems;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DevExpress.Utils.Menu.DXPopupMenu")]
        protected DXMenuItemCollection GetViewMenuItems() {
            if(nodeMenuItems == null) {
                DXPopupMenu menu = new DXPopupMenu();
                nodeMenuItems = new DXMenuItemCollection(menu);

                DXMenuItem expandAllItem = new DXMenuItem(OpTreeListResources.ExpandAll);
                expandAllItem.Click += OnExpandAllClick;
                expandAllItem.Image = ResourceManager.GetImage("Lvl_Dn16");
                nodeMenuItems.Add(expandAllItem);

                DXMenuItem collapseAllItem = new DXMenuItem(OpTreeListResources.CollapseAll);
                collapseAllItem.Click += OnCollapseAllClick;
                collapseAllItem.Image = ResourceManager.GetImage("Lvl_Up16");
                nodeMenuItems.Add(collapseAllItem);
            }
            return nodeMenuItems;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetSelectItemMenuItem() {
            // Cached in filterMenuItem on first use. A click goes to OnMenuItemAcceptedClick.
            if(filterMenuItem == null) {
                filterMenuItem = new DXMenuItem(OpTreeListResources.SelectItem);
                filterMenuItem.Click += new EventHandler(OnMenuItemAcceptedClick);
                filterMenuItem.Image = ResourceManager.GetImage("Wybor16");
            }

            return filterMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetAddNewItemMenuItem() {
            // Cached in sortAscMenuItem. The caption is read from OptionsMenu only when the item
            // is first created, so a later change to AddMenuItemCaption does not reach this item.
            // Its shortcut is Insert.
            if(sortAscMenuItem == null) {
                sortAscMenuItem = new DXMenuItem(OptionsMenu.AddMenuItemCaption);
                sortAscMenuItem.Click += new EventHandler(OnAddNewItemMenuClick);
                sortAscMenuItem.Image = ResourceManager.GetImage("Dodaj16");
                sortAscMenuItem.Shortcut = Shortcut.Ins;
            }

            return sortAscMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        protected DXMenuItem GetAddSerialMenuItem() {
            // Cached in sortDescMenuItem with Shift+Insert as its shortcut. As with add, the
            // caption is taken only once.
            if(sortDescMenuItem == null) {
                sortDescMenuItem = new DXMenuItem(OptionsMenu.AddSerialMenuItemCaption);
                sortDescMenuItem.Click += new EventHandler(OnAddSerialMenuClick);
                sortDescMenuItem.Image = ResourceManager.GetImage("Dodgrp16");
                sortDescMenuItem.Shortcut = Shortcut.ShiftIns;
            }

            return sortDescMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetEditItemMenuItem() {
            // Cached in clearSortMenuItem. No shortcut is set, and a click goes to
            // OnEditItemClick.
            if(clearSortMenuItem == null) {
                clearSortMenuItem = new DXMenuItem(OptionsMenu.EditMenuItemCaption);
                clearSortMenuItem.Click += new EventHandler(OnEditItemClick);
                clearSortMenuItem.Image = ResourceManager.GetImage("Lupa16");
            }

            return clearSortMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        protected DXMenuItem GetDeleteSelectedItemsMenuItem() {
            // Cached in groupMenuItem with Delete as its shortcut. A click goes to
            // OnDeleteSelectedItemsClick.
            if(groupMenuItem == null) {
                groupMenuItem = new DXMenuItem(OptionsMenu.DeleteMenuItemCaption);
                groupMenuItem.Click += new EventHandler(OnDeleteSelectedItemsClick);
                groupMenuItem.Image = ResourceManager.GetImage("Usun16");
                groupMenuItem.Shortcut = Shortcut.Del;
            }

            return groupMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetAddToSelectionMenuItem() {
            // Cached in expandMenuItem. Keys.Space is cast to Shortcut so that Space appears as
            // its shortcut.
            if(expandMenuItem == null) {
                expandMenuItem = new DXMenuItem(OpTreeListResources.Select, OnAddItemToSelectionClick);
                expandMenuItem.Shortcut = (Shortcut)Keys.Space;
            }
            return expandMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetSelectAllMenuItem() {
            // Cached in collapseMenuItem with Ctrl+A as its shortcut.
            if(collapseMenuItem == null) {
                collapseMenuItem = new DXMenuItem(OpTreeListResources.SelectAll, OnCheckBoxSelectAllClick);
                collapseMenuItem.Shortcut = Shortcut.CtrlA;
            }
            return collapseMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetInvertSelectionMenuItem() {
            // Cached in summaryMenuItem with Ctrl+R as its shortcut.
            if(summaryMenuItem == null) {
                summaryMenuItem = new DXMenuItem(OpTreeListResources.InvertSelection, OnInvertSelectionClick);
                summaryMenuItem.Shortcut = Shortcut.CtrlR;
            }
            return summaryMenuItem;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected DXMenuItem GetUnselectAllMenuItem() {
            // Cached in exportMenuItem with Ctrl+O as its shortcut.
            if(exportMenuItem == null) {
                exportMenuItem = new DXMenuItem(OpTreeListResources.UnselectAll, OnCheckBoxUnselectAllClick);
                exportMenuItem.Shortcut = Shortcut.CtrlO;
            }
            return exportMenuItem;
        }

        /// <summary>
        /// Built once, and isSearchPanelVisible is read only at that first call. Later changes to
        /// it do not change the cached submenu.
        /// </summary>
        protected DXMenuItem GetMailSerialSendingMenuItem() {
            if(mailSerialSendingMenuItem == null) {
                mailSerialSendingMenuItem = new DXSubMenuItem(OpPrintingResources.MailSerialSender);
                // When visible, three submenus are filled through AddMailMenuItems with the flag
                // pairs (false, true), (true, false) and (true, true). They are then added in the
                // order all, representatives, contractors, which differs from the order they were
                // filled in.
                if(isSearchPanelVisible) {
                    var representativesSerialSenderMenu = new DXSubMenuItem(OpPrintingResources.SerialSendRepresentatives);
                    var contractorsSerialSenderMenu = new DXSubMenuItem(OpPrintingResources.SerialSendContractors);
                    var allSerialSenderMenu = new DXSubMenuItem(OpPrintingResources.SerialSendAll);
                    AddMailMenuItems(false, true, representativesSerialSenderMenu);
                    AddMailMenuItems(true, false, contractorsSerialSenderMenu);
                    AddMailMenuItems(true, true, allSerialSenderMenu);
                    mailSerialSendingMenuItem.Items.Add(allSerialSenderMenu);
                    mailSerialSendingMenuItem.Items.Add(representativesSerialSenderMenu);
                    mailSerialSendingMenuItem.Items.Add(contractorsSerialSenderMenu);
                } else {
                    // Otherwise the items go straight into the top submenu, with the same (false,
                    // true) flag pair used for the representatives submenu.
                    AddMailMenuItems(false, true, mailSerialSendingMenuItem);
                }
            }
            return mailSerialSendingMenuItem;
        }
    }
}
