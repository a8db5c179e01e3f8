/*
 * A WinForms component that hangs a drop-down menu of analyses on a ribbon button and opens the
 * chosen analysis, the analysis text search or the analysis configuration as modal views. Each
 * time the drop-down opens, DropDownPopup asks the presenter to refresh and raises ShowAnalyses so
 * subscribers can supply the analysis links and the default. It then rebuilds one button per link
 * and appends the search and configuration items. Clicking an analysis raises InvokeAnalysis and
 * shows the result view unless a handler cancelled. Hovering the button shows a tooltip naming the
 * default analysis. Nothing reacts until a presenter is attached through AtatchPresenter and
 * Enabled is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Analizy;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Analizy;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.ViewResources;

using OpRibbonButtonLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonLink;
using PrezentacjaWynikowAnalizView = Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView;
namespace Optima.Common.View.WinForms.Components
{
	[ToolboxItem(true)]
	public class OpAnalyses : OpComponentView, IAnalysesView, IAnalysesAndPrintingViewBase, IContextualView, IView, IDisposable, IProceduralView, IInitialableView
	{
		#region Fields

		/// <summary>
		/// Identity keys into the inherited Events handler list, one per event; being static, every
		/// instance uses the same keys.
		/// </summary>
		private static readonly object ShowAnalysesSelectedEvent = new object();
		private static readonly object InvokeAnalysisSelectedEvent = new object();
		private static readonly object SearchAnalyses = new object();
		private static readonly object ConfigAnalyses = new object();
		private static readonly object AfterConfigAnalyses = new object();

		/// <summary>
		/// Gates the drop-down rebuild, tooltip handling and every item click handler.
		/// </summary>
		private bool _enabled = true;

		/// <summary>
		/// Null until AtatchPresenter is called; while null, CanShowTooltip and DropDownPopup do
		/// nothing.
		/// </summary>
		private IAnalysesPresenter _presenter;
		private OpRibbonButton _analysesButton;
		private readonly OpPopupMenu _popupMenu;
		private readonly PopupMenuToolTipHandler _tooltipHandler;
		/// <summary>
		/// Maps each analysis button built by CreateAnalysesButtons to its Analiza; it is cleared
		/// on every rebuild, so lookups only find buttons currently in the menu.
		/// </summary>
		private readonly IDictionary<BarItem, Analiza> _tooltipTags;
		/// <summary>
		/// Set when the container is an IContextualView; ContextId falls back to 1 while it is
		/// null.
		/// </summary>
		private IContextualView _parentCtx;
		/// <summary>
		/// Set only when the container itself is an OpForm, and used to build the CallManager; the
		/// Form property instead walks up with FindForm.
		/// </summary>
		private OpForm _form;
		/// <summary>
		/// Created once and kept across rebuilds; CleanPopupMenu(true) names it and the
		/// configuration item as exceptions.
		/// </summary>
		private OpRibbonButton _searchAnalysesMenuItem;
		private OpRibbonButton _configAnalysesMenuItem;

		#endregion

		#region Events

		/// <summary>
		/// After handlers run, the result view is shown only if Cancel is false, and it receives
		/// the handlers' DynamicVariables and CheckedIDs.
		/// </summary>
		[Category("Behavior")]
		[Description("Zdarzenie wywołania konkretnej analizy")]
		public event EventHandler<InvokeAnalysisEventArgs> InvokeAnalysis
		{
			add { Events.AddHandler(InvokeAnalysisSelectedEvent, value); }
			remove { Events.RemoveHandler(InvokeAnalysisSelectedEvent, value); }
		}

		/// <summary>
		/// Raised with args built on a new empty list; the component then reads AnalysesLinks and
		/// DefaultAnalysis from the args to build the menu, tooltip or default click.
		/// </summary>
		[Category("Behavior")]
		[Description("Zdarzenie pokazania listy analiz")]
		public event EventHandler<ShowAnalysesEventArgs> ShowAnalyses
		{
			add { Events.AddHandler(ShowAnalysesSelectedEvent, value); }
			remove { Events.RemoveHandler(ShowAnalysesSelectedEvent, value); }
		}

		/// <summary>
		/// Raised before the search view opens; the view opens whatever the handlers did with the
		/// args.
		/// </summary>
		[Category("Behavior")]
		[Description("Zdarzenie wywołania wyszukiwania analiz")]
		public event EventHandler<AnalysesAndPrintoutsContextEventArgs> InvokeSearchAnalyses
		{
			add { Events.AddHandler(SearchAnalyses, value); }
			remove { Events.RemoveHandler(SearchAnalyses, value); }
		}

		/// <summary>
		/// The configuration view opens only if no handler set Cancel on the args.
		/// </summary>
		[Category("Behavior")]
		[Description("Zdarzenie wywołania konfiguracji analiz")]
		public event EventHandler<AnalysesAndPrintoutsContextEventArgs> InvokeAnalysesConfig
		{
			add { Events.AddHandler(ConfigAnalyses, value); }
			remove { Events.RemoveHandler(ConfigAnalyses, value); }
		}

		/// <summary>
		/// Raised from the configuration view's ViewClosed handler, so subscribers run after that
		/// view has closed.
		/// </summary>
		[Category("Behavior")]
		[Description("Zdarzenie zamknięcia konfiguracji analiz")]
		public event EventHandler AfterAnalysesConfig
		{
			add { Events.AddHandler(AfterConfigAnalyses, value); }
			remove { Events.RemoveHandler(AfterConfigAnalyses, value); }
		}

		#endregion

		#region IAnalysesView Members
        
		public void AtatchPresenter(IAnalysesPresenter presenter)
		{
			_presenter = presenter;

		}
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

        /// <summary>
        /// Shows the result view modally over Form, which is null when there is no container or it
        /// does not resolve to an OpForm.
        /// </summary>
        public void ShowAnalysis(Analiza analysis, IDictionary<string, DynamicVariable> dynamicVariables, IList<object> checkedIDs)
		{
			Context.ViewManager.ShowModal(Form, new PrezentacjaWynikowAnalizView(Context, analysis, dynamicVariables, checkedIDs));
		}

        public void ShowSearchAnalyses(AnalysesAndPrintoutsContextEventArgs args)
		{
            Context.ViewManager.ShowModal(Form, new AnalizaWyszukajTekst(Context));
        }

        /// <summary>
        /// ViewClosed is subscribed before ShowModal so AfterAnalysesConfig is raised when this
        /// particular view closes.
        /// </summary>
        public void ShowAnalysesConfig(AnalysesAndPrintoutsContextEventArgs args)
		{
            KonfiguracjaAnalizView configAnalyses = new KonfiguracjaAnalizView(Context, args);
            configAnalyses.ViewClosed += (o, e) => this.OnAfterAnalysesConfig();
			Context.ViewManager.ShowModal(Form, configAnalyses);
		}
		#endregion

		#region IContextualView Members

		[Browsable(false)]
		public int ContextId
		{
			get
            {
                return this._parentCtx == null ? 1 : this._parentCtx.ContextId;
            }
		}

		#endregion

		#region ICanCallMethods Members

        private CallManager _callManager;
		
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICallManager CallManager
		{
			get
			{
                // Built lazily on first access, outside design mode only, from _form; in design
                // mode the getter keeps returning null.
                if (_callManager == null && !DesignModeCheck.DesignMode)
                {
                    this._callManager = new CallManager(this._form.ViewManager, this._form);
                }
                return _callManager;
			}
		}

		#endregion

        #region ctor

        /// <summary>
        /// The tooltip handler is bound to the popup menu, so its BeforeShow and
        /// GetActiveObjectInfo fire for objects under that menu's ribbon.
        /// </summary>
        public OpAnalyses()
		{
            _popupMenu = new OpPopupMenu();
            _tooltipTags = new Dictionary<BarItem, Analiza>();
            _tooltipHandler = new PopupMenuToolTipHandler(_popupMenu);
            _tooltipHandler.BeforeShow += TooltipControllerBeforeShow;
            _tooltipHandler.GetActiveObjectInfo += TooltipControllerRequest;
           
		}

		#endregion

        [Category("Behavior"),
        DefaultValue((string)null),
        Description("Przycisk na wstążce odpowiadający za wykresy")
        ]
        public OpRibbonButton AnalysesButtonItem
        {
            get
            {
                return _analysesButton;
            }
            // Detaches from the previous button, clearing its DropDownControl only if it still
            // points at this menu, then attaches the new one; assigning null only detaches.
            set
            {
                if (_analysesButton != null)
                {
                    if (_analysesButton.DropDownControl == _popupMenu)
                        _analysesButton.DropDownControl = null;
                    _analysesButton.ItemClick -= MenuMainItemClick;
                    _analysesButton.DropDownPopup -= DropDownPopup;
                }

                _analysesButton = value;

                if (_analysesButton != null)
                {
                    _analysesButton.DropDownControl = _popupMenu;
                    _analysesButton.ItemClick += MenuMainItemClick;
                    _analysesButton.DropDownPopup += DropDownPopup;
                }
            }
        }

		#region Properties

		public override ISite Site
		{
			get { return base.Site; }
			// Resolves the container from the site and routes it through the ContainerControl
			// setter, which picks up context, form and initialization registration.
			set
			{
				base.Site = value;
				ContainerControl = ContainerControlFinder.GetContainerControl(value);
			}
		}

		public override ContainerControl ContainerControl
		{
			get { return base.ContainerControl; }
			set
			{
				// The three checks are independent; a container that is not an IContextualView or
				// OpForm leaves the earlier _parentCtx or _form in place.
				base.ContainerControl = value;

                if (value is IContextualView)
                {
                    _parentCtx = value as IContextualView;
                }

				if (value is ICanSupportInitializeView)
					((ICanSupportInitializeView)value).Register(this);

                if (value is OpForm) _form = value as OpForm;
			}
		}

		protected OpForm Form
		{
			get { return ContainerControl == null ? null : ContainerControl.FindForm() as OpForm; }
		}

		[DefaultValue((string) null), Browsable(false)]
        public OpRibbon Ribbon
        {
            get
            {
                if (_popupMenu == null) return null;
                DevExpress.XtraBars.Ribbon.RibbonControl ribbon = _popupMenu.Ribbon;
                return (OpRibbon)ribbon;
            }
            // Each non-null assignment outside design mode adds an empty OpRibbonButton to the
            // menu; assigning null, as Dispose does, adds nothing.
            set
            {
                _popupMenu.Ribbon = value;

                if (value != null && !DesignModeCheck.DesignMode)
                {
                    OpRibbonButton button = new OpRibbonButton();
                    _popupMenu.AddItem(button);
                }
            }
        }
		#endregion

		#region Helpers

        /// <summary>
        /// Supplies tooltip info from the root ribbon at the mouse position, but only for the
        /// analyses button's link as judged by CanShowTooltip.
        /// </summary>
        private void TooltipControllerRequest(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			OpRibbonButtonLink c = e.SelectedObject as OpRibbonButtonLink;
			
            if (CanShowTooltip(e.SelectedControl, c))
            {
                e.Info = Ribbon.RootRibbon.GetObjectInfo(e.ControlMousePosition);
            }
		}

		/// <summary>
		/// Refreshes the presenter and raises ShowAnalyses to learn the default, then sets the
		/// supertip body to the formatted tooltip with its name, or to an empty string when there
		/// is no default.
		/// </summary>
		private void TooltipControllerBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {

            OpRibbonButtonLink c = e.SelectedObject as OpRibbonButtonLink;
            if (CanShowTooltip(e.SelectedControl, c))
            {
                _presenter.Refresh();
                ShowAnalysesEventArgs args = new ShowAnalysesEventArgs(new List<PodlaczenieAnalizy>());
                OnShowAnalyses(args);
                ToolTipEnhancer.ChangeSuperTipBody(e.SuperTip, args.DefaultAnalysis == null ? String.Empty : string.Format(OpAnalysesResources.Tooltip, args.DefaultAnalysis.Nazwa));

                OpRibbonButton rbButton = c.Item as OpRibbonButton;

                // The cast relies on the button's DropDownControl being an OpPopupMenu, as the
                // AnalysesButtonItem setter assigns; a default item is created only once, when
                // none exists yet.
                if (rbButton != null && ((OpPopupMenu)rbButton.DropDownControl).DefaultItem == null)
                {
                    OpRibbonButton newButton = CreateAnalaysisRibbonButton();
                    // Both the new default button and the main button carry the default analysis
                    // in Tag, which OnButtonRibbonItemClick falls back to when the item is not in
                    // _tooltipTags.
                    newButton.Tag = args.DefaultAnalysis;
					AnalysesButtonItem.Tag = args.DefaultAnalysis;
                    newButton.ItemClick += OnButtonRibbonItemClick;
                    OpPopupMenu dropDownControl = (OpPopupMenu)rbButton.DropDownControl;
                    dropDownControl.AddItem(newButton);
                    dropDownControl.DefaultItem = newButton;
                }
            }
        }

        private OpRibbonButton CreateAnalaysisRibbonButton()
        {
            OpRibbonButton ribbonButton = new OpRibbonButton();
            ribbonButton.CausesValidation = RibbonButtonCausesValidation;

            return ribbonButton;
        }

        /// <summary>
        /// False when the hosting form is an IEditView, so clicking an analysis there does not
        /// trigger validation; on any other form, or with no form, it is true.
        /// </summary>
        protected bool RibbonButtonCausesValidation
        {
            get
            {
                return (!(Form is IEditView));
            }
        }

        private bool CanShowTooltip(Control sender, OpRibbonButtonLink c)
        {
            // Every condition must hold; sender may be the ribbon itself or its MergedParent when
            // the ribbon is shown merged into a parent ribbon.
            return Enabled && _presenter != null && Ribbon != null && c != null && c.Item == AnalysesButtonItem && (sender == Ribbon || sender == Ribbon.MergedParent);
        }

        private void DropDownPopup(object sender, EventArgs e)
        {
            // The presenter is refreshed before ShowAnalyses is raised so handlers supply current
            // links; BeginUpdate and EndUpdate wrap the whole rebuild.
            if (_presenter != null && Enabled)
            {
                _presenter.Refresh();
                _popupMenu.BeginUpdate();

                CleanPopupMenu(true);

                ShowAnalysesEventArgs args = new ShowAnalysesEventArgs(new List<PodlaczenieAnalizy>());
                OnShowAnalyses(args);

                CreateAnalysesButtons(args);

                // Search and configuration are appended after the analysis buttons, so they sit at
                // the end, with the search item starting a new group.
                AddSearchMenuItem();

                AddConfigMenuItem();
                
                _popupMenu.EndUpdate();
            }
        }
        
        private void CleanPopupMenu(bool addDefaultItems)
        {
            _tooltipTags.Clear();
            // True keeps the shared search and configuration items out of the removal; false, used
            // by Dispose, removes everything.
            if (addDefaultItems)
            {
                _popupMenu.RemoveItemsExcept(null, new BarItem[] { this._configAnalysesMenuItem, this._searchAnalysesMenuItem });
            }
            else
            {
                _popupMenu.RemoveItemsExcept(null, new BarItem[0]);
            }
        }

        private void AddSearchMenuItem()
        {
            if (!DesignModeCheck.DesignMode)
            {
                if (_searchAnalysesMenuItem == null)
                {
                    _searchAnalysesMenuItem = new OpRibbonButton(){Caption = OpAnalysesResources.Search};
                    _searchAnalysesMenuItem.ItemClick += OnSearchAnalysesButtonItemClick;
                }
                // The button is created once but a link is added on every call; BeginGroup on that
                // link draws a separator before it.
                BarItemLink b = this._popupMenu.AddItem(_searchAnalysesMenuItem);
                b.BeginGroup = true;
            }
        }

        private void AddConfigMenuItem()
        {
            if (!DesignModeCheck.DesignMode)
            {
                if (_configAnalysesMenuItem == null)
                {
                    _configAnalysesMenuItem = new OpRibbonButton(){Caption = OpAnalysesResources.Configuration};
                    _configAnalysesMenuItem.ItemClick += OnConfigAnalysesButtonItemClick;
                    // The Ctrl+F12 shortcut is set only when the item is first created, and only
                    // when login data exists, the session is neither read-only nor demo, and the
                    // text analyzer license is present.
                    if (OptimaContext.Instance.LoginData != null)
                    {
                        if (!OptimaContext.Instance.LoginData.ReadOnlyMode && !OptimaContext.Instance.LoginData.DemoMode
                            && OptimaContext.Instance.LicenseManager.HasLicense(Licensing.License.AnalizatorTekstowy))
                            _configAnalysesMenuItem.ItemShortcut = new BarShortcut(Keys.F12 | Keys.Control);
                    }
                }
                this._popupMenu.AddItem(this._configAnalysesMenuItem);
            }
        }

        private void CreateAnalysesButtons(ShowAnalysesEventArgs args)
        {
            foreach (PodlaczenieAnalizy link in args.AnalysesLinks)
            {
                OpRibbonButton analysesItem = CreateAnalaysisRibbonButton();
                analysesItem.Caption = link.Analiza.Nazwa;
                // A non-standard analysis gets an italic font and a suffix, e.g. one named "Sales"
                // is captioned "Sales (U)".
                if (!link.Analiza.Standardowa)
                {
                    analysesItem.Appearance.Font = new Font(analysesItem.Appearance.Font.FontFamily, analysesItem.Appearance.Font.Size, FontStyle.Italic);
                    analysesItem.Caption = link.Analiza.Nazwa +" (U)";
                }
                _popupMenu.ItemLinks.Add(analysesItem);
                // The button whose analysis ID matches the default becomes the menu's default item
                // and is drawn as a pressed check button.
                if (args.DefaultAnalysis != null && link.Analiza.ID == args.DefaultAnalysis.ID)
                {
                    _popupMenu.DefaultItem = analysesItem;
                    analysesItem.ButtonStyle = BarButtonStyle.Check;
                    analysesItem.Down = true;
                }
                analysesItem.ItemClick += OnButtonRibbonItemClick;
                _tooltipTags.Add(analysesItem, link.Analiza);
            }
        }
        
        protected virtual void OnShowAnalyses(ShowAnalysesEventArgs args)
		{
			EventHandler<ShowAnalysesEventArgs> handler = Events[ShowAnalysesSelectedEvent] as EventHandler<ShowAnalysesEventArgs>;
			if (handler != null)
			    handler(this, args);
		}
        
        private void OnButtonRibbonItemClick(object sender, ItemClickEventArgs e)
        {
            if (Enabled)
            {
                // The analysis comes from _tooltipTags for menu buttons, or from the item's Tag
                // for the default button created in the tooltip path.
                Analiza analysis = _tooltipTags.ContainsKey(e.Item) ? _tooltipTags[e.Item] : (Analiza)e.Item.Tag;
                // With no link on the click, ShowAnalyses is raised again and the current default
                // analysis replaces the looked-up one.
                if(e.Link == null)
                {
                    ShowAnalysesEventArgs args = new ShowAnalysesEventArgs(new List<PodlaczenieAnalizy>());
                    OnShowAnalyses(args);
                    analysis = args.DefaultAnalysis;
                }
                if (analysis != null)
                {
                    InvokeAnalysisEventArgs ea = new InvokeAnalysisEventArgs(this, analysis);
                    OnInvokeAnalysis(ea);
                    if (!ea.Cancel)
                        ShowAnalysis(analysis, ea.DynamicVariables, ea.CheckedIDs); 
                }
            }
        }

        private void MenuMainItemClick(object sender, ItemClickEventArgs e)
        {
            // The main button opens configuration only when Ctrl is held; a plain click does
            // nothing here.
            if (EnumHelper.ContainsFlag(Control.ModifierKeys, Keys.Control))
            {
                OnConfigAnalysesButtonItemClick(sender, e);
            }
        }
        private void OnSearchAnalysesButtonItemClick(object sender, ItemClickEventArgs e)
        {
            if (Enabled)
            {
                AnalysesAndPrintoutsContextEventArgs args = new AnalysesAndPrintoutsContextEventArgs(this);
                OnInvokeSearchAnalyses(args);
                ShowSearchAnalyses(args);
            }
        }
        private void OnConfigAnalysesButtonItemClick(object sender, ItemClickEventArgs e)
        {
            if (Enabled)
            {
                AnalysesAndPrintoutsContextEventArgs args = new AnalysesAndPrintoutsContextEventArgs(this);
                OnInvokeAnalysesConfig(args);
                if(!args.Cancel)
                    ShowAnalysesConfig(args);
            }
        }

        /// <summary>
        /// Each On* method fetches the delegate stored under its key and invokes it if present;
        /// being virtual, derived classes can intercept the event.
        /// </summary>
        protected virtual void OnInvokeAnalysis(InvokeAnalysisEventArgs args)
        {
            EventHandler<InvokeAnalysisEventArgs> handler = Events[InvokeAnalysisSelectedEvent] as EventHandler<InvokeAnalysisEventArgs>;
            if (handler != null) handler(this, args);
        }

        protected virtual void OnInvokeSearchAnalyses(AnalysesAndPrintoutsContextEventArgs args)
        {
            EventHandler<AnalysesAndPrintoutsContextEventArgs> handler = Events[SearchAnalyses] as EventHandler<AnalysesAndPrintoutsContextEventArgs>;
            if (handler != null) handler(this, args);
        }

        protected virtual void OnInvokeAnalysesConfig(AnalysesAndPrintoutsContextEventArgs args)
        {
            EventHandler<AnalysesAndPrintoutsContextEventArgs> handler = Events[ConfigAnalyses] as EventHandler<AnalysesAndPrintoutsContextEventArgs>;
            if (handler != null) handler(this, args);
        }
        protected virtual void OnAfterAnalysesConfig()
		{
			EventHandler handler = Events[AfterConfigAnalyses] as EventHandler;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		#endregion

        #region Initializacja

        ///<summary>
        ///Inicjalizacja komponentu
        ///</summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Adds configuration before search; the first DropDownPopup then rebuilds the menu
            // with search placed before configuration.
            AddConfigMenuItem();
            AddSearchMenuItem();
        }

		#endregion

		#region IInitializableView Members

        public void Init(IInitializer initializer)
		{
			// The cast selects the initializer's IAnalysesView overload for this component.
			initializer.Init((IAnalysesView)this);
		} 

		#endregion

        #region Implementacja IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before the tooltip handler is disposed;
                // CleanPopupMenu(false) then strips all items, including search and configuration,
                // from the menu before it is disposed, and those two items are disposed
                // separately.
                this._tooltipHandler.BeforeShow -= TooltipControllerBeforeShow;
                this._tooltipHandler.GetActiveObjectInfo -= TooltipControllerRequest;
                this._tooltipHandler.Dispose();
                this.Ribbon = null;
                CleanPopupMenu(false);
                this._popupMenu.Dispose();
                if (this._searchAnalysesMenuItem != null)
                    this._searchAnalysesMenuItem.Dispose();
                if (this._configAnalysesMenuItem != null)
                    this._configAnalysesMenuItem.Dispose();
                if (this._callManager != null)
                    this._callManager.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

        #region IProceduralView Members

        public void RefreshProcedure(bool fullRefresh)
        {
            // Forwards the refresh request with its fullRefresh flag straight to the attached
            // presenter.
            _presenter.RefreshProcedure(fullRefresh);
        }

        #endregion
    }
}
