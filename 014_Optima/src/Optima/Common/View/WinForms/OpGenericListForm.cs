/*
 * Shows a one-column tree list as a lookup dialog where the user picks a single item, and leaves
 * each decision to a GenericListPresenter. The list control's ItemAccepted event and the OK button
 * both lead to the presenter's AcceptItem, and on every selection change the presenter's
 * CanAcceptCurrentRow answer turns the OK button on or off. Closing is managed by flags:
 * closeInvoked marks a close that went through Cancel, OnItemAccepted or OnChoiceCanceled,
 * viewClosing stops Cancel from calling Close again, and itemAccepted decides which outcome event
 * is raised. ItemAccepted or ChoiceCanceled fires only when the form becomes hidden after
 * OnFormClosed has run.
 */
#region Using directives

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Presenters;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
namespace Optima.Common.View.WinForms
{
    [Procedure(ProcedureId.Undefined)]
    public partial class OpGenericListForm : OpForm, IGenericListView, ILookupListView, IView, IAfterLoadView
    {
        /// <summary>
        /// Keys into the inherited Events handler list; each event's handlers are stored and found
        /// by this object's identity, so the three keys must stay distinct instances.
        /// </summary>
        private static readonly object ITEM_ACCEPTED_EVENT = new object();
        private static readonly object ITEM_ACCEPTING_EVENT = new object();
        private static readonly object CHOICE_CANCELED_EVENT = new object();

        private GenericListPresenter presenter = null;
        private object selectedItemKey = null;
        private CDNBase.IAdoSession session = null;
        private CDNBase.ICollection collection = null;
        private string staticFilterExpression = String.Empty;
        private string keyProperty = null;
        private string messageProperty = null;

        /// <summary>
        /// itemAccepted picks the outcome event, closeInvoked records that the close went through
        /// this form's accept or cancel logic, viewClosing is set once OnClosing runs, and
        /// initialized is set by OnFormClosed and cleared after the outcome event fires.
        /// </summary>
        private bool itemAccepted = false;
        private bool closeInvoked = false;
        private bool viewClosing = false;
        private bool initialized = false;


        /// <summary>
        /// Leaves presenter null; only the context constructor creates one, while Cancel,
        /// AcceptItem and selection handling all call into it.
        /// </summary>
        public OpGenericListForm()
        {
            presenter = null;
            selectedItemKey = null;
            session = null;
            collection = null;
            staticFilterExpression = String.Empty;
            keyProperty = null;
            messageProperty = null;
            itemAccepted = false;
            closeInvoked = false;
            viewClosing = false;
            initialized = false;
            InitializeComponent();
        }


        public OpGenericListForm(ViewContext context)
            : base(context)
        {
            presenter = null;
            selectedItemKey = null;
            session = null;
            collection = null;
            staticFilterExpression = String.Empty;
            keyProperty = null;
            messageProperty = null;
            itemAccepted = false;
            closeInvoked = false;
            viewClosing = false;
            initialized = false;
            InitializeComponent();
            // Created last, after InitializeComponent has built the controls this view exposes.
            presenter = new GenericListPresenter(this);
        }

        #region Events

        public event EventHandler ItemAccepted
        {
            add { Events.AddHandler(ITEM_ACCEPTED_EVENT, value); }
            remove { Events.RemoveHandler(ITEM_ACCEPTED_EVENT, value); }
        }

        /// <summary>
        /// Raised by OnItemAccepted before closing; a handler that sets Cancel keeps the form open
        /// and nothing is marked accepted.
        /// </summary>
        public event CancelEventHandler ItemAccepting
        {
            add { Events.AddHandler(ITEM_ACCEPTING_EVENT, value); }
            remove { Events.RemoveHandler(ITEM_ACCEPTING_EVENT, value); }
        }

        public event EventHandler ChoiceCanceled
        {
            add { Events.AddHandler(CHOICE_CANCELED_EVENT, value); }
            remove { Events.RemoveHandler(CHOICE_CANCELED_EVENT, value); }
        }

        #endregion Events

        #region IGenericListView implementation

        /// <summary>
        /// Always true and the setter is ignored, so OnVisibleChanged raises an outcome event on
        /// every close.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LookupMode { get { return true; } set { } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DeletingEnabledInLookupMode { set { } }


        public ViewId EditViewId { get { return ViewId.Undefined; } set { } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object SelectedItemKey { get { return selectedItemKey; } set { selectedItemKey = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanAcceptManyItems { get { return false; } set { } }

        /// <summary>
        /// Unlike SelectedItemsCount, this getter has no null check for ListControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] SelectedItemsKeys { get { return ListControl.GetSelectedOrCurrent(); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemsCount { get { return (ListControl == null) ? 0 : ListControl.SelectedItemCount; } }

        #endregion IGenericListView implementation

        #region ILookupListView implementation

        LookupSearchInfo ILookupListView.SearchInfo { get { return null; } set { } }

        #endregion ILookupListView implementation

        /// <summary>
        /// A close that did not go through Cancel, OnItemAccepted or OnChoiceCanceled, such as the
        /// window's close box, is sent through Cancel so the presenter still learns of the
        /// cancellation. viewClosing is set first so that Cancel does not call Close while the form
        /// is already closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            viewClosing = true;

            if (!closeInvoked)
            {
                Cancel();
            }

            base.OnClosing(e);
        }

        
        /// <summary>
        /// Example: clicking Cancel sets closeInvoked, tells the presenter and calls Close; the
        /// OnClosing that follows sees closeInvoked and does not call Cancel a second time.
        /// </summary>
        private void Cancel()
        {
            closeInvoked = true;
            presenter.Cancel();
            if (!viewClosing)
            {
                Close();
            }
        }


        public void OnItemAccepted()
        {
            // Cancel starts as false, so with no ItemAccepting subscribers the form always closes
            // as accepted.
            CancelEventArgs args = new CancelEventArgs(false);
            OnItemAccepting(args);

            if (!args.Cancel)
            {
                closeInvoked = true;
                itemAccepted = true;
                Close();
            }
        }


        /// <summary>
        /// Sets the flag for OnVisibleChanged: here initialized means the form has closed and its
        /// outcome event has not yet been raised.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            initialized = true;
        }


        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Runs once per close, because the flag is cleared below; later visibility changes
            // raise nothing until the form closes again.
            if ((initialized) && (!Visible))
            {
                if (LookupMode)
                {
                    if (itemAccepted)
                    {
                        RaiseItemAccepted();
                    }
                    else
                    {
                        RaiseChoiceCanceled();
                    }
                }

                initialized = false;
            }
        }


        private void RaiseItemAccepted()
        {
            EventHandler handler = (EventHandler)Events[ITEM_ACCEPTED_EVENT];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        private void OnItemAccepting(CancelEventArgs args)
        {
            CancelEventHandler handler = (CancelEventHandler)Events[ITEM_ACCEPTING_EVENT];
            if (handler != null)
            {
                handler(this, args);
            }
        }


        /// <summary>
        /// Only records the outcome and does not close the form. Since closeInvoked becomes true, a
        /// later close skips OnClosing's call to Cancel, and ChoiceCanceled is raised when the
        /// closed form is hidden.
        /// </summary>
        public void OnChoiceCanceled()
        {
            closeInvoked = true;
            itemAccepted = false;
        }


        private void RaiseChoiceCanceled()
        {
            EventHandler handler = (EventHandler)Events[CHOICE_CANCELED_EVENT];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string KeyProperty
        {
            get { return keyProperty; }
            set
            {
                // Also sets the tree list's KeyFieldName, so the list takes its keys from this
                // data column.
                keyProperty = value;
                uxTreeList.KeyFieldName = keyProperty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MessageProperty
        {
            get { return messageProperty; }
            set
            {
                // Replaces the field name set in the designer for the only column, so the column
                // shows this data column.
                messageProperty = value;
                uxTreeListColumn.FieldName = messageProperty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.IAdoSession Session { get { return session; } set { session = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.ICollection Collection { get { return collection; } set { collection = value; } }

        /// <summary>
        /// Casts the list's current item to DataRow, so it depends on data bound as a DataTable
        /// through LoadDataSource; the setter does nothing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Data.DataRow CurrentRow { get { return (System.Data.DataRow)ListControl.CurrentItem; } set { } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string StaticFilterExpression { get { return staticFilterExpression; } set { staticFilterExpression = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string WindowCaption { set { Text = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ColumnCaption { set { uxTreeListColumn.Caption = value; } }

        #region Methods

        /// <summary>
        /// If there is no list control, no binding is done and no error is raised.
        /// </summary>
        public void LoadDataSource(System.Data.DataTable table)
        {
            if (ListControl != null)
            { ListControl.DataSource = table; }
        }


        public void SetCurrentItem(object itemKey)
        {
            if (ListControl != null)
            { ListControl.SetCurrentItemByKey(itemKey); }
        }

        #endregion Methods

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListControl ListControl { get { return uxTreeList; } }

        #endregion Properties

        /// <summary>
        /// Enables row selection and subscribes to the list control's accept and selection events;
        /// the OK and Cancel buttons are wired in InitializeComponent instead.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (ListControl != null)
            {
                // Wybór wierszy
                ListControl.SelectionEnabled = true;

                ListControl.ItemAccepted += new EventHandler<ListControlItemAcceptedEventArgs>(uxListControl_ItemAccepted);

                ListControl.ItemSelected += new EventHandler(uxListControl_ItemSelected);
            }
        }


        /// <summary>
        /// Moves the list to the preset key before base.OnShown, so the current item is already set
        /// when Shown handlers run.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (SelectedItemKey != null)
            {
                SetCurrentItem(SelectedItemKey);
            }

            base.OnShown(e);
        }

        private void uxListControl_ItemAccepted(object sender, ListControlItemAcceptedEventArgs e)
        {
            AcceptItem();
        }


        /// <summary>
        /// On each selection change the presenter decides whether the current row can be accepted,
        /// and that single answer is applied to both list selection and the OK button.
        /// </summary>
        private void uxListControl_ItemSelected(object sender, EventArgs e)
        {
            bool acceptanceEnabled = presenter.CanAcceptCurrentRow();
            ListControl.SelectionEnabled = acceptanceEnabled;
            uxButtonOK.Enabled = acceptanceEnabled;
        }


        /// <summary>
        /// Does not close the form; a close as accepted happens only in OnItemAccepted.
        /// </summary>
        private void AcceptItem()
        {
            presenter.AcceptItem();
        }

        private void uxButtonOK_Click(object sender, EventArgs e)
        {
            AcceptItem();
        }


        private void uxButtonCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }


        /// <summary>
        /// Designer components are disposed only when disposing is true; base disposal runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }
            base.Dispose(disposing);
        }

    }
}
