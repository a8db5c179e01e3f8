/*
 * Connects a filter drop-down, an apply button, a pin check button, a wizard button and a clear
 * button to a FilterHandlerPresenter, which the constructor creates with this component as its
 * view. Assigning Site finds the host container. If that host is an OpForm, its Initialized, Load
 * and ViewClosed events are forwarded to Initialize, OnLoad and Close, which raise this
 * component's own events. Every filter application goes through FilterApply, which
 * ApplyFilterExpression raises only when the pin-state flag is set or a forced apply is running. A
 * BeginUpdate/EndUpdate counter stops programmatic drop-down changes from applying the filter
 * part-way through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Filters;
using FilterChangedEventArgs = Optima.Common.View.Filters.FilterChangedEventArgs;

using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Komponent filtru
    /// </summary>
    /// <seealso cref="System.ComponentModel.Component" />
    /// <seealso cref="Optima.Common.View.Filters.IFilterHandlerView" />
    [ToolboxItem(false)]
    public class OpFilter : System.ComponentModel.Component, IFilterHandlerView, IFilterView
    {
        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpFilter()
        {
            // Every control reference starts null. The control property setters attach them later
            // and hook or unhook their event handlers.
            _filterListDropDown = null;
            _filterApplyButton = null;
            _filterDrawingPin = null;
            _filterWizardButton = null;
            _filterClearButton = null;
            _drawingPinChecked = false;
            _filterHandlerPresenter = null;
            _context = null;
            // The starting value 1 matches the DefaultValue(1) on ListID, so the designer does not
            // serialize an unchanged ID.
            _filterListID = 1;

            _containerControl = null;
            _opForm = null;

            _filteredFields = new FilteredFieldsCollection();

            _filterViewStrategy = null;

            _currentFilterKind = FilterKind.None;
            // This starts true, so an apply button assigned before any pin gets Lock(true).
            // Assigning a pin replaces this value with the pin's Checked state.
            _currentFilterImmediateChange = true;
            // Nesting depth of BeginUpdate/EndUpdate. Zero means no update is in progress, and
            // only then can UpdateFilterState or EndUpdate apply the filter.
            _updateFilterExpressionReference = 0;
            _forceFilterApply = false;
            _needRefreshSimpleFilter = false;

            // The presenter is created last, after every field has its starting value, and it
            // receives this component as its view.
            _filterHandlerPresenter = new FilterHandlerPresenter(this);
            _filterViewStrategy = new FilterViewStrategy();
        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Zdarzenie wywoływane po zastosowaniu filtrów
        /// </summary>
        public event EventHandler<FilterChangedEventArgs> FilterChanged;

        /// <summary>
        /// Zdarzenie pobiera z klienta informacje o dodatkowych polach, które nie należą do listy i powinny zostać użyte podczas filtrowania.
        /// </summary>
        public event EventHandler<FilterEventArgs> InitializeFilters;
        #endregion Events

        #region Properties

        /// <summary>
        /// Nazwy tabel dla których będzie konstruowany filtr
        /// </summary>
        [Description("Nazwy tabel dla których będzie konstruowany filtr (bez 'CDN.' oddzielone ',')")]
        [Category("Filter")]
        [DefaultValue(null)]
        public string TableNames { get; set; }
        
        /// <summary>
        /// Nazwa listy dla której konstruowany jest filrt
        /// </summary>
        [Description("Nazwa listy dla której konstruowany jest filrt")]
        [DefaultValue(null)]
        [Category("Filter")]
        public string ListName { get; set; }
        
        /// <summary>
        /// ID listy
        /// </summary>
        [Category("Filter")]
        [DefaultValue(1)]
        [Description("ID listy")]
        public int ListID
        {
            // Any value is stored as given, with no range check.
            get { return _filterListID; }
            set { _filterListID = value; }
        }
        #endregion Properties

        #region Private: IFilterHandlerView Properties and Methods

        /// <summary>
        /// Immediately update current filter
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IFilterHandlerView.CurrentFilterImmediateChange
        {
            // This reports the immediate-change flag, not _drawingPinChecked. The two can differ,
            // because SetFilterDirty and FilteringApplied change only the drawing-pin state.
            get { return IsPinChecked(); }
        }
        #endregion Public: IFilterHandlerView Properties and Methods

        #region IFilterView: Properties and Methods

        /// <summary>
        /// <see cref="IFilterHandlerView.CurrentFilterKind">IFilterView.CurrentFilterKind</see>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterKind CurrentFilterKind
        {
            get { return _currentFilterKind; }
            set { _currentFilterKind = value; }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.CurrentFilter">IFilterView.CurrentFilter</see>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFilter
        {
            get
            {
                // A named filter wins. If the drop-down holds an IFilter, its Name is returned.
                // Otherwise the typed text from FilterExpression is returned, which is null when
                // nothing is selected.
                IFilter selectedFilter = SelectedFilter;

                if (selectedFilter != null)
                    return selectedFilter.Name;
                else
                    return FilterExpression;
            }
        }

        /// <summary>
        /// Aktualnie użyty filtr
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilter SelectedFilter
        {
            get
            {
                // A selected item that is not an IFilter, such as typed text, gives null here, and
                // so does a missing drop-down.
                if (FilterListDropDown != null && FilterListDropDown.SelectedItem is IFilter)
                    return (IFilter)FilterListDropDown.SelectedItem;
                else
                    return null;
            }
            set
            {
                if (FilterListDropDown != null)
                {
                    // The counter stays non-zero while the selection changes, so an
                    // UpdateFilterState call made in between does not apply the filter.
                    // EndUpdate(false) then restores the counter without raising FilterApply
                    // itself.
                    BeginUpdate();

                    // The selection always passes through null before value is set, even when
                    // value is already the selected item.
                    FilterListDropDown.SelectedItem = null;
                    FilterListDropDown.SelectedItem = value;

                    EndUpdate(false);
                }
            }
        }

        /// <summary>
        /// Aktualnie użyty filtr tekstowy
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilterExpression
        {
            get
            {
                // Any selected item that is not an IFilter counts as a text expression. The text
                // is read from EditValue rather than from the selected item.
                if (FilterListDropDown != null && FilterListDropDown.SelectedItem != null &&
                    !(FilterListDropDown.SelectedItem is IFilter))
                    return FilterListDropDown.EditValue.ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.FilterableListDataProvider">IFilterView.FilterableListDataProvider</see>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterableListDataProvider FilterableListDataProvider
        {
            get { return _filterableListDataProvider; }
            set { _filterableListDataProvider = value; }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.FilterList">IFilterView.FilterList</see>
        /// </summary>
        public IFilter[] FilterList
        {
            // This property can only be set. Without a drop-down the new list is dropped without
            // effect.
            set
            {
                if(FilterListDropDown != null)
                {
                    BeginUpdate();

                    // The previous selection is kept so it can be restored after the items are
                    // rebuilt.
                    object selectedFilter = FilterListDropDown.SelectedItem;

                    FilterListDropDown.Properties.Items.Clear();
                    // EditValue is cleared together with the items so the old text or selection
                    // does not remain while the new list is loaded.
                    FilterListDropDown.EditValue = null;
                    FilterListDropDown.Properties.Items.AddRange(value);

                    // For example, if the old selected filter is in the new array, it stays
                    // selected. If it is not, the selection becomes null. Contains decides this by
                    // the items' equality.
                    if(FilterListDropDown.Properties.Items.Contains(selectedFilter))
                        FilterListDropDown.SelectedItem = selectedFilter;
                    else
                        FilterListDropDown.SelectedItem = null;

                    // Passing false means rebuilding the list never applies the filter on its own.
                    EndUpdate(false);
                }
            }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.ForceFilterApply">IFilterView.ForceFilterApply</see>
        /// </summary>
        public bool ForceFilterApply
        {
            // This is true only for the duration of FilterApplyButton_Click.
            get { return _forceFilterApply; }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.NeedRefreshSimpleFilter">IFilterView.NeedRefreshSimpleFilter</see>
        /// </summary>
        public bool NeedRefreshSimpleFilter
        {
            get { return _needRefreshSimpleFilter; }
            set { _needRefreshSimpleFilter = value; }
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.FilteringApplied">IFilterView.FilteringApplied</see>
        /// </summary>
        public void FilteringApplied()
        {
            // Resetting the drawing-pin state also switches the apply button image. After this,
            // ApplyFilterExpression does nothing until SetFilterDirty(false) or checking the pin
            // sets the state again, or an apply is forced.
            DrawingPinChecked = false;
            NeedRefreshSimpleFilter = false;
        }

        /// <summary>
        /// <see cref="IFilterHandlerView.AskForFilterParameter">IFilterView.AskForFilterParameter</see>
        /// </summary>
        public void AskForFilterParameter()
        {
            // The presenter fills the parameter view before it is shown modally. The using block
            // disposes the view once the modal dialog returns.
            using (UstalParametryFiltraView view = new UstalParametryFiltraView(_context))
            {
                _filterHandlerPresenter.GetParameterValues(view);
                // The context comes from an IContextable container. If the host never supplied
                // one, _context is still null here.
                _context.ViewManager.ShowModal(view);
            }
        }
        /// <summary>
        /// This lets code outside the component, such as the presenter, raise FilterChanged with
        /// this component as the sender.
        /// </summary>
        public void OnFilterChanged(FilterChangedEventArgs args)
        {
            if(FilterChanged != null)
                FilterChanged(this, args);
        }

        public void NotifyFilterApplied()
        {
        }
        #endregion IFilterView: Properties and Methods

        #region IView: Properties and Methods
        /// <summary>
        /// <see cref="IFilterHandlerView.FilterApply">IFilterView.FilterApply</see>
        /// </summary>
        public event EventHandler FilterApply;

        /// <summary>
        /// <see cref="IView.Initialized">IView.Initialized</see>
        /// </summary>
        public event EventHandler Initialized;

        /// <summary>
        /// <see cref="IView.Load">IView.Load</see>
        /// </summary>
        public event EventHandler Load;

        /// <summary>
        /// <see cref="IView.ViewClosing">IView.ViewClosing</see>
        /// </summary>
        public event System.ComponentModel.CancelEventHandler ViewClosing;

        /// <summary>
        /// <see cref="IView.ViewClosed">IView.ViewClosed</see>
        /// </summary>
        public event EventHandler ViewClosed;

        /// <summary>
        /// <see cref="IView.Visible">IView.Visible</see>
        /// </summary>
        bool IView.Visible
        {
            // CDN-26107: sprawdzam czy control jest nie null, zeby sprawdzic czy ma View
            get { return _opForm != null && _opForm.Visible; }
        }

        /// <summary>
        /// <see cref="IView.Close">IView.Close</see>
        /// </summary>
        public void Close()
        {
            // Closing goes ahead unless a ViewClosing handler sets Cancel to true.
            bool continueClosing = true;

            if (this.ViewClosing != null)
            {
                System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs(false);
                this.ViewClosing(this, cea);
                continueClosing = !cea.Cancel;
            }

            if (continueClosing)
            {
                if (this.ViewClosed != null)
                {
                    // ViewClosed is raised only when closing was not cancelled. Close does nothing
                    // else, so any cleanup depends on the handlers.
                    this.ViewClosed(this, System.EventArgs.Empty);
                }
            }
        }
        #endregion IView: Properties and Methods
        /// <summary>
        /// <see cref="IFilterHandlerView.FilterClear">IFilterView.FilterClear</see>
        /// </summary>
        public event EventHandler FilterClear;

        #region Controls

        /// <summary>
        /// Lista rozwijana z używanymi filtrami
        /// </summary>
        [Category("Filter")]
        [DefaultValue(null)]
        [Description("Lista rozwijana z używanymi filtrami")]
        public OpDropDown FilterListDropDown
        {
            get { return _filterListDropDown; }
            set
            {
                // Before the old drop-down is released, its display format is reset and
                // EnterProcess is turned off, so it no longer formats items as filters.
                if (_filterListDropDown != null)
                {
                    _filterListDropDown.SetDisplayFormat(null);
                    _filterListDropDown.EnterProcess = false;
                }
                _filterListDropDown = value;
                if (_filterListDropDown != null)
                {
                    // The display format treats each item as an IFilter and shows its LongName.
                    _filterListDropDown.SetDisplayFormat(item => ((IFilter)item).LongName);
                    // CDN-31387: ustawiam na prawdę, bo rzutowanie jest po typie przy zatwierdzeniu w zakładce Bufor dokumentów
                    _filterListDropDown.EnterProcess = true;
                }
            }
        }

        /// <summary>
        /// Przycisk aplikujący filtr
        /// </summary>
        [Category("Filter")]
        [Description("Przycisk aplikujący filtr")]
        [DefaultValue(null)]
        public OpButton FilterApplyButton
        {
            get { return _filterApplyButton; }
            set
            {
                // The handler is removed from the old button before the swap, so a replaced button
                // no longer applies the filter. The other control setters follow the same pattern.
                if (_filterApplyButton != null)
                {
                    _filterApplyButton.Click -= FilterApplyButton_Click;
                }
                _filterApplyButton = value;
                if (_filterApplyButton != null)
                {
                    _filterApplyButton.Click += FilterApplyButton_Click;
                    // Lock receives the current immediate-change flag, so the button's lock state
                    // follows the pin even when the button is assigned after the pin.
                    _filterApplyButton.Lock(_currentFilterImmediateChange);
                }
            }
        }

        /// <summary>
        /// Przycisk pinezki
        /// </summary>
        [Category("Filter")]
        [DefaultValue(null)]
        [Description("Przycisk pinezki")]
        public OpCheckButton FilterDrawingPin
        {
            get { return _filterDrawingPin; }
            set
            {
                if (_filterDrawingPin != null)
                {
                    _filterDrawingPin.CheckedChanged -= FilterDrawingPin_CheckedChanged;
                }
                _filterDrawingPin = value;
                if (_filterDrawingPin != null)
                {
                    _filterDrawingPin.CheckedChanged += FilterDrawingPin_CheckedChanged;
                    // The new pin's Checked value seeds the immediate-change flag. The apply
                    // button, if present, is locked again to match, whichever of the two is
                    // assigned first.
                    _currentFilterImmediateChange = _filterDrawingPin.Checked;

                    if (_filterApplyButton != null)
                        _filterApplyButton.Lock(_currentFilterImmediateChange);
                }
            }
        }

        /// <summary>
        /// Przycisk odpalający kontruktor filtra
        /// </summary>
        [Category("Filter")]
        [Description("Przycisk odpalający kontruktor filtra")]
        [DefaultValue(null)]
        public OpButton FilterWizardButton
        {
            get { return _filterWizardButton; }
            set
            {
                if(_filterWizardButton != null)
                {
                    // The old wizard button is detached so it stops opening the filter editor.
                    _filterWizardButton.Click -= AdvancedFilterButton_Click;
                }
                _filterWizardButton = value;
                if(_filterWizardButton != null)
                {
                    _filterWizardButton.Click += AdvancedFilterButton_Click;
                }
            }
        }

        /// <summary>
        /// Przycisk czyszczący filtr
        /// </summary>
        [Category("Filter")]
        [Description("Przycisk czyszczący filtr")]
        [DefaultValue(null)]
        public OpButton FilterClearButton
        {
            get { return _filterClearButton; }
            set
            {
                if(_filterClearButton != null)
                {
                    // The old clear button is detached so it stops raising FilterClear.
                    _filterClearButton.Click -= FilterClearButton_Click;
                }
                _filterClearButton = value;
                if(_filterClearButton != null)
                {
                    _filterClearButton.Click += FilterClearButton_Click;
                }
            }
        }
        #endregion Controls

        /// <summary>
        /// Lista dodatkowych pól filtrowanych
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
             typeof (UITypeEditor))]
        [MergableProperty(false)]
        [Category("Filter")]
        [Description("Kolekcja nazw pól z których będzie konstruowany filtr")]
        public FilteredFieldsCollection FilteredFields
        {
            // The collection can only be read, not replaced. Its contents are serialized by the
            // designer because of DesignerSerializationVisibility.Content.
            get { return _filteredFields; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFilterExpression
        {
            get
            {
                // This expression comes from the presenter, not from the drop-down text that
                // FilterExpression reads, so the two can differ.
                return _filterHandlerPresenter.SelectedFilterExpression;
            }
        }

        [Browsable(false)]
        public ContainerControl ContainerControl
        {
            get { return _containerControl; }
            set 
            { 
                _containerControl = value;
                // A context is taken only from an IContextable container. Otherwise _context keeps
                // its previous value.
                if (value is IContextable)
                {
                    _context = ((IContextable)this._containerControl).Context;
                }
                // Only an OpForm host drives the component's lifecycle. Its Initialized, Load and
                // ViewClosed events are forwarded to Initialize, OnLoad and Close.
                if (value is OpForm)
                {
                    _opForm = (OpForm)value;

                    _opForm.Initialized += ParentView_Initialized;
                    _opForm.Load += ParentView_Load;
                    _opForm.ViewClosed += ParentView_ViewClosed;
                }
            }
        }
        #region ISupportInitialize Members

        public override System.ComponentModel.ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;
                // The Site setter runs when the component is sited in a container. It looks up the
                // host control and passes it to the ContainerControl setter, which obtains the
                // context and the form.
                this.ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        #endregion ISupportInitialize Members

        #region Internal: Methods

        /// <summary>
        /// Czy pinezka jest wciśnięta (filtr stosowany natychmiast)
        /// </summary>
        internal bool IsPinChecked()
        {
            // This returns the immediate-change flag that the pin controls, not the drawing-pin
            // state.
            return _currentFilterImmediateChange;
        }

        /// <summary>
        /// Ustawia stan zmiany filtru
        /// </summary>
        internal void SetFilterDirty(bool isDirty)
        {
            // Dirty means the filter has edits that are not applied yet. SetFilterDirty(true)
            // clears the drawing-pin state, so ApplyFilterExpression does nothing unless forced.
            // SetFilterDirty(false) sets it.
            DrawingPinChecked = !isDirty;
        }

        /// <summary>
        /// Aktualizuje stan filtru i w razie potrzeby go aplikuje
        /// </summary>
        internal void UpdateFilterState(bool forceApply, bool isDirty, bool needRefresh)
        {
            // The refresh flag is set first, so FilterApply handlers raised further down already
            // see the new value.
            NeedRefreshSimpleFilter = needRefresh;
            SetFilterDirty(isDirty);
            if (!isDirty)
            {
                // Example: with the pin checked, forceApply false, isDirty false and the counter
                // at 0, the drawing-pin state becomes true and FilterApply is raised. Inside a
                // BeginUpdate (counter 1), or with isDirty true, nothing is applied.
                if ((_currentFilterImmediateChange || forceApply) && _updateFilterExpressionReference == 0)
                {
                    ApplyFilterExpression();
                }
            }
        }

        /// <summary>
        /// Rozpoczyna aktualizację wyrażenia filtru
        /// </summary>
        internal void BeginUpdate()
        {
            // The calls nest. Each BeginUpdate needs a matching EndUpdate before any apply can
            // happen again.
            _updateFilterExpressionReference++;
        }

        /// <summary>
        /// Kończy aktualizację wyrażenia filtru
        /// </summary>
        internal void EndUpdate(bool apply)
        {
            // Only the outermost EndUpdate can apply. Example: after two BeginUpdate calls, the
            // first EndUpdate(true) leaves the counter at 1 and does nothing, and the second
            // brings it to 0 and applies. This path calls OnFilterApply directly and skips the
            // drawing-pin check.
            _updateFilterExpressionReference--;
            if (_updateFilterExpressionReference == 0 && apply)
            {
                NeedRefreshSimpleFilter = true;
                OnFilterApply();
            }
        }
        #endregion Internal: Methods

        #region Private: Members

        /// <summary>
        /// Natywna lista dropdown
        /// </summary>
        private OpDropDown _filterListDropDown;
        /// <summary>
        /// Przycisk apliukujący zawartość natywnej listy dropdown
        /// </summary>
        private OpButton _filterApplyButton;
        /// <summary>
        /// Przycisk pinezki
        /// </summary>
        private OpCheckButton _filterDrawingPin;
        /// <summary>
        /// Pinezka wciśnięta
        /// </summary>
        private bool _drawingPinChecked;
        /// <summary>
        /// Prezenter filtru
        /// </summary>
        private FilterHandlerPresenter _filterHandlerPresenter;
        /// <summary>
        /// Kontekst
        /// </summary>
        private ViewContext _context;
        /// <summary>
        /// ID listy
        /// </summary>
        private int _filterListID;

        /// <summary>
        /// Kontener componentu - widok fromularzowy
        /// </summary>
        private ContainerControl _containerControl;
        /// <summary>
        /// Kontener componentu - widok formularzowy
        /// </summary>
        private OpForm _opForm;
        /// <summary>
        /// Przycisk odpalajacy konstruktor filtra
        /// </summary>
        private OpButton _filterWizardButton;
        /// <summary>
        /// Przycisk czyszczący filtr
        /// </summary>
        private OpButton _filterClearButton;
        /// <summary>
        /// Lista pól do filtrowania
        /// </summary>
        private FilteredFieldsCollection _filteredFields;

        /// <summary>
        /// Strategia widoku filtr
        /// </summary>
        private FilterViewStrategy _filterViewStrategy;

        /// <summary>
        /// Aktualnie uzyty rodzaj filtru
        /// </summary>
        private FilterKind _currentFilterKind;

        /// <summary>
        /// Immediately update current filter
        /// </summary>
        private bool _currentFilterImmediateChange;

        /// <summary>
        /// This is the nesting counter that BeginUpdate and EndUpdate change. It blocks applying
        /// the filter while it is above zero.
        /// </summary>
        private int _updateFilterExpressionReference;

        #region Public: Properties

        /// <summary>
        /// Forece apply by clicking (not cheking box e.g.)
        /// </summary>
        private bool _forceFilterApply;

        /// <summary>
        /// Refresh in external list needed (active frame)
        /// </summary>
        private bool _needRefreshSimpleFilter;

        /// <summary>
        /// Dostarczyciel danych listy filtrowalnej
        /// </summary>
        private IFilterableListDataProvider _filterableListDataProvider;
        #endregion Public: Properties

        #endregion Private: Members

        #region Private: Methods
        /// <summary>
        /// Inicjalizacja komponentu
        /// </summary>
        protected void Initialize()
        {
            // The order matters. Initialized is raised first, then InitializeFilters lets clients
            // add extra fields to args, and only then does the presenter receive the filled args.
            if (this.Initialized != null)
            {
                this.Initialized(this, System.EventArgs.Empty);
            }

            // prepare event
            FilterEventArgs args = new FilterEventArgs();
            if (this.InitializeFilters != null)
            {
                this.InitializeFilters(this, args);
            }

            // The presenter sees the args only after every InitializeFilters handler has run.
            _filterHandlerPresenter.OnFiltersInitialized(args);
        }

        /// <summary>
        /// Ładowanie komponentu
        /// </summary>
        protected void OnLoad()
        {
            if (this.Load != null)
            {
                this.Load(this, System.EventArgs.Empty);
            }
        }

        private void AdvancedFilterButton_Click(object sender, EventArgs e)
        {
            // This is an exact comparison, so the lookup opens only with Ctrl alone. For example,
            // Ctrl+Shift falls through to adding or editing a filter.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                LookupFilter();
            }
            else
            {
                // With no named filter selected, including when typed text is selected, a new
                // filter is added. Otherwise the selected filter is edited.
                if (this.SelectedFilter == null)
                {
                    AddNewFilter();
                }
                else
                {
                    EditFilter();
                }
            }
        }

        private void FilterApplyButton_Click(object sender, EventArgs e)
        {
            // The force flag is true only for the duration of this call. It lets
            // ApplyFilterExpression raise FilterApply even when the drawing-pin state is false,
            // and FilterApply handlers that read ForceFilterApply see true.
            NeedRefreshSimpleFilter = true;
            _forceFilterApply = true;
            ApplyFilterExpression();
            _forceFilterApply = false;
        }

        private void FilterClearButton_Click(object sender, EventArgs e)
        {
            // The click only raises FilterClear. Handlers subscribed to that event do the actual
            // clearing.
            if (this.FilterClear != null)
            {
                this.FilterClear(this, System.EventArgs.Empty);
            }
        }

        private void FilterDrawingPin_CheckedChanged(object sender, EventArgs args)
        {
            // Both flags follow the pin, and then the filter is applied. Checking the pin raises
            // FilterApply at once. Unchecking it does not, because the state is false and nothing
            // forces the apply.
            _currentFilterImmediateChange = _filterDrawingPin.Checked;
            NeedRefreshSimpleFilter = _currentFilterImmediateChange;

            // The field is written directly, not through DrawingPinChecked, so the apply button
            // image is not updated here.
            _drawingPinChecked = _currentFilterImmediateChange;
            ApplyFilterExpression();
            if (_filterApplyButton != null)
                _filterApplyButton.Lock(_currentFilterImmediateChange);
        }

        private void EditFilter()
        {
            // The strategy receives the context, the presenter, the host form and the data
            // provider, and runs the editing of the selected filter.
            _filterViewStrategy.FilterEdit(_context, _filterHandlerPresenter, _opForm, _filterableListDataProvider);
        }

        private void AddNewFilter()
        {
            // Adding a filter uses the same strategy and arguments as editing, but through
            // FilterAdd.
            _filterViewStrategy.FilterAdd(_context, _filterHandlerPresenter, _opForm, _filterableListDataProvider);
        }

        private void LookupFilter()
        {
            // The presenter prepares the filter list view before it is shown modally over the host
            // form.
            ListaFiltrowView view = new ListaFiltrowView(_context);
            _filterHandlerPresenter.LookupFilter(view);
            view.ShowModal(_opForm);
        }

        /// <summary>
        /// Stan pinezki, aktualizuje obrazek przycisku aplikującego filtr
        /// </summary>
        private bool DrawingPinChecked
        {
            get { return _drawingPinChecked; }
            set
            {
                _drawingPinChecked = value;
                if (FilterApplyButton != null)
                {
                    // The button shows one of two images depending on the drawing-pin state.
                    FilterApplyButton.Image = _drawingPinChecked ? "Lejekp18" : "Lejek18";
                }
            }
        }

        private void ApplyFilterExpression()
        {
            // FilterApply is raised only when the drawing-pin state is set, or when a forced apply
            // from the apply button is running.
            if (DrawingPinChecked || ForceFilterApply)
            {
                OnFilterApply();
            }
        }

        private void OnFilterApply()
        {
            // The null check means applying with no subscriber does nothing.
            if (this.FilterApply != null)
            {
                this.FilterApply(this, System.EventArgs.Empty);
            }
        }

        private void ParentView_Initialized(object sender, EventArgs e)
        {
            // The host form's initialization triggers the component's own initialization sequence.
            Initialize();
        }

        private void ParentView_Load(object sender, EventArgs e)
        {
            // This forwards the host form's Load to this component's Load event.
            OnLoad();
        }

        private void ParentView_ViewClosed(object sender, EventArgs e)
        {
            // When the host form closes, the same cancelable closing sequence runs here. A
            // ViewClosing handler can still stop ViewClosed from being raised.
            Close();
        }
        #endregion Private: Methods
    }
}
