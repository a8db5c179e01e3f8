/*
 * A base ribbon form that builds one standard ribbon group of export, print, preview, mail, SMS,
 * analyses, BI analyses, tools and document-history buttons. It ties each button to a helper
 * component for printing, exporting, analyses or customer-related items. The context constructor
 * runs InitializeComponent and then AddStandardRibbonItems, which links buttons according to login
 * data, read-only and demo modes, licenses and ERP type. The SupportAnalyses, SupportExport and
 * SupportPrinting properties show or hide those buttons when their values change. Load hides empty
 * groups and may turn animation off, and Shown fixes the export sheet name and starts the
 * automatic function. Once the ribbon is merged into a parent, mouse activation selects this
 * form's tools page there, and customization overrides go through a settings helper that is
 * created on first use.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPrinting;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AnalizyBI;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Layouts.QuickAccessToolbar;
using Optima.Common.View.WinForms.Messages;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.Logic.Services;
using Optima.Common.Helpers;
using Optima.Common.View.Logistyka;
using Optima.ERP;
using DevExpress.Utils.Extensions;

// ReSharper disable once CheckNamespace
using OpListViewExport = Priteno.Common.View.WinForms.Components.OpListViewExport;
using RibbonItemAdditionalSettingsHelper = Priteno.Common.View.WinForms.Settings.Common.RibbonItemAdditionalSettingsHelper;
using License = Optima.Common.Licensing.License;
namespace Optima.Common.View.WinForms
{
	/// <summary>
	/// Okno z automatycznym wsparciem dla paska Ribbon (zawiera cztery standardowe elementy)
	/// </summary>
	public partial class OpRibbonForm : OpForm, IView, ISupportAnalysesView, ISupportPrintingView, ISupportCurrentViewPrinting, IEventLoggingView, ICustomizableMergedRibbonForm
	{
		#region Fields

		/// <summary>
		/// Windows message for a click on an inactive window; WndProc answers it by selecting this
		/// form's tools page in the merged parent ribbon.
		/// </summary>
		private const int WM_MOUSEACTIVATE = 0x21;

		private static readonly LayoutHelper LayoutHelper = new LayoutHelper();
		/// <summary>
		/// These defaults match the DefaultValue attributes: analyses on, export off, printing
		/// Print. The setters only react to a changed value, so with the defaults the export button
		/// keeps the hidden visibility set in InitializeComponent.
		/// </summary>
		private bool _supportAnalysesField = true;
		private bool _supportExportField;
		private PrintingModes _supportPrintingField = PrintingModes.Print;
		private string _xlsExportNameField = string.Empty;
		private string _clipboardExportTitleField = string.Empty;
		/// <summary>
		/// Snapshot taken by SetAnimation(false) and put back by SetAnimation(true).
		/// </summary>
		private int _itemAnimationLength;
		private int _applicationButtonAnimationLength;
		private int _galleryAnimationLength;
		private bool _transparentEditors;
		private bool _allowItemAnimatedHighlighting;
		private bool _wasAnimationChanged;
		/// <summary>
		/// Additional button settings helper
		/// </summary>
		private RibbonItemAdditionalSettingsHelper _additionalSettingsHelper;
		/// <summary>
		/// Ids that CombineLayouts removes from the saved form layout when the new item layout has
		/// no entry for them.
		/// </summary>
		private readonly List<int> _ignoredItemIdDuringApplyingFormToolbarLayout = new List<int>();

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor
		/// </summary>
		public OpRibbonForm()
		{
			// Links no standard items, so when not in design mode OnLoad hides the standard group
			// as empty.
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="context">Kontekst dla okna</param>
		public OpRibbonForm(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it adds links to the buttons created there.
			AddStandardRibbonItems();

			// wyłączenie skrótów przycisków standardowych w trybie tylko odczyt
			if (IsReadOnlyMode())
			{
				// One Keys.None shortcut is shared by all four buttons, clearing F11 on tools, F3
				// on mail and F12 on analyses; the BI button has no designer shortcut.
				uxToolButtonItem.ItemShortcut = uxMailButtonItem.ItemShortcut = uxAnalysesBiButtonItem.ItemShortcut = uxAnalysesButtonItem.ItemShortcut = new BarShortcut(Keys.None);
			}

			// RibbonDisposed later removes this handler and the merge handlers hooked in
			// InitializeComponent.
			uxRibbon.Disposed += RibbonDisposed;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Name of table
		/// </summary>
		[Browsable(false), DefaultValue("")]
		public virtual string XlsExportName
		{
			get { return this._xlsExportNameField; }
			set { _xlsExportNameField = value; }
		}

		[Browsable(false), DefaultValue("")]
		public virtual string ClipboardExportTitle
		{
			// Falls back to XlsExportName when no title was set. For example, with an empty title
			// and XlsExportName "Faktury", the result is "Faktury".
			get { return !String.IsNullOrEmpty(_clipboardExportTitleField) ? _clipboardExportTitleField : XlsExportName; }
			set { _clipboardExportTitleField = value; }
		}
		
		/// <summary>
		/// Włączanie/Wyłączenie animacji
		/// </summary>
		/// <param name="animate">Określa czy animować</param>
		public void SetAnimation(bool animate)
		{
			// Does nothing when there is no ribbon.
			if (Ribbon != null)
			{
				// Only a call with false takes the snapshot, so true restores the values saved by
				// the last false call. Before any false call the fields are 0 and false. Call
				// false first, then true.
				if (!animate)
				{
					this._itemAnimationLength = Ribbon.ItemAnimationLength;
					this._applicationButtonAnimationLength = Ribbon.ApplicationButtonAnimationLength;
					this._galleryAnimationLength = Ribbon.GalleryAnimationLength;
					this._transparentEditors = Ribbon.TransparentEditors;
					this._allowItemAnimatedHighlighting = Ribbon.Manager.AllowItemAnimatedHighlighting;
				}
				Ribbon.ItemAnimationLength = animate ? _itemAnimationLength : 0;
				Ribbon.ApplicationButtonAnimationLength = animate ? _applicationButtonAnimationLength : 0;
				Ribbon.GalleryAnimationLength = animate ? _galleryAnimationLength : 0;
				// Editors stay transparent only if animation is on and they were transparent when
				// the snapshot was taken.
				Ribbon.TransparentEditors = animate && _transparentEditors;
				Ribbon.Manager.AllowItemAnimatedHighlighting = animate && _allowItemAnimatedHighlighting;
			}
		}

		/// <summary>
		/// Source of printable area
		/// </summary>
		[Browsable(false)]
		protected IPrintable PrintableControl
		{
			// Passes straight through to the current-view printing component.
			get { return uxCurrentViewPrinting.PrintableControl; }
			set { uxCurrentViewPrinting.PrintableControl = value; }
		}

		/// <summary>
		/// The control whose display mode follows the form's (a list form's list control).
		/// </summary>
		[Browsable(false)]
		protected Control DisplayModeChangableControl { get; set; }

		/// <summary>
		/// Komponent exportujacy
		/// </summary>
		[Browsable(false)]
		protected IExportableComponent ExportableComponent
		{
			get { return uxListViewExporting.ExportableComponent; }
			set { uxListViewExporting.ExportableComponent = value; }
		}

		/// <summary>
		/// ListViewExporting component
		/// </summary>
		[Browsable(false)]
		protected OpListViewExport ListViewExportComponent
		{
			get { return uxListViewExporting; }
		}

		/// <summary>
		/// Wykorzystywana kategoria Ribbona
		/// </summary>
		[Browsable(false)]
		protected BarManagerCategory DefaultCategory
		{
			// Looked up by name; CanAddToToolbar uses the same "StandardItems" name.
			get { return Ribbon.Categories["StandardItems"]; }
		}

		#endregion

		#region Methods

		/// <summary>The program runs read-only (the key allows reading only): buttons that change data stay out.</summary>
		protected virtual bool IsReadOnlyMode()
		{
			// Missing login data counts as not read-only.
			var loginData = OptimaContext.Instance.LoginData;
			return loginData != null && loginData.ReadOnlyMode;
		}

		/// <summary>The program runs on a demo key.</summary>
		protected virtual bool IsDemoMode()
		{
			var loginData = OptimaContext.Instance.LoginData;
			return loginData != null && loginData.DemoMode;
		}

		/// <summary>
		/// Dodanie standardowych pozycji do paska Ribbon oraz powiązanych z nimi funkcjonalności
		/// </summary>
		protected virtual void AddStandardRibbonItems()
		{
			// All conditions are read once here; missing login data or a missing license manager
			// gives false for the license flags.
			var designMode = DesignModeCheck.DesignMode;
			var optimaContext = OptimaContext.Instance;
			var loginData = optimaContext.LoginData;
			var licenseManager = optimaContext.LicenseManager;
			var readOnlyMode = IsReadOnlyMode();
			var demoMode = IsDemoMode();
			// True only when the whole chain Login → OperatorParam exists and its
			// simplified-invoicing condition holds.
			var isSimplifiedInvoicing = loginData != null && loginData.Login != null && loginData.Login.OperatorParam != null
			                                    && loginData.Login.OperatorParam.UproszczoneFakturowanie.Condition();
			var licenseB2BXml = licenseManager != null && licenseManager.HasLicense(License.B2BXml);
			var licenseMailSender = licenseManager != null && licenseManager.HasLicense(License.MailSender);

			// These three are always linked; SupportExport and SupportPrinting control only their
			// visibility.
			this.uxStandardRibbonPageGroup.ItemLinks.AddRange(new BarItem[] { this.uxExportToExcelButtonItem, this.uxPrintButtonItem, this.uxPreviewButtonItem });
			// Design mode links everything so that the designer shows the full group.
			if (designMode || !readOnlyMode)
			{
				this.uxStandardRibbonPageGroup.ItemLinks.Add(this.uxMailButtonItem);
				this.uxStandardRibbonPageGroup.ItemLinks.Add(this.uxSmsButtonItem);
			}

			var operatorExists = optimaContext.GetLoggedOperatorId().HasValue; // LoginData.OperId is 0 in case of DEMO
			// Example: a logged-in operator with simplified invoicing, not read-only, gives (!true
			// || !true) = false, so neither analyses nor tools is linked. With no operator the
			// value is true, as long as the mode is not read-only.
			bool showAnalysesButtonItem = designMode || ((!operatorExists || !isSimplifiedInvoicing) && !readOnlyMode);
			// On top of that, the analyses button needs Optima or XL, no demo key and the B2BXml
			// license.
			if (showAnalysesButtonItem && (ErpInfo.IsOptima || ErpInfo.IsXL) && !demoMode && licenseB2BXml)
			{
				this.uxStandardRibbonPageGroup.ItemLinks.Add(this.uxAnalysesButtonItem);
			}

			// The BI button needs a subclass that overrides SupportsBIAnalyses to true. Outside
			// design mode it also needs a logged operator, Optima and no simplified invoicing.
			if (SupportsBIAnalyses && (designMode || (operatorExists && ErpInfo.IsOptima && !isSimplifiedInvoicing)))
			{
				BiAnalyses biAnalyses = optimaContext.BiAnalyses;
				this.uxStandardRibbonPageGroup.ItemLinks.Add(this.uxAnalysesBiButtonItem);

				// An empty company name is passed when there is no login data.
				var dbname = loginData != null ? loginData.CompanyName : string.Empty;
				uxAnalysesBI.SetupAnalyses(ProcedureId, biAnalyses.BiIntegrationObject, biAnalyses.HasCurrentOperatorDisabledAnalyses, biAnalyses.IsBiDatabaseConnected, dbname);
			}

			// The tools button follows the same rule as the analyses button, without the license,
			// ERP and demo checks.
			if (showAnalysesButtonItem)
			{
				this.uxStandardRibbonPageGroup.ItemLinks.AddRange(new BarItem[] { uxToolButtonItem });
			}

			// With CIV login data and no mail-sender license, the mail button stays linked but
			// disabled.
			if (designMode == false && loginData != null && loginData.CIV && licenseMailSender == false)
			{
				this.uxMailButtonItem.Enabled = false;
			}

			// Clears the F12 shortcut in exactly the demo and no-license cases in which the button
			// is left unlinked.
			if (demoMode || !licenseB2BXml)
			{
				this.uxAnalysesButtonItem.ItemShortcut = new BarShortcut(Keys.None);
			}

			// Always linked, but it starts hidden from InitializeComponent;
			// HistoriaDokumentuButtonItem_Show(true) makes it visible, and a click reaches the
			// virtual no-op handler.
			this.uxStandardRibbonPageGroup.ItemLinks.Add(this.uxHistoriaDokumentuButtonItem);
			this.uxHistoriaDokumentuButtonItem.ItemClick += (a, b) => this.OnHistoriaDokumentuButtonItemClick();

			// Runs last, so customer buttons land on the tools page after the standard group is
			// filled.
			this.AddCustomerRelatedRibbonButtons();
		}

		/// <summary>
		/// Pokazuje lub ukrywa wszystkie elementy zwiazane z historiami dokumentow
		/// </summary>
		/// <param name="show">
		/// Gdy przekazana wartość jest <c>true</c> to widoczność jest włączozna w przeciwnym razie wyłączona
		/// </param>
		protected void HistoriaDokumentuButtonItem_Show(bool show)
		{
			if (show) this.uxHistoriaDokumentuButtonItem.Visibility = BarItemVisibility.Always;
			else this.uxHistoriaDokumentuButtonItem.Visibility = BarItemVisibility.Never;
		}

		/// <summary>
		/// Reakcja na zdarzenie wyciśnięcia przycisku w oknie
		/// </summary>
		protected virtual void OnHistoriaDokumentuButtonItemClick()
		{
		}

		/// <summary>
		/// Each button starts from its license, is narrowed by the operator parameter and then by
		/// the form's interfaces, and nothing is added when all five end up false.
		/// </summary>
		private void AddCustomerRelatedRibbonButtons()
		{
			if (DesignModeCheck.DesignMode)
				return;

			var optimaContext = OptimaContext.Instance;

			if (optimaContext.LoginData == null)
				return;

			var licenseService = new Licencja(optimaContext);
			var crmButton = licenseService.ExtendedCrmLubExtendedCrmPlus;
			var haMagButton = licenseService.ExtendedFa || licenseService.CrmLubCrmPlus;
			var obdButton = licenseService.HasObdLicense;
			var serviceButton = licenseService.Serwis;
			var discountButton = licenseService.ExtendedFa || licenseService.CrmLubCrmPlus;

			if (haMagButton)
			{
				if (optimaContext.LoginData.Login != null)
					if (optimaContext.LoginData.Login.OperatorParam != null)
						haMagButton = (optimaContext.LoginData.Login.OperatorParam.UproszczoneFakturowanie != 1);
			}

			// Early exit saves the interface checks when no license applies.
			if (!(crmButton || haMagButton || obdButton || discountButton || serviceButton))
				return;

			// Forms without ICustomerId never get customer buttons.
			if (!(this is ICustomerId))
				return;

			var viewFrm = this as ICustomerRelatedItemsClient;

			if (viewFrm == null)
			{
				// Without the client interface only CRM and haMag can remain, because obd, service
				// and discount need the client to opt in.
				obdButton = false;
				serviceButton = false;
				discountButton = false;
			}
			else
			{
				// CRM and haMag use Hide flags (opt-out) while the other three use Show flags
				// (opt-in). Example: a licensed client with ShowObdItemsRibbonButtons false and
				// HideCrmItemsRibbonButtons false keeps CRM and drops obd.
				if (haMagButton)
					haMagButton = !viewFrm.HideHaMagItemsRibbonButtons;

				if (crmButton)
					crmButton = !viewFrm.HideCrmItemsRibbonButtons;

				if (obdButton)
					obdButton = viewFrm.ShowObdItemsRibbonButtons;

				if (serviceButton)
					serviceButton = viewFrm.ShowZleceniaSrwItemsRibbonButtons;

				if (discountButton)
					discountButton = viewFrm.ShowKntRabatyItemsRibbonButtons;
			}

			if (!(crmButton || haMagButton || obdButton || discountButton || serviceButton))
				return;

			// The buttons go to the tools page, not to the standard group.
			uxCustomerRelatedItems.AddButtonsToRibbonPage(uxRibbonToolsPage, crmButton, haMagButton, obdButton, discountButton, serviceButton);			
		}

		protected virtual void AddDisableOnNoSelectedItemsForCustomerRelatedItemsRibbonGroup(OpBarItemDisabler barItemDisabler)
		{
			// A subclass passes its disabler here so that customer buttons are disabled while no
			// data is selected.
			if (uxCustomerRelatedItems != null)
				uxCustomerRelatedItems.SetDisableOnNoDataSelected(barItemDisabler);			
		}

		/// <summary>
		/// Get ui name - used for XLS export sheet name etc.
		/// </summary>
		/// <returns>Ui name</returns>
		public virtual string GetUiName()
		{
			// An empty name leaves XlsExportName untouched in UpdateExportTableName and makes
			// PrintoutName empty.
			return string.Empty;
		}

		#endregion

		#region Event Raises

		/// <summary>
		/// Called after the OpForm.Load event completes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Base first, so that the Load event handlers can add links before empty groups are
			// hidden.
			base.OnLoad(e);
			
			foreach (RibbonPageCategory category in Ribbon.PageCategories)
			{
				foreach (RibbonPage page in category.Pages)
				{
					foreach (RibbonPageGroup group in page.Groups)
					{
						// Caption buttons are turned off in every group, in design mode too.
						group.ShowCaptionButton = false;
						if (!DesignModeCheck.DesignMode)
						{
							// Only at run time; the designer still shows empty groups.
							if (group.ItemLinks.Count == 0)
							{
								group.SetVisibility(false);
							}
						}
					}
				}
			}

			if (!DesignModeCheck.DesignMode && this.Context != null && this.Context.GlobalSettings != null)
			{
				// A missing ShowAnimation setting counts as true, so animation stays on.
				if (!this.Context.GlobalSettings.Operator.GetBoolean(GlobalSettingId.ShowAnimation, true))
				{
					this.SetAnimation(false);
				}
			}

			// Group and page animations are always off; SetAnimation never restores them.
			this.Ribbon.GroupAnimationLength = 0;
			this.Ribbon.PageAnimationLength = 0;
		}

		/// <summary>
		/// Called when key is down.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Refresh keys are handled before the base method raises KeyDown.
			this.CheckKeyAndCall(e.KeyData);
			base.OnKeyDown(e);
		}

		private void CheckKeyAndCall(Keys keyData)
		{
			// The full-refresh key takes precedence, and the same flag goes to both components.
			var fullPrintoutRefreshKey = keyData.IsFullAnalysisPrintoutRefresh();
			if (fullPrintoutRefreshKey || keyData.IsAnalysisPrintoutRefresh())
			{
				if (SupportAnalyses)
				{
					this.uxAnalysesControl.RefreshProcedure(fullPrintoutRefreshKey);
				}

				// Printouts refresh only when SupportPrinting includes Print.
				if (this.SupportPrinting.ContainsFlag(PrintingModes.Print))
				{
					this.uxPrinting.RefreshProcedure(fullPrintoutRefreshKey);
				}
			}
		}

		/// <summary>
		/// Overriden to check readonly option for items like search, refresh etc
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The sheet name is fixed before the automatic start function runs.
			UpdateExportTableName();
			// Uses the component's DesignMode property, not DesignModeCheck as elsewhere.
			if (!base.DesignMode)
				this.RunAutomaticFunctionOnStart();
		}

		private void UpdateExportTableName()
		{
			if (!DesignModeCheck.DesignMode)
			{
				var uiName = this.GetUiName();

				// A UI name only fills an empty export name. Example: GetUiName "Faktury" with an
				// empty XlsExportName gives "Faktury", and then the conversion below runs; a name
				// set earlier is kept and only converted.
				if (!string.IsNullOrEmpty(uiName))
				{
					if (string.IsNullOrEmpty(this.XlsExportName))
					{
						this.XlsExportName = uiName;
					}
				}

				// Runs even when the name is still empty.
				this.XlsExportName = XlsHelper.ConvertToValidXlsSheetName(this.XlsExportName);
			}
		}

		/// <summary>
		/// Invoked before a message is dispatched for processing. Use this function to modify the message or to perform
		/// some other action on receipt of a message.
		/// </summary>
		/// <param name="m">
		/// A Windows Message object.
		/// </param>
		protected override void WndProc(ref Message m)
		{
			// Page selection happens before the base handling of the message.
			if (m.Msg == WM_MOUSEACTIVATE)
			{
				this.SetFormDefaultRibbonPage();
			}
			base.WndProc(ref m);
		}
		#endregion

		#region Protected and private methods

		/// <summary>
		/// Kategoria
		/// </summary>
		protected RibbonPageCategory MergedCategory
		{
			get
			{
				// The category is found by the tools page's Text; null when the ribbon is not
				// merged.
				return (this.Ribbon.MergedParent != null) ? this.Ribbon.MergedParent.MergedCategories[this.uxRibbonToolsPage.Text] : null;
			}
		}

		/// <summary>
		/// Ribbon Page
		/// </summary>
		protected internal RibbonPage MergedToolsPage
		{
			get
			{
				return (this.Ribbon.MergedParent != null) ? this.Ribbon.MergedParent.MergedCategories[this.uxRibbonToolsPage.Text].Pages[this.uxRibbonToolsPage.Text] : null;
			}
		}

		/// <summary>
		/// Ustawienie domyślnej RibbonPage dla MergedParent
		/// </summary>
		protected virtual void SetFormDefaultRibbonPage()
		{
			// pobranie standardowej właściwej kategorii dla aktualnej formy
			var mergedCategory = this.MergedCategory;
			// Switches only when the merged category is visible and has visible links, and its
			// page is not already selected.
			if (mergedCategory != null && mergedCategory.Visible && mergedCategory.HasVisibleLinks() && (this.Ribbon.MergedParent.SelectedPage != this.MergedToolsPage))
			{
				this.Ribbon.MergedParent.SelectedPage = this.MergedToolsPage;
			}
		}

		protected virtual void OnCurrentViewPrintCustomHeader(object sender, CustomHeaderPrintEventArgs e)
		{

		}

        #endregion

        #region Methods

        /// <summary>
        /// Dezaktywuje interfejs sms widoczny w pasku Ribbon wymusza widoczność dla interfejsu e-mail.
        /// </summary>
        protected void HideSmsButton()
		{
			this.uxSmsButtonItem.Visibility = BarItemVisibility.Never;
		}

		private void RibbonDisposed(object sender, EventArgs e)
		{
			// Unhooks handlers so that the disposed ribbon holds no references back to this form.
			uxRibbon.Disposed -= RibbonDisposed;
			uxRibbon.MergedParentChanged -= uxRibbon_MergedParentChanged;
			uxRibbon.MergedParentChanging -= uxRibbon_MergedParentChanging;
		}

		#endregion

		#region Analyses

		/// <summary>
		/// Whether report item with BI analyses ribbon button
		/// </summary>
		protected virtual bool SupportsBIAnalyses
		{
			// Off by default; a subclass overrides it to get the BI button in
			// AddStandardRibbonItems.
			get { return false; }
		}

		/// <summary>
		/// BI parameters
		/// </summary>
		protected virtual void OnAnalysesBIGetContextParameters(object sender, AnalysesBIContextParametersEventArgs e)
		{
		  //Overriden to handle properly BI report generation
		}

		/// <summary>
		/// Flaga definiująca czy okno z którego pochodzi aktualne żądanie posiada analizy
		/// </summary>
		[Description("Czy okno posiada analizy")]
		[DefaultValue(true)]
		[Category("Analizy/Wydruki")]
		public virtual bool SupportAnalyses
		{
			get
			{
				return this._supportAnalysesField;
			}
			set
			{
				// The changed-only check means that assigning the current value does not touch the
				// controls.
				if (this._supportAnalysesField != value)
				{
					this._supportAnalysesField = value;
					this.OnSupportAnalysesChanged();
				}
			}
		}

		/// <summary>
		/// Metoda wywoływana przy zmianie widoczności ikony analizy
		/// </summary>
		private void OnSupportAnalysesChanged()
		{
			// Hides the analyses button and disables both analyses components; the BI button's
			// visibility is not changed here.
			this.uxAnalysesButtonItem.Visibility = _supportAnalysesField ? BarItemVisibility.Always : BarItemVisibility.Never;
			this.uxAnalysesControl.Enabled = this._supportAnalysesField;
			this.uxAnalysesBI.Enabled = this._supportAnalysesField;
		}

		#endregion

		/// <summary>Whether the designer shows the form's ribbon (a design-time choice; it changes nothing at run time).</summary>
		[DefaultValue(false)]
		public bool ShowRibbonInDesignMode { get; set; }

		#region Export

		/// <summary>
		/// Flag definiująca czy okno z którego pochodzi aktualne żądanie posiada eksport
		/// </summary>
		[Category("Analizy/Wydruki")]
		[DefaultValue(false)]
		[Description("Czy okno posiada eksporty")]
		public virtual bool SupportExport
		{
			get
			{
				return this._supportExportField;
			}
			set
			{
				if (this._supportExportField != value)
				{
					this._supportExportField = value;
					this.OnSupportExportChanged();
				}
			}
		}

		/// <summary>
		/// Metoda wywoływana przy zmianie widoczności ikony eksportu
		/// </summary>
		private void OnSupportExportChanged()
		{
			// Visibility only; the button is linked in AddStandardRibbonItems either way.
			this.uxExportToExcelButtonItem.Visibility = this._supportExportField ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		#endregion

		#region Printing

		/// <summary>
		/// Flag definiująca czy okno z którego pochodzi aktualne żądanie posiada wydruki
		/// </summary>
		[Category("Analizy/Wydruki")]
		[DefaultValue(PrintingModes.Print)]
		[Editor(typeof(Design.Editors.FlagEnumUiEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Czy okno posiada analizy")]
		public virtual PrintingModes SupportPrinting
		{
			get
			{
				return this._supportPrintingField;
			}
			set
			{
				if (this._supportPrintingField != value)
				{
					this._supportPrintingField = value;
					this.OnSupportPrintingChanged();
				}
			}
		}


		/// <summary>
		/// Reload data
		/// </summary>
		public virtual void ReloadData()
		{
			
		}

		/// <summary>
		/// Metoda wywoływana przy zmianie widoczności ikon związanych z wydrukiem
		/// </summary>
		private void OnSupportPrintingChanged()
		{
			// Nothing changes in design mode, so the designer keeps the designer-set visibility.
			if (!DesignModeCheck.DesignMode)
			{
				// Example: CurrentView alone is not None, so print and preview are shown. It lacks
				// Print, so mail and tools are hidden, and current-view printing is enabled. None
				// hides all four and disables current-view printing.
				bool show = this._supportPrintingField != PrintingModes.None;
				BarItemVisibility printVisibility = show ? BarItemVisibility.Always : BarItemVisibility.Never;
				BarItemVisibility mailVisibility = this._supportPrintingField.ContainsFlag(PrintingModes.Print) ? BarItemVisibility.Always : BarItemVisibility.Never;

				this.uxPrintButtonItem.Visibility = printVisibility;
				this.uxPreviewButtonItem.Visibility = printVisibility;

				this.uxMailButtonItem.Visibility = mailVisibility;
               
				this.uxToolButtonItem.Visibility = mailVisibility;
				this.uxPrinting.Mode = this._supportPrintingField;
				this.uxCurrentViewPrinting.Enabled = this._supportPrintingField.ContainsFlag(PrintingModes.CurrentView);
			}

		}
		#endregion

		#region Printing and exporting

		string ISupportCurrentViewPrinting.PrintoutName
		{
			// The printout name is the same UI name used for the export sheet.
			get { return this.GetUiName(); }
		}

		string ISupportCurrentViewPrinting.ApplicationName
		{
			get { return this.uxPrinting.PrintoutApplicationName; }
		}
		#endregion

		#region Event logging
		/// <summary>
		/// Object type for event logging.
		/// Required if LogEventsAsCommon is true.
		/// </summary>
		public virtual int OptimaObjectType
		{
			// Derived from the form's ProcedureId.
			get { return Optima.Common.Logic.Helpers.OptimaObjectTypeHelper.GetTypeForNonEditProc(this.ProcedureId); }
		}

		/// <summary>
		/// Object id for event logging.
		/// Required if LogEventsAsCommon is true.
		/// </summary>
		public virtual int OptimaObjectId
		{
			get { return 0; }
		}

		public virtual string OptimaObjectName
		{
			get { return string.Empty; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool LogEventsAsCommon
		{
			get { return false; }
		}
		#endregion

		public override bool CanAddToToolbar(BarItem item)
		{
			// Only items in the "StandardItems" category may go to the quick access toolbar.
			return item.Category == this.Ribbon.Categories["StandardItems"];
		}

		#region Customization

		/// <summary>Runs when the form's ribbon is merged into the main window's (the form shown inside the main window's panel).</summary>
		protected virtual void FormEnteredPanel()
		{
		}

		/// <summary>Runs when the form's ribbon leaves the main window's ribbon.</summary>
		protected virtual void FormExitedFromPanel()
		{
		}

		private void uxRibbon_MergedParentChanging(object sender, EventArgs e)
		{
			// Runs FormExitedFromPanel when the ribbon has no merged parent at the time of this
			// notification.
			if (this.Ribbon.MergedParent == null)
			{
				FormExitedFromPanel();
			}
		}

		private void uxRibbon_MergedParentChanged(object sender, EventArgs e)
		{
			// Runs FormEnteredPanel when the ribbon has no merged parent at the time of this
			// notification.
			if (this.Ribbon.MergedParent == null)
			{
				FormEnteredPanel();
			}
		}

		/// <summary>
		/// Save ribbon layout changes
		/// </summary>
		private void ApplyRibbonLayout(string saveFolder)
		{
			// Read, combine and write back the operator's FormToolbar setting; the saveFolder
			// argument is parsed as a layout.
			string savedLayout = this.Context.GlobalSettings.Operator[GlobalSettingId.FormToolbar];
			string combinedLayout = this.CombineLayouts(savedLayout, saveFolder);

			this.Context.GlobalSettings.Operator[GlobalSettingId.FormToolbar] = combinedLayout;
		}

		/// <summary>
		/// Combine layout elements
		/// </summary>
		/// <param name="bazeLayout">Layout based on forms save</param>
		/// <param name="itemLayout">Layout with changed items</param>
		/// <returns>Xml with combined layouts</returns>
		private string CombineLayouts(string bazeLayout, string itemLayout)
		{
			QuickAccessToolbarLayoutParser parser = new QuickAccessToolbarLayoutParser();
			ToolbarLayoutInfo bazeToolbar = parser.Parse(bazeLayout);
			// An empty or unparsed saved layout gives the item layout unchanged.
			if (bazeToolbar == null || bazeToolbar.Items.Count == 0) // No layout for form
			{
				return itemLayout;
			}
			ToolbarLayoutInfo itemToolbar = parser.Parse(itemLayout);
			// An unparsable item layout leaves the saved layout unchanged.
			if (itemToolbar == null)
			{
				return bazeLayout;
			}

			// Combine item's layouts with layout for all items
			foreach (var itemLayoutInfo in itemToolbar.Items)
			{
				// Example: saved items A and B with item layout B′ and C give A, B′ and C, each
				// item added or replaced.
				bazeToolbar.AddOrReplaceItem(itemLayoutInfo);
			}

			// An ignored id is removed from the result only when the item layout has no entry for
			// it.
			foreach (var ignoredId in this._ignoredItemIdDuringApplyingFormToolbarLayout)
			{
				var itemLayout2 = itemToolbar.GetItemById(ignoredId);
				if (itemLayout2 == null)
				{
					bazeToolbar.RemoveItem(ignoredId);
				}
			}

			return bazeToolbar.Layout;
		}

		protected override void OnApplyRibbonItemAvailabilitySettings(List<string> readOnlyItems)
		{
			// Marks the form as customized with the same list after applying availability.
			this.GetOrCreateAdditionalButtonSettingsHelper().ApplyRibbonItemAvailabilitySettings(readOnlyItems);
			this.SetWasCustomized(readOnlyItems);
		}

		protected override void OnApplyRibbonItemVisibilitySettings(List<string> hiddenItems)
		{
			// Marks the form as customized with the same list after applying visibility.
			this.GetOrCreateAdditionalButtonSettingsHelper().ApplyRibbonItemVisibilitySettings(hiddenItems);
			this.SetWasCustomized(hiddenItems);
		}

		protected override List<string> GetHiddenByCustomizationRibbonItems()
		{
			return this.GetOrCreateAdditionalButtonSettingsHelper().GetHiddenByCustomizationRibbonItems();
		}

		RibbonItemAdditionalSettingsHelper GetOrCreateAdditionalButtonSettingsHelper()
		{
			// Created on first use; OnBeforeDispose clears it, so a later call would build a new
			// helper.
			return this._additionalSettingsHelper ?? (this._additionalSettingsHelper = new RibbonItemAdditionalSettingsHelper(this.uxRibbon, this));
		}

		protected override string GetImageCollectionString()
		{
			// Only an OpImageListFromGlobalResource provides a collection string; any other image
			// list gives an empty one.
			if (uxRibbon.Images is OpImageListFromGlobalResource)
			{
				return ((OpImageListFromGlobalResource)uxRibbon.Images).ImageFromGlobalResourceCollectionString;
			}
			else
				return string.Empty;
		}

		protected override void OnBeforeDispose()
		{
			this._additionalSettingsHelper = null;
			base.OnBeforeDispose();
		}

		#endregion

		#region ICustomizableMergedRibbonForm implementation

		bool ICustomizableMergedRibbonForm.IsStandardGroup(RibbonPageGroup group)
		{
			// Compares names, not references.
			return group.Name == uxStandardRibbonPageGroup.Name;
		}

		bool ICustomizableMergedRibbonForm.IsStandardPage(RibbonPage page)
		{
			return page.Name == uxRibbonToolsPage.Name;
		}

		bool ICustomizableMergedRibbonForm.CanShowPageGroup(RibbonPageGroup group)
		{
			return CanShowPageGroup(group);
		}

		/// <summary>
		/// Every group may be shown unless a subclass overrides this.
		/// </summary>
		protected virtual bool CanShowPageGroup(RibbonPageGroup group)
		{
			return true;
		}

		#endregion

		protected IAutomaticFunctionRunner AutomaticFunctionRunner
		{
			// uxPrinting acts as the runner for all three automatic-function calls below.
			get { return uxPrinting; }
		}

		protected virtual bool RunAutomaticFunctionOnStart()
		{
			return this.AutomaticFunctionRunner.RunAutomaticFunctionOnStart();
		}

		protected virtual bool RunAutomaticFunctionBeforeSave(out bool cancelSave)
		{
			return this.AutomaticFunctionRunner.RunAutomaticFunctionBeforeSave(out cancelSave);
		}

		protected virtual bool RunAutomaticFunctionAfterSave()
		{
			return this.AutomaticFunctionRunner.RunAutomaticFunctionAfterSave();
		}

		protected override void ApplyResources(ComponentResourceManager resources)
		{
			base.ApplyResources(resources);

			// After the base resources, each ribbon item gets resources keyed by its Name.
			foreach (BarItem item in Ribbon.Items)
			{
				resources.ApplyResources(item, item.Name);
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		protected OpRibbonPage uxRibbonToolsPage;
		protected OpRibbonPageGroup uxStandardRibbonPageGroup;
		protected OpRibbonButton uxToolButtonItem;
		protected OpRibbonButton uxPrintButtonItem;
		protected OpRibbonButton uxMailButtonItem;
		protected OpRibbonButton uxSmsButtonItem;
		protected OpRibbonButton uxAnalysesButtonItem;
		protected OpRibbonButton uxAnalysesBiButtonItem;
		protected OpRibbonButton uxExportToExcelButtonItem;
		private OpRibbonButton uxHistoriaDokumentuButtonItem;
		private OpAnalyses uxAnalysesControl;
		/// <summary>
		/// Protected so that subclasses can reach it; SupportPrinting sets its Mode, and it is the
		/// AutomaticFunctionRunner.
		/// </summary>
		protected OpPrinting uxPrinting;
		private OpListViewExport uxListViewExporting;
		private OpCurrentViewPrinting uxCurrentViewPrinting;
		protected OpRibbonButton uxPreviewButtonItem;
		private RibbonPageCategory uxRibbonPageCategory;
		protected OpCustomerRelatedItems uxCustomerRelatedItems;
		private OpAnalysesBI uxAnalysesBI;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the container's components, and only on an explicit dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates nine buttons with ids 1000002 to 1000010 in one category and links the helper
		/// components to them. Printing receives the print, preview, mail, SMS and tools buttons,
		/// and export and history start hidden. It also hooks the merge events that RibbonDisposed
		/// later removes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpRibbonForm));
			this.uxToolButtonItem = new OpRibbonButton();
			this.uxPrintButtonItem = new OpRibbonButton();
			this.uxMailButtonItem = new OpRibbonButton();
			this.uxSmsButtonItem = new OpRibbonButton();
			this.uxAnalysesButtonItem = new OpRibbonButton();
			this.uxAnalysesBiButtonItem = new OpRibbonButton();
			this.uxExportToExcelButtonItem = new OpRibbonButton();
			this.uxHistoriaDokumentuButtonItem = new OpRibbonButton();
			this.uxRibbonPageCategory = new RibbonPageCategory();
			this.uxRibbonToolsPage = new OpRibbonPage();
			this.uxStandardRibbonPageGroup = new OpRibbonPageGroup();
			this.uxAnalysesControl = new OpAnalyses();
			this.uxPrinting = new OpPrinting();
			this.uxCurrentViewPrinting = new OpCurrentViewPrinting(this.components);
			this.uxPreviewButtonItem = new OpRibbonButton();
			this.uxListViewExporting = new OpListViewExport(this.components);
			this.uxCustomerRelatedItems = new OpCustomerRelatedItems();
			this.uxAnalysesBI = new OpAnalysesBI(this.components);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.Categories.AddRange(new BarManagerCategory[] {
			((BarManagerCategory)(resources.GetObject("uxRibbon.Categories")))});
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.Items.AddRange(new BarItem[] {
			this.uxToolButtonItem,
			this.uxPrintButtonItem,
			this.uxMailButtonItem,
			this.uxSmsButtonItem,
			this.uxAnalysesButtonItem,
			this.uxAnalysesBiButtonItem,
			this.uxExportToExcelButtonItem,
			this.uxHistoriaDokumentuButtonItem,
			this.uxPreviewButtonItem});
			this.uxRibbon.MaxItemId = 3;
			this.uxRibbon.PageCategories.AddRange(new RibbonPageCategory[] {
			this.uxRibbonPageCategory});
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			this.uxRibbon.MergedParentChanged += new System.EventHandler<System.EventArgs>(this.uxRibbon_MergedParentChanged);
			this.uxRibbon.MergedParentChanging += new System.EventHandler<System.EventArgs>(this.uxRibbon_MergedParentChanging);
			// 
			// uxToolButtonItem
			// 
			this.uxToolButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxToolButtonItem, "uxToolButtonItem");
			this.uxToolButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxToolButtonItem.DropDownShortcut = new BarShortcut((Keys.Alt | Keys.F11));
			this.uxToolButtonItem.Id = 1000002;
			this.uxToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.Image")));
			this.uxToolButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.LargeImage")));
			this.uxToolButtonItem.ItemShortcut = new BarShortcut(Keys.F11);
			this.uxToolButtonItem.Name = "uxToolButtonItem";
			this.uxToolButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxPrintButtonItem
			// 
			this.uxPrintButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxPrintButtonItem, "uxPrintButtonItem");
			this.uxPrintButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxPrintButtonItem.DropDownShortcut = new BarShortcut((Keys.Alt | Keys.F2));
			this.uxPrintButtonItem.Id = 1000003;
			this.uxPrintButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.Image")));
			this.uxPrintButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.LargeImage")));
			this.uxPrintButtonItem.ItemShortcut = new BarShortcut(Keys.F2);
			this.uxPrintButtonItem.Name = "uxPrintButtonItem";
			this.uxPrintButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxMailButtonItem
			// 
			this.uxMailButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxMailButtonItem, "uxMailButtonItem");
			this.uxMailButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxMailButtonItem.DropDownShortcut = new BarShortcut((Keys.Alt | Keys.F3));
			this.uxMailButtonItem.Id = 1000004;
			this.uxMailButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.Image")));
			this.uxMailButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.LargeImage")));
			this.uxMailButtonItem.ItemShortcut = new BarShortcut(Keys.F3);
			this.uxMailButtonItem.Name = "uxMailButtonItem";
			this.uxMailButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxSmsButtonItem
			// 
			this.uxSmsButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxSmsButtonItem, "uxSmsButtonItem");
			this.uxSmsButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxSmsButtonItem.Id = 1000008;
			this.uxSmsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.Image")));
			this.uxSmsButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.LargeImage")));
			this.uxSmsButtonItem.Name = "uxSmsButtonItem";
			this.uxSmsButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxAnalysesButtonItem
			// 
			this.uxAnalysesButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxAnalysesButtonItem, "uxAnalysesButtonItem");
			this.uxAnalysesButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxAnalysesButtonItem.DropDownShortcut = new BarShortcut((Keys.Alt | Keys.F12));
			this.uxAnalysesButtonItem.Id = 1000005;
			this.uxAnalysesButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.Image")));
			this.uxAnalysesButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.LargeImage")));
			this.uxAnalysesButtonItem.ItemShortcut = new BarShortcut(Keys.F12);
			this.uxAnalysesButtonItem.Name = "uxAnalysesButtonItem";
			this.uxAnalysesButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxAnalysesBiButtonItem
			// 
			this.uxAnalysesBiButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxAnalysesBiButtonItem, "uxAnalysesBiButtonItem");
			this.uxAnalysesBiButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxAnalysesBiButtonItem.Id = 1000009;
			this.uxAnalysesBiButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.Image")));
			this.uxAnalysesBiButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.LargeImage")));
			this.uxAnalysesBiButtonItem.Name = "uxAnalysesBiButtonItem";
			this.uxAnalysesBiButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxExportToExcelButtonItem
			// 
			this.uxExportToExcelButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxExportToExcelButtonItem, "uxExportToExcelButtonItem");
			this.uxExportToExcelButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxExportToExcelButtonItem.Id = 1000006;
			this.uxExportToExcelButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.Image")));
			this.uxExportToExcelButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.LargeImage")));
			this.uxExportToExcelButtonItem.Name = "uxExportToExcelButtonItem";
			this.uxExportToExcelButtonItem.Visibility = BarItemVisibility.Never;
			// 
			// uxHistoriaDokumentuButtonItem
			// 
			resources.ApplyResources(this.uxHistoriaDokumentuButtonItem, "uxHistoriaDokumentuButtonItem");
			this.uxHistoriaDokumentuButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxHistoriaDokumentuButtonItem.Id = 1000010;
			this.uxHistoriaDokumentuButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxHistoriaDokumentuButtonItem.ImageOptions.Image")));
			this.uxHistoriaDokumentuButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxHistoriaDokumentuButtonItem.ImageOptions.LargeImage")));
			this.uxHistoriaDokumentuButtonItem.Name = "uxHistoriaDokumentuButtonItem";
			this.uxHistoriaDokumentuButtonItem.Visibility = BarItemVisibility.Never;
			// 
			// uxRibbonPageCategory
			// 
			this.uxRibbonPageCategory.Name = "uxRibbonPageCategory";
			this.uxRibbonPageCategory.Pages.AddRange(new RibbonPage[] {
			this.uxRibbonToolsPage});
			resources.ApplyResources(this.uxRibbonPageCategory, "uxRibbonPageCategory");
			// 
			// uxRibbonToolsPage
			// 
			this.uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] {
			this.uxStandardRibbonPageGroup});
			this.uxRibbonToolsPage.KeyTip = "Q";
			this.uxRibbonToolsPage.Name = "uxRibbonToolsPage";
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			// 
			// uxStandardRibbonPageGroup
			// 
			this.uxStandardRibbonPageGroup.Name = "uxStandardRibbonPageGroup";
			resources.ApplyResources(this.uxStandardRibbonPageGroup, "uxStandardRibbonPageGroup");
			// 
			// uxAnalysesControl
			// 
			this.uxAnalysesControl.AnalysesButtonItem = this.uxAnalysesButtonItem;
			this.uxAnalysesControl.ContainerControl = this;
			this.uxAnalysesControl.Ribbon = this.uxRibbon;
			// 
			// uxPrinting
			// 
			this.uxPrinting.ContainerControl = this;
			this.uxPrinting.CurrentViewPrinting = this.uxCurrentViewPrinting;
			this.uxPrinting.MailButtonItem = this.uxMailButtonItem;
			this.uxPrinting.PreviewButtonItem = this.uxPreviewButtonItem;
			this.uxPrinting.PrintButtonItem = this.uxPrintButtonItem;
			this.uxPrinting.Ribbon = this.uxRibbon;
			this.uxPrinting.SmsButtonItem = this.uxSmsButtonItem;
			this.uxPrinting.ToolButtonItem = this.uxToolButtonItem;
			// 
			// uxCurrentViewPrinting
			// 
			this.uxCurrentViewPrinting.Ribbon = this.uxRibbon;
			this.uxCurrentViewPrinting.CustomHeaderPrint += new System.EventHandler<CustomHeaderPrintEventArgs>(this.OnCurrentViewPrintCustomHeader);
			// 
			// uxPreviewButtonItem
			// 
			this.uxPreviewButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(this.uxPreviewButtonItem, "uxPreviewButtonItem");
			this.uxPreviewButtonItem.CategoryGuid = new System.Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11");
			this.uxPreviewButtonItem.DropDownShortcut = new BarShortcut(((Keys.Alt | Keys.Shift) | Keys.F2));
			this.uxPreviewButtonItem.Id = 1000007;
			this.uxPreviewButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.Image")));
			this.uxPreviewButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.LargeImage")));
			this.uxPreviewButtonItem.ItemShortcut = new BarShortcut((Keys.Shift | Keys.F2));
			this.uxPreviewButtonItem.Name = "uxPreviewButtonItem";
			this.uxPreviewButtonItem.RibbonStyle = RibbonItemStyles.Large;
			// 
			// uxListViewExporting
			// 
			this.uxListViewExporting.ExportButton = this.uxExportToExcelButtonItem;
			this.uxListViewExporting.Ribbon = this.uxRibbon;
			// 
			// uxCustomerRelatedItems
			// 
			this.uxCustomerRelatedItems.ContainerControl = this;
			this.uxCustomerRelatedItems.Ribbon = this.uxRibbon;
			// 
			// uxAnalysesBI
			// 
			this.uxAnalysesBI.AnalysesButtonItem = this.uxAnalysesBiButtonItem;
			this.uxAnalysesBI.ContainerControl = this;
			this.uxAnalysesBI.Ribbon = this.uxRibbon;
			this.uxAnalysesBI.GetContextParameters += new System.EventHandler<AnalysesBIContextParametersEventArgs>(this.OnAnalysesBIGetContextParameters);
			// 
			// OpRibbonForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OpRibbonForm";
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
