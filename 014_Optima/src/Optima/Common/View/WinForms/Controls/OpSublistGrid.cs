/*
 * Provides a grid control for sublists that forwards list operations such as editing in place,
 * sorting, hidden columns and context menus to its MainView whenever that view implements the
 * matching interface, with a fallback or no-op otherwise. Its edit value is the grid's DataSource,
 * and assigning it raises EditValueChanged followed by AfterEditValueChanged. Changes are tracked
 * through a dirty flag set by MakeDirty and cleared by Reset, together with the view's own pending
 * row edit. All events are stored in the control's Events list under static keys, and the internal
 * Raise methods let the views and helpers fire them.
 */
using System;
using HiddenColumns;
using ItemMenus;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using DevExpress.XtraGrid.Registrator;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.Presenters.ListEventArgs;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
namespace Optima.Common.View.WinForms.Controls
{
    public class OpSublistGrid : OpGridBase, IChangeTracker, IEditValueControl, IEditValueView, INamedValue, ICustomColumnManipulationEnabledSublistControl, ISublistControl, IListControl, IReadOnlySupport, IEditableInPlaceListControl, IDefaultActionPerformer
    {
        /// <summary>
        /// Set only by MakeDirty and cleared only by Reset; uncommitted row edits are not stored
        /// here but detected live in IsDirty.
        /// </summary>
        private bool isDirty = false;
        [Browsable(false)]
        public bool IsDirty
        {
            get 
            {
                bool gridIsDirty = false;
                GridView gridView = MainView as GridView;
                if (gridView != null)
                {
                    // A row counts as dirty only while the editor is open on a modified row.
                    // Example: isDirty false, IsEditing true, FocusedRowModified true gives true;
                    // once the edit ends, IsDirty falls back to the flag alone.
                    gridIsDirty = gridView.IsEditing && gridView.FocusedRowModified;
                }
                return isDirty || gridIsDirty; 
            }
        }

        #region ISublistControl
        bool ISublistControl.SortingEnabled
        {
            get
            {
                IListItemManipulationDataViewer mainView = MainView as IListItemManipulationDataViewer;
                // Reports false when the view lacks sorting support, and the setter then does
                // nothing, so a set value is not remembered.
                return mainView != null && mainView.SortingEnabled;
            }
            set
            {
                IListItemManipulationDataViewer mainView = MainView as IListItemManipulationDataViewer;
                if (mainView != null)
                {
                    mainView.SortingEnabled = value;
                }
            }
        }
        #endregion

        #region ICustomColumnManipulationEnabledSublistControl
        void ICustomColumnManipulationEnabledSublistControl.AddHiddenColumnIfNotExist(string fieldName, System.Windows.Forms.SortOrder sortOrder)
        {
            IColumnHider dataViewer = MainView as IColumnHider;
            if (dataViewer != null)
            {
                // Forwarded only to views implementing IColumnHider; with other views the request
                // is dropped.
                dataViewer.AddHiddenColumn(fieldName, sortOrder);
            }
        }
        #endregion

        #region Constructor

        public OpSublistGrid()
        { }

        #endregion

        #region event handlers

        public void Reset()
        {
            // Clears only the flag; a pending row edit still makes IsDirty true until it is ended
            // or cancelled.
            isDirty = false;
        }

        public void EndEdit()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            if (mainView != null)
            {
                // The public variant ignores whether ending the edit succeeded; use the explicit
                // IEditableInPlaceListControl.EndEdit to get that result.
                mainView.EndEdit();
            }
        }

        public void CancelEdit()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            if (mainView != null)
            {
                mainView.CancelEdit();
            }
        }

        #region AfterEditValueChanged
        private static readonly object afterEditValueChangedEvent = new object();

        public event EventHandler AfterEditValueChanged
        {
            add { Events.AddHandler(afterEditValueChangedEvent, value); }
            remove { Events.RemoveHandler(afterEditValueChangedEvent, value); }
        }

        /// <summary>
        /// Called last by OnEditValueChanged, so AfterEditValueChanged handlers run after
        /// EditValueChanged handlers.
        /// </summary>
        public void OnAfterEditValueChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[afterEditValueChangedEvent];
            if (handler != null) handler(this, e);
        }
        #endregion
        #endregion

        #region IEditableInPlaceListControl

        /// <summary>
        /// Separate static keys let the explicit interface events share the Events list without
        /// colliding.
        /// </summary>
        private static readonly object itemSavedEvent = new object();
        private static readonly object itemCancelledEvent = new object();
        private static readonly object validatingItemEvent = new object();

        event EventHandler<ValidatingEditInPlaceListEventArgs> IEditableInPlaceListControl.ValidatingItem
        {
            add { Events.AddHandler(validatingItemEvent, value); }
            remove { Events.RemoveHandler(validatingItemEvent, value); }
        }

        event EventHandler<EditInPlaceListEventArgs> IEditableInPlaceListControl.ItemSaved
        {
            add { Events.AddHandler(itemSavedEvent, value); }
            remove { Events.RemoveHandler(itemSavedEvent, value); }
        }

        event EventHandler<EditInPlaceListEventArgs> IEditableInPlaceListControl.ItemCancelled
        {
            add { Events.AddHandler(itemCancelledEvent, value); }
            remove { Events.RemoveHandler(itemCancelledEvent, value); }
        }

        bool IEditableInPlaceListControl.IsEditing 
        { 
            get 
            {
                IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
                return mainView != null && mainView.IsEditing;
            } 
        }

        bool IEditableInPlaceListControl.IsNewItemEditing
        {
            get
            {
                IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
                return mainView != null && mainView.IsNewItemEditing;
            }
        }

        void IEditableInPlaceListControl.AddItem()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            if (mainView != null)
            {
                mainView.AddNewItem();
            }
        }

        void IEditableInPlaceListControl.EditCurrentItem()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            if (mainView != null)
            {
                mainView.EditCurrentItem();
            }
        }

        bool IEditableInPlaceListControl.EndEdit()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            // With no in-place editing view there is nothing to end, so true is returned as if the
            // edit succeeded.
            return mainView == null || mainView.EndEdit();
        }

        protected internal void RaiseItemSaved(object item)
        {
            EventHandler<EditInPlaceListEventArgs> EndEditEventArgsHandler = (EventHandler<EditInPlaceListEventArgs>)Events[itemSavedEvent];
            if (EndEditEventArgsHandler != null)
            {
                EndEditEventArgsHandler(this, new EditInPlaceListEventArgs(item));
            }
        }

        /// <summary>
        /// The same args instance goes to every handler, so changes a handler makes to it are what
        /// the caller sees after the call.
        /// </summary>
        protected internal void RaiseValidatingItem(ValidatingEditInPlaceListEventArgs args)
        {
            EventHandler<ValidatingEditInPlaceListEventArgs> ValidateEditEventArgsHandler = (EventHandler<ValidatingEditInPlaceListEventArgs>)Events[validatingItemEvent];
            if (ValidateEditEventArgsHandler != null)
            {
                ValidateEditEventArgsHandler(this, args);
            }
        }

        protected internal void RaiseItemCancelled(object item)
        {
            EventHandler<EditInPlaceListEventArgs> endEditEventArgsHandler = (EventHandler<EditInPlaceListEventArgs>)Events[itemCancelledEvent];
            if (endEditEventArgsHandler != null)
            {
                endEditEventArgsHandler(this, new EditInPlaceListEventArgs(item));
            }
        }
        #endregion

        #region Event Handling

        private static readonly object dataChangedEvent = new object();

        protected internal void RaiseDataChanged()
        {
            EventHandler dataChanged = (EventHandler)Events[dataChangedEvent];
            if (dataChanged != null)
            {
                dataChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler DataChanged
        {
            add { Events.AddHandler(dataChangedEvent, value); }
            remove { Events.RemoveHandler(dataChangedEvent, value); }
        }

        #endregion

        #region ITrackChanges Members

        bool IChangeTracker.TrackChangesOnList
        {
            // Always false.
            get { return false; }
        }

        #endregion

        #region IEditValueControl interface

        bool IEditValueView.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        object IEditValueView.EditValue
        {
            get
            {
                // The edit value is the DataSource itself; reading it returns the bound list, not
                // a copy.
                return DataSource;
            }
            set
            {
                // DataSource is assigned before the events are raised, so handlers already see the
                // new list; setting the same value again still raises both events.
                DataSource = value;
                OnEditValueChanged();
            }
        }

        private static readonly object editValueChangedEvent = new object();

        protected virtual void OnEditValueChanged()
        {
            EventHandler eventHandler = (EventHandler)Events[editValueChangedEvent];
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }

            this.OnAfterEditValueChanged(EventArgs.Empty);
        }

        event EventHandler IEditValueView.EditValueChanged
        {
            add { Events.AddHandler(editValueChangedEvent, value); }
            remove { Events.RemoveHandler(editValueChangedEvent, value); }
        }

        #endregion

        string INamedValue.Name
        {
            get
            {
                return base.Name;
            }
        }

        void IListControl.Select()
        {
            base.Select();
        }

        public override ContainerControl ContainerControl
        {
            get
            {
                return base.ContainerControl;
            }
            set
            {
                base.ContainerControl = value;
                // Each assignment of a container that implements ICanTrackChanges registers this
                // grid with it; null or other containers are only stored.
                ICanTrackChanges container = value as ICanTrackChanges;
                if (container != null)
                {
                    container.Register(this);
                }
            }
        }

        protected override DevExpress.XtraGrid.Views.Base.BaseView CreateDefaultView()
        {
            // The name must match a view registered in RegisterAvailableViewsCore below.
            return CreateView("OpGridSublistView");
        }

        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // Both registrators are added after the base ones, so the sublist and banded views are
            // available next to the standard grid views.
            collection.Add(new OpGridSublistViewInfoRegistrator());
            collection.Add(new OpBandedGridViewInfoRegistrator());
        }

        protected override MenuEventArgs CreateMenuEventArgs(PopupMenuShowingEventArgs menu)
        {
            IItemMenuProvider dataViewer = this.MainView as IItemMenuProvider;
            if (dataViewer != null)
            {
                // Items come from the view so the menu acts on its add, add serial, edit and
                // delete actions; the last argument is passed as null.
                return new MenuEventArgs
                (
                    menu.Menu,
                    dataViewer.AddNewItemMenuItem,
                    dataViewer.AddSerialMenuItem,
                    dataViewer.EditItemMenuItem,
                    dataViewer.DeleteSelectedItemsMenuItem,
                    null
                );
            }
            return base.CreateMenuEventArgs(menu);
        }

        protected override bool ValidateCurrentItem()
        {
            IEditInPlaceViewer dataViewer = this.MainView as IEditInPlaceViewer;
            if (dataViewer != null)
            {
                // An in-place editing view performs validation itself; other views use the base
                // check.
                return dataViewer.ValidateCurrentItem();
            }
            return base.ValidateCurrentItem();
        }

        #region Implementation of IDefaultActionPerformer

        public bool PerformDefaultAction()
        {
            IEditInPlaceViewer mainView = MainView as IEditInPlaceViewer;
            if (mainView != null)
            {
                // The default action is treated as an Insert-key add request, raised through the
                // base AddNewItem mechanism.
                ListControlAddNewItemArgs args = new ListControlAddNewItemArgs(ListControlAddCause.InsertKey);
                RaiseAddNewItem(args);
                return true;
            }
            else
            {
                // False tells the caller the action was not handled because the view cannot edit
                // in place.
                return false;
            }
        }

        #endregion

        protected internal void MakeDirty()
        {
            // Called from internal code; IsDirty stays true until Reset.
            isDirty = true;
        }

    }
}
