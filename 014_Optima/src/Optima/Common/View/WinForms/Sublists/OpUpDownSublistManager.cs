/*
 * Adds moving the selected row up or down to a sublist manager, driven by two optional buttons or
 * by row drag and drop. A move swaps the ordering value of the current item and its neighbour.
 * UpdateButtons keeps the buttons and drag-drop in step with the list. It runs whenever the
 * selection, the data, a button's state or the sort state changes, and weighs the read-only and
 * editing flags, whether a neighbour exists, an external disable flag and an incorrect-sort flag.
 * The incorrect-sort flag is set by sort-start handlers when the list is not sorted ascending by
 * the ordering column alone. The ordering column is OrderingFieldName, falling back to
 * OrderingProperty. The button, edit button and Sublist setters unhook the old object before
 * hooking the new one, and Dispose sets them to null so every handler is detached.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Sublists
{
    /// <summary>
    /// Udostępnia obiekt <see cref="OpSublistManager"/> z możliwością przenoszenia pozycji w górę lub w dół.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ToolboxItem(true)]
    public class OpUpDownSublistManager : OpSublistManager, IComUpDownSublistView
    {
        #region Declarations

        /// <summary>
        /// Keys into the inherited Events handler list; each event below stores its delegates under
        /// its own key object, so the three keys must remain distinct instances.
        /// </summary>
        private static readonly object swapItemsEvent = new object();
        private static readonly object afterRowDragDropEvent = new object();
        private static readonly object afterSwapItemsEvent = new object();

        private OpButton upButton;
        private OpButton downButton;

        /// <summary>
        /// upDownDisabled is set from outside, while incorectSorting is changed only by the two
        /// sort-start handlers; UpDownDisabled reports true when either one is set.
        /// </summary>
        private bool upDownDisabled = false;
        private bool incorectSorting = false;
        /// <summary>
        /// Only in this default mode do the sort-start handlers inspect the sort and change
        /// incorectSorting; in any other mode they return at once.
        /// </summary>
        private UpDownMode upDownMode = UpDownMode.CheckSortOrder;

        /// <summary>
        /// Only stored here; its effect is that AllowItemManipulation reports false while it is
        /// set.
        /// </summary>
        private bool onlyUpDownEnabled = false;

        #endregion

        #region Events

        /// <summary>
        /// Zdarzenie wywoływane gdy element będzie przenoszony w górę lub w dół.
        /// </summary>
        public event EventHandler<UpDownSublistEventArgs> SwapItems
        {
            add { Events.AddHandler(swapItemsEvent, value); }
            remove { Events.RemoveHandler(swapItemsEvent, value); }
        }

        /// <summary>
        /// Zdarzenie wywoływane po uchwyceniu i upuszczeniu w nowym miejscu wiersza przy wykorzystaniu funkcuji uchwyć i upuść .
        /// </summary>
        public event EventHandler AfterRowDragDrop
        {
            add { Events.AddHandler(afterRowDragDropEvent, value); }
            remove { Events.RemoveHandler(afterRowDragDropEvent, value); }
        }

        /// <summary>
        /// Zdarzenie wywoływane po operacji przeniesienia wiersza.
        /// </summary>
        public event EventHandler AfterSwapItems
        {
            add { Events.AddHandler(afterSwapItemsEvent, value); }
            remove { Events.RemoveHandler(afterSwapItemsEvent, value); }
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Informuje, czy opcja przesuwania elementów w górę i w dół będzie aktywna.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UpDownDisabled 
        {
            get { return upDownDisabled || incorectSorting; }
            set 
            {
                // Setting the flag re-evaluates the button locks and drag-drop at once; reading it
                // back can still give true after setting false, because a wrong sort also counts.
                upDownDisabled = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Informuje, czy przycisk w górę będzie aktywny.
        /// </summary>        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UpButtonDisabled
        {
            get 
            {
                // A missing button yields false, not true, so SetRowDragEnabledValue treats an
                // absent button as usable; with no buttons assigned both values are false and
                // drag-drop depends only on the other conditions.
                return UpButton != null &&
                     (UpButton.ReadOnly ||
                      !UpButton.Enabled ||
                      !UpButton.Visible);
            }
        }

        /// <summary>
        /// Informuje, czy przycisk w dół będzie aktywny.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DownButtonDisabled
        {
            get 
            {
                // Same rule as UpButtonDisabled: null gives false, otherwise read-only, disabled
                // or hidden gives true.
                return DownButton != null &&
                     (DownButton.ReadOnly ||
                      !DownButton.Enabled ||
                      !DownButton.Visible); 
            }
        }

        /// <summary>
        /// Określa sposób przesuwania elemntu pozycji w górę lub w dół.
        /// </summary>
        [DefaultValue(UpDownMode.CheckSortOrder)]
        public UpDownMode UpDownMode
        {
            get { return upDownMode; }
            set 
            {
                upDownMode = value;

                // Outside design mode, CheckSortOrder leaves user sorting on so the sort-start
                // handlers can judge it, and every other mode turns sorting off on the current
                // sublist; a sublist assigned later gets this only through
                // SetEnableAutoNumeration.
                if (!DesignModeCheck.DesignMode)
                {
                    if (this.Sublist != null)
                    {
                        this.Sublist.SortingEnabled = upDownMode == UpDownMode.CheckSortOrder;
                    }
                }
            }
        }

        /// <summary>
        /// Informuje, czy pozycja będzie przesuwana.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OnlyUpDownEnabled
        {
            get { return onlyUpDownEnabled; }
            set 
            {
                onlyUpDownEnabled = value;
            }
        }
        #endregion

        #region Extended BaseSublist

        /// <summary>
        /// The edit button's ReadOnly, Enabled and Visible changes are routed to UpdateButtons, so
        /// a change to it re-evaluates the up/down locks; the old button is unhooked first, so a
        /// replaced button stops triggering updates.
        /// </summary>
        public override DevExpress.XtraEditors.BaseButton EditButton
        {
            get
            {
                return base.EditButton;
            }
            set
            {
                var originalEditButton = base.EditButton;
                if (originalEditButton != null)
                {
                    // The edit button is typed as the library's BaseButton; ReadOnlyChanged is
                    // reachable only when it is an OpButton, so any other button is watched for
                    // Enabled and Visible only.
                    var opButtonOriginalEditButton = originalEditButton as OpButton;
                    if (opButtonOriginalEditButton != null)
                        opButtonOriginalEditButton.ReadOnlyChanged -= ShouldUpdateButtons;

                    originalEditButton.EnabledChanged -= ShouldUpdateButtons;
                    originalEditButton.VisibleChanged -= ShouldUpdateButtons;
                }

                base.EditButton = value;

                var newEditButton = value;
                if (newEditButton != null)
                {
                    var opButtonNewEditButton = newEditButton as OpButton;
                    if (opButtonNewEditButton != null)
                        opButtonNewEditButton.ReadOnlyChanged += ShouldUpdateButtons;

                    newEditButton.EnabledChanged += ShouldUpdateButtons;
                    newEditButton.VisibleChanged += ShouldUpdateButtons;
                }
            }
        }
        #endregion

        #region Public properities

        /// <summary>
        /// Uzyskuje lub ustawia przycisk, który pozwala na przenoszenie elementu w górę.
        /// </summary>        
        [Description("Przycisk przenoszenia rekordu w górę ")]
        [DefaultValue(null)]
        public OpButton UpButton
        {
            get { return upButton; }
            set 
            {
                // Handlers come off the previous button before it is replaced, otherwise the old
                // button would still move rows; assigning the same button again removes and
                // re-adds each handler, leaving one subscription.
                if (upButton != null)
                {
                    upButton.Click -= UpButton_Click;
                    upButton.ReadOnlyChanged -= ShouldUpdateButtons;
                    upButton.EnabledChanged -= ShouldUpdateButtons;
                    upButton.VisibleChanged -= ShouldUpdateButtons;
                }

                upButton = value;

                if (upButton != null)
                {
                    upButton.Click += UpButton_Click;
                    upButton.ReadOnlyChanged += ShouldUpdateButtons;
                    upButton.EnabledChanged += ShouldUpdateButtons;
                    upButton.VisibleChanged += ShouldUpdateButtons;

                    // The new button is locked or unlocked at once from the current state;
                    // drag-drop and the other button are not recomputed here.
                    SetUpButtonReadOnlyState();
                }
            } 
        }

        /// <summary>
        /// Uzyskuje lub ustawia przycisk, który pozwala na przenoszenie elementu w dół.
        /// </summary>        
        [Description("Przycisk przenoszenia rekordu w dół")]
        [DefaultValue(null)]
        public OpButton DownButton
        {
            get { return downButton; }
            set 
            {
                if (downButton != null)
                {
                    downButton.Click -= DownButton_Click;
                    downButton.ReadOnlyChanged -= ShouldUpdateButtons;
                    downButton.EnabledChanged -= ShouldUpdateButtons;
                    downButton.VisibleChanged -= ShouldUpdateButtons;
                }

                downButton = value;

                if (downButton != null)
                {
                    downButton.Click += DownButton_Click;                    
                    downButton.ReadOnlyChanged += ShouldUpdateButtons;
                    downButton.EnabledChanged += ShouldUpdateButtons;
                    downButton.VisibleChanged += ShouldUpdateButtons;
                    
                    // As in UpButton, only this button's lock is recomputed on assignment.
                    SetDownButtonReadOnlyState();
                }
            } 
        }

        /// <summary>
        /// Uzyskuje lub ustawia kontolkę subListy.
        /// </summary>        
        [DefaultValue(null)]
        [Description("Kontrolka subListy")]
        public override ISublistControl Sublist
        {
            get { return base.Sublist; }
            set
            {
                // Every subscription on the old sublist is removed using the same type tests that
                // added it. That covers the grid main view's StartSorting, the grid or tree
                // LayoutReset and the drag-drop event, so each removal matches an earlier
                // addition.
                if (base.Sublist != null)
                {
                    base.Sublist.ItemSelected -= Sublist_ItemSelected;
                    base.Sublist.AfterRestoreLayout -= SetEnableAutoNumeration;

                    var sublistAsGrid = Sublist as OpGridBase;
                    if (sublistAsGrid != null)
                    {
                        var op = sublistAsGrid.MainView as OpGridViewBase;
                        if (op != null)
                            op.StartSorting -= OpView_StartSorting;

                        sublistAsGrid.LayoutReset -= GridBase_LayoutReset;
                    }

                    var sublistAsTree = Sublist as OpTreeListBase;
                    if (sublistAsTree != null)
                    {
                        sublistAsTree.StartSorting -= TreeList_StartSorting;
                        sublistAsTree.LayoutReset -= TreeList_LayoutReset;
                    }

                    var rowDragDrop = Sublist as IRowDragDropControl;
                    if (rowDragDrop != null)
                    {
                        rowDragDrop.RowDragDrop -= Sublist_RowDragDrop;
                    }
                }

                base.Sublist = value;

                if (base.Sublist != null)
                {
                    base.Sublist.ItemSelected += Sublist_ItemSelected;
                    // After the sublist restores its layout, SetEnableAutoNumeration configures
                    // the ordering column; its initialized flag makes that happen only once.
                    base.Sublist.AfterRestoreLayout += SetEnableAutoNumeration ;

                    var sublistAsGrid = Sublist as OpGridBase;
                    if (sublistAsGrid != null)
                    {
                        // Sort checking for grids hangs on the main view, not the grid, and is
                        // hooked only when that view is an OpGridViewBase.
                        var op = sublistAsGrid.MainView as OpGridViewBase;
                        if (op != null)
                            op.StartSorting += OpView_StartSorting;

                        sublistAsGrid.LayoutReset += GridBase_LayoutReset;
                    }

                    var sublistAsTree = Sublist as OpTreeListBase;
                    if (sublistAsTree != null)
                    {
                        sublistAsTree.StartSorting += TreeList_StartSorting;
                        sublistAsTree.LayoutReset += TreeList_LayoutReset;
                    }

                    var rowDragDrop = Sublist as IRowDragDropControl;
                    if (rowDragDrop != null)
                    {
                        rowDragDrop.RowDragDrop += Sublist_RowDragDrop;
                        // Locks and drag-drop are recomputed on assignment only when the new
                        // sublist supports row drag and drop.
                        UpdateButtons();
                    }
                }
            }
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// Reports item manipulation as not allowed whenever OnlyUpDownEnabled is set.
        /// </summary>
        protected override bool AllowItemManipulation
        {
            get
            {
                return !OnlyUpDownEnabled;
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Guards the setup below so it runs once per manager instance, no matter how often layouts
        /// are restored or sublists swapped.
        /// </summary>
        private bool initialized = false;
        void SetEnableAutoNumeration(object sender, EventArgs e)
        {
            if (DesignModeCheck.DesignMode || initialized)
                return;

            initialized = true;
            // When both names are empty the column setup is skipped, yet the DisableSorting step
            // at the end still runs.
            var orderingAttribute = string.IsNullOrEmpty(OrderingFieldName) ? OrderingProperty : OrderingFieldName;
            
            if (!string.IsNullOrEmpty(orderingAttribute) && Sublist != null)
            {
                var sublist = Sublist as ICustomColumnManipulationEnabledSublistControl;
                if (sublist != null)
                {
                    // Adds the ordering column as a hidden column sorted ascending when the layout
                    // lacks it, so rows appear in ordering sequence.
                    sublist.AddHiddenColumnIfNotExist(orderingAttribute, SortOrder.Ascending);
                }
            }

            var sublistAsGrid = Sublist as OpGridBase;
            if (sublistAsGrid != null && !string.IsNullOrEmpty(orderingAttribute))
            {
                var op = (OpGridViewBase)sublistAsGrid.MainView;
                // With StoreSortInfo off, saved grid layouts carry no sort information, so a later
                // restore does not replace the sort on the ordering column.
                op.OptionsLayout.StoreSortInfo = false;
                var columnCaption = (OpGridColumn)op.Columns.ColumnByFieldName(orderingAttribute);
                if (columnCaption != null)
                {
                    // Average and sum summaries are disabled on the ordering column; the tree
                    // branch below does the same for tree lists.
                    columnCaption.OptionsColumn.DisableAverageSummary = true;
                    columnCaption.OptionsColumn.DisableSumSummary = true;
                }
            }

            var sublistAsTree = Sublist as OpTreeListBase;
            if (sublistAsTree != null)
            {
                var columnCaption = (OpTreeListColumn)sublistAsTree.Columns.ColumnByFieldName(orderingAttribute);
                if (columnCaption != null)
                {
                    columnCaption.OptionsColumn.DisableAverageSummary = true;
                    columnCaption.OptionsColumn.DisableSumSummary = true;
                }
            }

            // Covers a sublist assigned after UpDownMode was set to DisableSorting, when the
            // UpDownMode setter had no sublist to change.
            if (Sublist != null && UpDownMode == UpDownMode.DisableSorting)
            {
                Sublist.SortingEnabled = false;
            }
        }

        #endregion

        #region Presenter Event Handlers

        /// <summary>
        /// A refresh can change which rows have neighbours, so the locks and drag-drop are
        /// recomputed after the base handling.
        /// </summary>
        protected internal override void OnDataRefreshed()
        {
            base.OnDataRefreshed();
            UpdateButtons();
        }
        #endregion

        #region Internal Event Handlers

        /// <summary>
        /// A new selection changes which neighbours exist, and with them which button may be used.
        /// </summary>
        private void Sublist_ItemSelected(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Null from PreviousItem or NextItem means the current row is first or last; e.g. with the
        /// first row selected the up button is locked.
        /// </summary>
        private bool PreviousItemNotAvailable
        {
            get { return Sublist == null || Sublist.PreviousItem(false) == null; }
        }

        private bool NextItemNotAvailable
        {
            get { return Sublist == null || Sublist.NextItem(false) == null; }
        }

        /// <summary>
        /// Read-only view of the flag set by the sort-start handlers.
        /// </summary>
        public bool IncorectSorting
        {
            get { return incorectSorting; }
        }
       
        #endregion

        #region Protected methods
        /// <summary>
        /// Shared handler for the ReadOnly, Enabled and Visible changes of all watched buttons.
        /// </summary>
        private void ShouldUpdateButtons(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void SetDownButtonReadOnlyState()
        {
            if (DesignMode)
                return;

            if (DownButton == null)
                return;

            #pragma warning disable S1121 // Assignments should not be made from within sub-expressions
            // Locked if the list is read-only, editing is off, nothing is selected, there is no
            // next row, or moves are disabled or the sort is wrong; e.g. selecting the last row
            // locks it even when all else allows editing.
            DownButton.Lock(IsListControlReadOnlyCore || EditingDisabled || !HasSelectedItem || NextItemNotAvailable || UpDownDisabled);
            #pragma warning restore S1121 // Assignments should not be made from within sub-expressions
        }

        private void SetUpButtonReadOnlyState()
        {
            if (DesignMode)
                return;

            if (UpButton == null)
                return;

            #pragma warning disable S1121 // Assignments should not be made from within sub-expressions
            // Mirror of the down button rule, using the previous row instead of the next one.
            UpButton.Lock(IsListControlReadOnlyCore || EditingDisabled || !HasSelectedItem || PreviousItemNotAvailable || UpDownDisabled);
            #pragma warning restore S1121 // Assignments should not be made from within sub-expressions
        }

        private void SetRowDragEnabledValue()
        {
            // Drag-drop is managed only when an ordering field or property is configured;
            // otherwise its setting on the sublist is left untouched.
            if (DesignModeCheck.DesignMode ||
                (string.IsNullOrEmpty(OrderingFieldName) && string.IsNullOrEmpty(OrderingProperty)))
                return;

            var rowDragDrop = Sublist as IRowDragDropControl;
            if (rowDragDrop != null)
            {
                // Dragging is allowed when editing is permitted and at least one button is not
                // disabled; e.g. with the first row selected the up button is locked but the down
                // button keeps drag-drop enabled.
                rowDragDrop.RowDragDropEnabled = !IsListControlReadOnlyCore && !EditingDisabled && !UpDownDisabled &&
                                                 (!UpButtonDisabled || !DownButtonDisabled);
            }
        }

        /// <summary>
        /// The locks are set before drag-drop, so SetRowDragEnabledValue reads button states after
        /// both Lock calls.
        /// </summary>
        private void UpdateButtons()
        {
            SetDownButtonReadOnlyState();
            SetUpButtonReadOnlyState();
            SetRowDragEnabledValue();
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            RunOnDown();
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            RunOnUp();
        }

        /// <summary>
        /// The current item is swapped with the next row. The index passed on is the current item's
        /// data-source index, taken before the swap and used to reselect after the refresh.
        /// </summary>
        private void RunOnDown()
        {
            if (Sublist.CurrentItem != null && !NextItemNotAvailable && Presenter != null)
            {
                RunItemSwap(
                  Presenter.GetCollectionItem(Sublist.CurrentItem),
                  Presenter.GetCollectionItem(Sublist.NextItem(false)),
                  Presenter.GetDataSourceItemIndex(Sublist.CurrentItem));
            }
        }

        private void RunOnUp()
        {
            // Mirror of RunOnDown using the previous row.
            if (Sublist.CurrentItem != null && !PreviousItemNotAvailable && Presenter != null)
            {
                RunItemSwap(
                   Presenter.GetCollectionItem(Sublist.CurrentItem),
                   Presenter.GetCollectionItem(Sublist.PreviousItem(false)),
                   Presenter.GetDataSourceItemIndex(Sublist.CurrentItem));
            }
        }

        /// <summary>
        /// Example: item1 has ordering value 3 and item2 has 4; after the swap item1 holds 4 and
        /// item2 holds 3, so with the ascending sort item1 shows one row lower. Nothing happens
        /// while UpDownDisabled is true.
        /// </summary>
        private void RunItemSwap(object item1, object item2, int index)
        {
            if (!UpDownDisabled)
            {
                // Ejecutamos el evento que nos informa que se va a realizar el swap
                UpDownSublistEventArgs defaultEventArgs = new UpDownSublistEventArgs(item1, item2, SwapItemReason.Manual);
                EventHandler<UpDownSublistEventArgs> eventHandler =
                    (EventHandler<UpDownSublistEventArgs>)Events[swapItemsEvent];
                if (eventHandler != null) 
                    eventHandler(this, defaultEventArgs);

                // A SwapItems handler that sets Handled skips the reflection swap, and an empty
                // OrderingProperty skips it too. In both cases AfterSwapItems, the refresh, the
                // reselection and MakeDirty still run.
                if (!defaultEventArgs.Handled)
                    if(!string.IsNullOrEmpty(OrderingProperty))
                    {
                        object tmpValue = ReflectionHelper.GetProperty(item1, OrderingProperty);
                        object tmpValue2 = ReflectionHelper.GetProperty(item2, OrderingProperty);
                        ReflectionHelper.SetProperty(item1, OrderingProperty, tmpValue2);
                        ReflectionHelper.SetProperty(item2, OrderingProperty, tmpValue);
                    }
                
                // Pasamos el evento que hemos realizado el swap
                OnAfterSwapItems();

                // Reselection is skipped when the captured index is -1.
                RefreshData();
                if (index != -1)
                    Sublist.SetCurrentItemByIndex(index);

                MakeDirty();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Raised once per drop, after all single-step moves have finished.
        /// </summary>
        private void OnAfterRowDragDrop()
        {
            EventHandler eventHandler =
                (EventHandler)Events[afterRowDragDropEvent];
            if (eventHandler == null)
                return;

            eventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised after every swap attempt that passes the UpDownDisabled check, including ones a
        /// SwapItems subscriber handled itself.
        /// </summary>
        private void OnAfterSwapItems()
        {
            EventHandler handler = (EventHandler)Events[afterSwapItemsEvent];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Private event handlers

        /// <summary>
        /// The tree's sort is accepted only when exactly one column is sorted and it is the
        /// ordering column in ascending order. Any other sort sets incorectSorting, which locks
        /// both buttons and drag-drop. The tooltip choice then depends on whether the ordering
        /// column is visible.
        /// </summary>
        private void TreeList_StartSorting(object sender, EventArgs e)
        {
            if (UpDownMode != UpDownMode.CheckSortOrder)
                return;

            var tree = Sublist as OpTreeListBase;
            if (tree == null)
                return;

            var orderingFieldName = string.IsNullOrEmpty(OrderingFieldName) ? OrderingProperty : OrderingFieldName;

            var kolumnaDoSortowania = (OpTreeListColumn)tree.Columns.ColumnByFieldName(orderingFieldName);
            if (kolumnaDoSortowania != null && tree.SortedColumnCount == 1)
            {
                if (kolumnaDoSortowania.SortOrder == SortOrder.Ascending)
                {
                    incorectSorting = false;
                    UpdateButtons();

                    // The correct sort clears the read-only tooltip suffix on both buttons.
                    UpdateButtonsSetIsEnabled(false);
                }
                else
                {
                    incorectSorting = true;
                    UpdateButtons();
                    UpdateButtonsSetIsEnabled(true, kolumnaDoSortowania.Visible);
                }
            }
            else
            {
                incorectSorting = true;
                UpdateButtons();
                UpdateButtonsSetIsEnabled(true, kolumnaDoSortowania != null && kolumnaDoSortowania.Visible);
            }
        }

        /// <summary>
        /// The grid's sort is accepted only with no grouping and one sorted column that is the
        /// ordering column ascending. Example: grouping by any column gives one grouped column and
        /// marks the sort incorrect, even while the ordering column is sorted ascending.
        /// </summary>
        private void OpView_StartSorting(object sender, EventArgs e)
        {
            if (UpDownMode != UpDownMode.CheckSortOrder)
                return;

            var grid = Sublist as OpGridBase;
            if (grid == null)
                return;

            var op = grid.MainView as OpGridViewBase;

            var orderingFieldName = string.IsNullOrEmpty(OrderingFieldName) ? OrderingProperty : OrderingFieldName;

            if (op.GroupedColumns.Count == 0 && op.SortedColumns.Count == 1 &&
                (op.SortedColumns[0].FieldName == orderingFieldName &&
                 op.SortedColumns[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending))
            {
                incorectSorting = false;
                UpdateButtons();

                UpdateButtonsSetIsEnabled(false);
            }
            else
            {
                incorectSorting = true;
                UpdateButtons();
                UpdateButtonsSetIsEnabled(true, op.Columns.ColumnByFieldName(orderingFieldName) != null && op.Columns.ColumnByFieldName(orderingFieldName).Visible);
            }
        }

        /// <summary>
        /// A layout reset puts the ordering column back as the first sort column, ascending, and
        /// disables its summaries; nothing happens when no ordering name is set or the column is
        /// absent.
        /// </summary>
        private void TreeList_LayoutReset(object sender, EventArgs e)
        {
            var orderingFieldName = string.IsNullOrEmpty(OrderingFieldName) ? OrderingProperty : OrderingFieldName;

            var tree = Sublist as OpTreeListBase;
            if(tree != null && !string.IsNullOrEmpty(orderingFieldName))
            {
                var kolumnaDoSortowania = (OpTreeListColumn)tree.Columns.ColumnByFieldName(orderingFieldName);
                if(kolumnaDoSortowania != null)
                {
                    kolumnaDoSortowania.SortIndex = 0;
                    kolumnaDoSortowania.SortOrder = SortOrder.Ascending;
                    kolumnaDoSortowania.OptionsColumn.DisableAverageSummary = true;
                    kolumnaDoSortowania.OptionsColumn.DisableSumSummary = true;
                }
            } 
        }

        /// <summary>
        /// Grid counterpart of TreeList_LayoutReset, applied to the main view's ordering column.
        /// </summary>
        private void GridBase_LayoutReset(object sender, EventArgs e)
        {
            var orderingFieldName = string.IsNullOrEmpty(OrderingFieldName) ? OrderingProperty : OrderingFieldName;

            var grid = Sublist as OpGridBase;
            if (grid != null && !string.IsNullOrEmpty(orderingFieldName))
            {
                var op = grid.MainView as OpGridViewBase;
                var kolumnaDoSortowania = (OpGridColumn)op.Columns.ColumnByFieldName(orderingFieldName);
                if(kolumnaDoSortowania != null)
                {
                    kolumnaDoSortowania.SortIndex = 0;
                    kolumnaDoSortowania.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    kolumnaDoSortowania.OptionsColumn.DisableAverageSummary = true;
                    kolumnaDoSortowania.OptionsColumn.DisableSumSummary = true;
                }
            }
        }

        /// <summary>
        /// With isEnabled true both buttons get a read-only tooltip suffix: the first resource when
        /// the ordering column is visible, the second when it is hidden or missing. With false the
        /// suffix is cleared.
        /// </summary>
        private void UpdateButtonsSetIsEnabled(bool isEnabled, bool isVisible = true)
        {
            if (UpButton != null)
            {
                UpButton.ToolTipReadOnlySuffix = isEnabled ? (isVisible ? Optima.Common.View.WinForms.ViewResources.OpUpDownSublistManagerResources.ToolTip : Optima.Common.View.WinForms.ViewResources.OpUpDownSublistManagerResources.ToolTip2) : string.Empty;
            }

            if (DownButton != null)
            {
                DownButton.ToolTipReadOnlySuffix = isEnabled ? (isVisible ? Optima.Common.View.WinForms.ViewResources.OpUpDownSublistManagerResources.ToolTip : Optima.Common.View.WinForms.ViewResources.OpUpDownSublistManagerResources.ToolTip2) : string.Empty;
            }
        }

        private void Sublist_RowDragDrop(object sender, ListRowDragDropEventArgs e)
        {
            // A drop is replayed as single moves; e.g. dragging from index 2 to 5 runs RunOnDown
            // three times, each step swapping the current item with its next row. Each step raises
            // the swap events, refreshes and marks the manager dirty, and the steps rely on the
            // current item still being the dragged row.
            if (e.DragSourceIndex < e.DropTargetIndex)
            {
                for (int i = 0; i < (e.DropTargetIndex - e.DragSourceIndex); i++)
                {
                    RunOnDown();
                }
            }
            else if (e.DragSourceIndex > e.DropTargetIndex)
            {
                for (int i = 0; i < (e.DragSourceIndex - e.DropTargetIndex); i++)
                {
                    RunOnUp();
                }
            }

            // Raised even when source and target are equal and no move happened.
            OnAfterRowDragDrop();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Assigning null through the property setters runs their unhooking code, so the
            // buttons and the sublist no longer call back into a disposed manager.
            base.Dispose(disposing);
            if(disposing)
            {
                UpButton = null;
                DownButton = null;
                Sublist = null;      
            }
        }

        /// <summary>
        /// The empty field name makes every lookup of the ordering column resolve to
        /// OrderingProperty. This overload is public and distinct from the private two-argument
        /// event handler of the same name.
        /// </summary>
        public void SetEnableAutoNumeration()
        {
            EnableAutoNumeration = true;
            OrderingFieldName = "";
            OrderingProperty = "Lp";
        }
        public void SetDisableAutoNumeration()
        {
            // With both names cleared, SetRowDragEnabledValue stops managing drag-drop and
            // SetEnableAutoNumeration skips the column setup.
            EnableAutoNumeration = false;
            OrderingFieldName = string.Empty;
            OrderingProperty = string.Empty;
        }
    }
}
