/*
 * A WinForms window that shows filters in a grid and sends add, edit, clone, delete and accept
 * actions either to a FilterViewStrategy or to a ListaFiltrowPresenter. The context constructor
 * creates the presenter and assigns the grid as ListControl, whose setter routes the grid's own
 * events to the same private actions the buttons use. Initialize creates the strategy and, when
 * InitializeFilters has subscribers, raises it and hands the filled args to the presenter. Add,
 * edit and clone do nothing until Initialize has run, because each checks the strategy for null.
 * Selection changes and data refreshes make the change, delete and select buttons read-only when
 * no row is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
namespace Optima.Common.View.WinForms.Filters
{
    [Procedure(ProcedureId.FilterList)]
    [View(ViewId.FiltersQueue)]
    public class ListaFiltrowView : OpForm, IListaFiltrowView
    {
        /// <summary>
        /// Passed unchanged to every strategy call; it stays null unless the three-argument
        /// constructor is used.
        /// </summary>
        private readonly IFilterableListDataProvider filterableListDataProvider;
        private IListControl _ListControl;

        public event EventHandler ItemAccepted;
        public event EventHandler ChoiceCancelled;

        public event EventHandler<FilterChangedEventArgs> FilterChanged;
        public event EventHandler<FilterEventArgs> InitializeFilters;

        private ListaFiltrowPresenter presenter;
        private FilterViewStrategy filterViewStrategy;

        /// <summary>
        /// Leaves presenter and ListControl null, so no grid events are wired by this constructor.
        /// </summary>
        public ListaFiltrowView()
            : base()
        {
            _ListControl = null;
            presenter = null;
            filterViewStrategy = null;
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run before ListControl is set, because it is what creates
        /// uxBrowseQueue.
        /// </summary>
        public ListaFiltrowView(ViewContext context)
            : base(context)
        {
            _ListControl = null;
            presenter = null;
            filterViewStrategy = null;
            components = null;

            InitializeComponent();
            presenter = new ListaFiltrowPresenter(this);

            ListControl = uxBrowseQueue;
        }
        /// <summary>
        /// Runs the context constructor first, so the provider is stored after the presenter and
        /// grid wiring already exist.
        /// </summary>
        public ListaFiltrowView(ViewContext context, IFilterableListDataProvider filterableListDataProvider) : this(context)
        {
            this.filterableListDataProvider = filterableListDataProvider;
        }

        public void OnItemAccepted()
        {
            if (ItemAccepted != null)
                ItemAccepted(this, EventArgs.Empty);
        }

        public void OnChoiceCancelled()
        {
            if (ChoiceCancelled != null)
                ChoiceCancelled(this, EventArgs.Empty);
        }

        #region Metody dostępowe i właściwości
                
        [Description("Główna kontrolka listy na oknie"),
         Category("List"), 
         DefaultValue(null)]
        public IListControl ListControl
        {
            get
            { 
                return _ListControl;
            }

            // Unsubscribes from the previous control before subscribing to the new one, so
            // reassigning the same grid still leaves exactly one subscription per event, and
            // assigning null detaches everything.
            set
            {
                if (_ListControl != null)
                {
                    _ListControl.AddNewItem -= new EventHandler<ListControlAddNewItemArgs>(_ListControl_AddNewItem);
                    _ListControl.EditItem -= new EventHandler<ListControlEditItemArgs>(_ListControl_EditItem);
                    _ListControl.DeleteSelectedItems -= new EventHandler(_ListControl_DeleteSelectedItems);
                    _ListControl.ItemAccepted -= new EventHandler<ListControlItemAcceptedEventArgs>(_ListControl_ItemAccepted);
                    _ListControl.CloneItem -= new EventHandler<ListControlCloneItemArgs>(_ListControl_CloneItem);
                    _ListControl.DataRefreshed -= ListControlDataRefreshed;
                    _ListControl.ItemSelected -= ListControlItemSelected;
                }

                _ListControl = value;
              
                if (_ListControl != null)
                {
                    _ListControl.AddNewItem += new EventHandler<ListControlAddNewItemArgs>(_ListControl_AddNewItem);
                    _ListControl.EditItem += new EventHandler<ListControlEditItemArgs>(_ListControl_EditItem);
                    _ListControl.DeleteSelectedItems += new EventHandler(_ListControl_DeleteSelectedItems);
                    _ListControl.ItemAccepted += new EventHandler<ListControlItemAcceptedEventArgs>(_ListControl_ItemAccepted);
                    _ListControl.CloneItem += new EventHandler<ListControlCloneItemArgs>(_ListControl_CloneItem);
                    _ListControl.DataRefreshed += ListControlDataRefreshed;
                    _ListControl.ItemSelected += ListControlItemSelected;
                }
            }
        }

        void _ListControl_CloneItem(object sender, ListControlCloneItemArgs e)
        {
            CloneFilter();
        }
        void _ListControl_ItemAccepted(object sender, ListControlItemAcceptedEventArgs e)
        {
            AcceptItem();
        }
        void _ListControl_DeleteSelectedItems(object sender, EventArgs e)
        {
            FilterDelete();
        }
        void _ListControl_EditItem(object sender, ListControlEditItemArgs e)
        {
            FilterEdit();
        }
        void _ListControl_AddNewItem(object sender, ListControlAddNewItemArgs e)
        {
            FilterAdd();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilter SelectedFilter
        {
            // The cast throws if the grid's current item is not an IFilter.
            get
            {
                if (ListControl.CurrentItem != null)
                    return (IFilter)ListControl.CurrentItem;
                else
                    return null;
            }
            // Null is ignored. The row is found by matching LongName, and the grid's top visible
            // row index is saved and restored so that moving the selection does not scroll the
            // list.
            set
            {
                if(value != null)
                {
                    int previousTopRowIndex = uxBrowseQueue_GridView.TopRowIndex;
                    uxBrowseQueue.SetCurrentItemByKey(value.LongName, o => ((IFilter)o).LongName);
                    uxBrowseQueue_GridView.TopRowIndex = previousTopRowIndex;
                }
            }
        }

        /// <summary>
        /// Write-only; each assignment replaces the grid's whole data source.
        /// </summary>
        public IFilter[] FilterList
        {
            set
            {
                this.uxBrowseQueue.DataSource = value;
            }
        }

        public void OnFilterChanged(FilterChangedEventArgs args)
        {
            if (FilterChanged != null)
                FilterChanged(this, args);
        }

        #endregion
    
        /// <summary>
        /// The strategy is created after base initialization, and the presenter only sees the args
        /// after all InitializeFilters handlers have filled them; with no subscribers the presenter
        /// is not called.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            filterViewStrategy = new FilterViewStrategy();

            if (InitializeFilters != null)
            {
                FilterEventArgs args = new FilterEventArgs();
                InitializeFilters(this, args);
                presenter.OnFiltersInitialized(args);
            }
        }

        /// <summary>
        /// The insert, change and delete click handlers are attached here rather than in
        /// InitializeComponent, unlike close and select.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            uxInsert.Click += ButtonInsert_Click;
            uxChange.Click += new EventHandler(ButtonConfig_Click);          
            uxDelete.Click += new EventHandler(ButtonDelete_Click);
            
            uxBrowseQueue.SelectionEnabled = true;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// Ctrl must be the only modifier held: Ctrl with a current row clones it, while
        /// Ctrl+Shift, or Ctrl with no current row, falls through to adding a new filter.
        /// </summary>
        private void ButtonInsert_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && ListControl.CurrentItem != null)
                CloneFilter();
            else
                FilterAdd();
        }
        private void ButtonConfig_Click(object sender, EventArgs e)
        {
            FilterEdit();
        }
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            FilterDelete();
        }
        private void FilterEdit()
        {
            if (filterViewStrategy != null)
                filterViewStrategy.FilterEdit(Context, this.presenter, this, this.filterableListDataProvider);
        }
        private void FilterAdd()
        {
            if (filterViewStrategy != null)
                filterViewStrategy.FilterAdd(Context, presenter, this, this.filterableListDataProvider);
        }
        private void CloneFilter()
        {
            if (filterViewStrategy != null)
                filterViewStrategy.FilterClone(Context, presenter, this, this.filterableListDataProvider);
        }
        private void FilterDelete()
        {
            // Delete and accept skip the strategy and go straight to the presenter, so they do not
            // depend on Initialize having run.
            presenter.FilterDelete();
        }
        private void AcceptItem()
        {
            presenter.AcceptItem();
        }        
        
        /// <summary>
        /// Reuses the selection handler so the button states follow the current row after the data
        /// is reloaded.
        /// </summary>
        private void ListControlDataRefreshed(object sender, EventArgs e)
        {
            this.ListControlItemSelected(sender, e);
        }
        /// <summary>
        /// Reads the current item from the grid view itself, not through ListControl; for example,
        /// an empty data source gives a null item and all three buttons become read-only.
        /// </summary>
        private void ListControlItemSelected(object sender, EventArgs e)
        {
            bool empty = uxBrowseQueue_GridView.CurrentItem == null;
            uxChange.ReadOnly = empty;
            uxDelete.ReadOnly = empty;
            uxSelectButton.ReadOnly = empty;
        }

        private void ButtonSelect_Click(object sender, EventArgs e)
        {
            AcceptItem();
        }
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid columns are bound to LongName, TypeName, OwnerName and IsStandard, and the last
        /// is shown as a checkbox mapping true and false. Select is the form's AcceptButton; close
        /// is the CancelButton, returns DialogResult.Cancel and skips validation. MinimumSize is
        /// taken from Size after the form's resources have been applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaFiltrowView));
            this.uxBrowseQueue = new WinForms.Controls.OpListGrid();
            this.uxBrowseQueue_GridView = new WinForms.Controls.GridViews.OpGridListView();
            this.uxBrowseQueue_Nazwa = new WinForms.Controls.OpGridColumn();
            this.uxBrowseQueue_Typ = new WinForms.Controls.OpGridColumn();
            this.uxBrowseQueue_Stanowisko = new WinForms.Controls.OpGridColumn();
            this.uxBrowseQueue_Domyslny = new WinForms.Controls.OpGridColumn();
            this.opCheckBoxRepositoryItem1 = new WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
            this.uxChange = new WinForms.Controls.OpButton();
            this.uxDelete = new WinForms.Controls.OpButton();
            this.uxRibbonPageGroup = new WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxRibbonImageList = new Components.OpImageListFromGlobalResource();
            this.uxInsert = new WinForms.Controls.OpButton();
            this.uxCloseButton = new WinForms.Controls.OpButton();
            this.uxSelectButton = new WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBoxRepositoryItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImageList)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxBrowseQueue, resources.GetString("uxBrowseQueue.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Images = this.uxRibbonImageList;
            this.uxRibbon.LargeImages = this.uxRibbonImageList;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxBrowseQueue
            // 
            resources.ApplyResources(this.uxBrowseQueue, "uxBrowseQueue");
            this.uxBrowseQueue.ContainerControl = this;
            this.uxBrowseQueue.MainView = this.uxBrowseQueue_GridView;
            this.uxBrowseQueue.Name = "uxBrowseQueue";
            this.uxBrowseQueue.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.opCheckBoxRepositoryItem1});
            this.uxBrowseQueue.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxBrowseQueue_GridView});
            // 
            // uxBrowseQueue_GridView
            // 
            this.uxBrowseQueue_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxBrowseQueue_Nazwa,
            this.uxBrowseQueue_Typ,
            this.uxBrowseQueue_Stanowisko,
            this.uxBrowseQueue_Domyslny});
            this.uxBrowseQueue_GridView.GridControl = this.uxBrowseQueue;
            this.uxBrowseQueue_GridView.Name = "uxBrowseQueue_GridView";
            this.uxBrowseQueue_GridView.OptionsBehavior.AllowAddSerial = false;
            this.uxBrowseQueue_GridView.OptionsBehavior.AllowGroupSummaries = false;
            this.uxBrowseQueue_GridView.OptionsBehavior.AllowSummaries = false;
            this.uxBrowseQueue_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxBrowseQueue_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxBrowseQueue_GridView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.uxBrowseQueue_GridView.OptionsView.ShowFooter = false;
            this.uxBrowseQueue_GridView.OptionsView.ShowGroupPanel = false;
            // 
            // uxBrowseQueue_Nazwa
            // 
            resources.ApplyResources(this.uxBrowseQueue_Nazwa, "uxBrowseQueue_Nazwa");
            this.uxBrowseQueue_Nazwa.FieldName = "LongName";
            this.uxBrowseQueue_Nazwa.Name = "uxBrowseQueue_Nazwa";
            this.uxBrowseQueue_Nazwa.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxBrowseQueue_Nazwa.Summary"))))});
            // 
            // uxBrowseQueue_Typ
            // 
            resources.ApplyResources(this.uxBrowseQueue_Typ, "uxBrowseQueue_Typ");
            this.uxBrowseQueue_Typ.FieldName = "TypeName";
            this.uxBrowseQueue_Typ.Name = "uxBrowseQueue_Typ";
            // 
            // uxBrowseQueue_Stanowisko
            // 
            resources.ApplyResources(this.uxBrowseQueue_Stanowisko, "uxBrowseQueue_Stanowisko");
            this.uxBrowseQueue_Stanowisko.FieldName = "OwnerName";
            this.uxBrowseQueue_Stanowisko.Name = "uxBrowseQueue_Stanowisko";
            // 
            // uxBrowseQueue_Domyslny
            // 
            resources.ApplyResources(this.uxBrowseQueue_Domyslny, "uxBrowseQueue_Domyslny");
            this.uxBrowseQueue_Domyslny.ColumnEdit = this.opCheckBoxRepositoryItem1;
            this.uxBrowseQueue_Domyslny.FieldName = "IsStandard";
            this.uxBrowseQueue_Domyslny.Name = "uxBrowseQueue_Domyslny";
            // 
            // opCheckBoxRepositoryItem1
            // 
            this.opCheckBoxRepositoryItem1.Name = "opCheckBoxRepositoryItem1";
            this.opCheckBoxRepositoryItem1.ValueChecked = true;
            this.opCheckBoxRepositoryItem1.ValueUnchecked = false;
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            // 
            // uxCloseButton
            // 
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            this.uxCloseButton.CausesValidation = false;
            this.uxCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCloseButton.ImageOptions.Image = global::Optima.Common.View.WinForms.Properties.Resources.Anuluj32;
            this.uxCloseButton.ImageSerialized = global::Optima.Common.View.WinForms.Properties.Resources.Anuluj32;
            this.uxCloseButton.Name = "uxCloseButton";
            this.uxCloseButton.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // uxSelectButton
            // 
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            this.uxSelectButton.ImageOptions.Image = global::Optima.Common.View.WinForms.Properties.Resources.Wybor32;
            this.uxSelectButton.ImageSerialized = global::Optima.Common.View.WinForms.Properties.Resources.Wybor32;
            this.uxSelectButton.Name = "uxSelectButton";
            this.uxSelectButton.Click += new System.EventHandler(this.ButtonSelect_Click);
            // 
            // ListaFiltrowView
            // 
            this.AcceptButton = this.uxSelectButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCloseButton;
            this.Controls.Add(this.uxBrowseQueue);
            this.Controls.Add(this.uxCloseButton);
            this.Controls.Add(this.uxSelectButton);
            this.Controls.Add(this.uxInsert);
            this.Controls.Add(this.uxChange);
            this.Controls.Add(this.uxDelete);
            this.MinimumSize = this.Size;
            this.Name = "ListaFiltrowView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxDelete, 0);
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxBrowseQueue, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBoxRepositoryItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImageList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region IView Members

        /// <summary>
        /// The explicit IView members forward to the form's own Load event, Visible property and
        /// Close method.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private OpListGrid uxBrowseQueue;
        private WinForms.Controls.GridViews.OpGridListView uxBrowseQueue_GridView;
        private OpGridColumn uxBrowseQueue_Nazwa;
        private OpGridColumn uxBrowseQueue_Typ;
        private OpGridColumn uxBrowseQueue_Stanowisko;
        private OpButton uxChange;
        private OpButton uxDelete;
        private OpGridColumn uxBrowseQueue_Domyslny;
        private WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Components.OpImageListFromGlobalResource uxRibbonImageList;
        private OpButton uxInsert;
        /// <summary>
        /// Protected so derived windows can reach the close and select buttons.
        /// </summary>
        protected OpButton uxCloseButton;
        protected OpButton uxSelectButton;
        private OpCheckBoxRepositoryItem opCheckBoxRepositoryItem1;
    }
}
