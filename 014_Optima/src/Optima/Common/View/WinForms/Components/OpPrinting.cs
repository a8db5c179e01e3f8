// OpPrinting: the printouts component of OpRibbonForm (uxPrinting), declared nowhere in the first commit.
// Written from its callers (OpRibbonForm, OpListForm, EdycjaWydrukuView) and from the view contract its
// presenter drives (013 IPrintingView / PrintingPresenter), after its sibling OpAnalyses: the print,
// preview, e-mail and tools buttons drop down the printouts linked to the host screen and run the chosen
// one on the matching device; the SMS button lists the SMS templates and opens the SMS form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Wydruki;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.SMS;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Wydruki;

namespace Optima.Common.View.WinForms.Components
{
	/// <summary>
	/// Ribbon component that fills the printing buttons' drop-downs with the printouts linked to the
	/// host screen (grouped by printout set, the default one checked) and runs the chosen printout.
	/// </summary>
	[ToolboxItem(true)]
	public class OpPrinting : OpComponentView, IPrintingView, IAutomaticFunctionRunner, IContextualView, IView, IDisposable, IProceduralView, IInitialableView
	{
		/// <summary>
		/// Serial e-mail modes: the first pair chooses personalized (one message per recipient) or
		/// one shared message, the rest who receives it.
		/// </summary>
		public enum MailSerialSendMode
		{
			/// <summary>
			/// RunPrintp compares both its arguments with these values by equality; only
			/// MailmergeSeria, MailSerialSend and MergeMailSerialSend change its result, and every
			/// other value acts the same.
			/// </summary>
			MailSerialSend,
			MergeMailSerialSend,
			RepresentativeMailSerialSend,
			MailmergeSeria,
			GenerationSeria
		}

		#region Fields

		/// <summary>
		/// Created together with the component; the four engine-window methods below only forward
		/// their arguments to this one instance.
		/// </summary>
		private readonly IPrintView _printView = new PrintViewCOMImplementation();
		/// <summary>
		/// _popupMenus keeps every menu this component has created, including those of buttons
		/// since replaced, so the Ribbon setter and Dispose reach them all; _menus maps only the
		/// buttons attached now to their menu.
		/// </summary>
		private readonly List<OpPopupMenu> _popupMenus = new List<OpPopupMenu>();
		private readonly Dictionary<OpRibbonButton, OpPopupMenu> _menus = new Dictionary<OpRibbonButton, OpPopupMenu>();
		private IPrintingPresenter _presenter;
		private OpRibbon _ribbon;
		private OpRibbonButton _printButton;
		private OpRibbonButton _previewButton;
		private OpRibbonButton _mailButton;
		private OpRibbonButton _toolButton;
		private OpRibbonButton _smsButton;
		private IContextualView _parentCtx;
		private CallManager _callManager;
		/// <summary>
		/// Exposed as SelectedPrintoutType and set from the button before every Refresh,
		/// ShowPrintouts, run and configuration call, so it names the kind of the last button used;
		/// the SMS paths set it to Sms.
		/// </summary>
		private RodzajWydruku _selectedPrintoutType = RodzajWydruku.RegularnyWydruk;
		private PrintingModes _mode = PrintingModes.Print;
		/// <summary>
		/// False makes IsActive false and stops RunPrintout, so clicks, drop-downs and menu items
		/// do nothing.
		/// </summary>
		private bool _enabled = true;

		#endregion

		#region Events (IPrintingView)

		public event EventHandler<ShowSmsTemplatesEventArgs> ShowSmsTemplates;
		public event EventHandler AfterSmsTemplatesConfig;
		public event EventHandler<ShowPrintoutsEventArgs> ShowPrintouts;
		public event EventHandler<CheckPrintoutSelectionsEventArgs> CheckPrintoutSelections;
		public event EventHandler<BeforeInvokePrintoutEventArgs> BeforeInvokePrintout;
		public event EventHandler<InvokePrintoutEventArgs> InvokePrintout;
		public event EventHandler<PrintoutsContextEventArgs> InvokeNewSms;
		public event EventHandler<PrintoutEventArgs> AfterSmsEdited;
		public event EventHandler<PrintoutsContextEventArgs> BeforePrintoutsExport;
		public event EventHandler<PrintoutsContextEventArgs> InvokePrintoursConfig;
		public event EventHandler<PrintoutsContextEventArgs> InvokePrintoursGenRapList;
		public event EventHandler AfterPrintoursGenRapList;
		public event EventHandler AfterPrintoursConfig;

		#endregion

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// Printing modes of the host screen (OpRibbonForm.SupportPrinting).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PrintingModes Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		/// <summary>
		/// Prints the screen itself (PrintingModes.CurrentView); its buttons are placed on the ribbon by
		/// the component itself.
		/// </summary>
		[DefaultValue(null)]
		public OpCurrentViewPrinting CurrentViewPrinting { get; set; }

		[DefaultValue(null)]
		public OpRibbonButton PrintButtonItem
		{
			get { return _printButton; }
			// Every button setter goes through AttachButton, which unhooks the previous button and
			// gives the new one its own drop-down menu; assigning null only detaches.
			set { _printButton = AttachButton(_printButton, value); }
		}

		[DefaultValue(null)]
		public OpRibbonButton PreviewButtonItem
		{
			get { return _previewButton; }
			set { _previewButton = AttachButton(_previewButton, value); }
		}

		[DefaultValue(null)]
		public OpRibbonButton MailButtonItem
		{
			get { return _mailButton; }
			set { _mailButton = AttachButton(_mailButton, value); }
		}

		[DefaultValue(null)]
		public OpRibbonButton ToolButtonItem
		{
			get { return _toolButton; }
			set { _toolButton = AttachButton(_toolButton, value); }
		}

		[DefaultValue(null)]
		public OpRibbonButton SmsButtonItem
		{
			get { return _smsButton; }
			set { _smsButton = AttachButton(_smsButton, value); }
		}

		[DefaultValue(null), Browsable(false)]
		public OpRibbon Ribbon
		{
			get { return _ribbon; }
			set
			{
				// Passed on to every menu created so far; menus created later take the current
				// value when AttachButton builds them.
				_ribbon = value;
				foreach (OpPopupMenu menu in _popupMenus)
					menu.Ribbon = value;
			}
		}

		public override ISite Site
		{
			get { return base.Site; }
			set
			{
				base.Site = value;
				// Siting the component looks up its container control, whose setter below takes
				// the parent context and registers the component.
				ContainerControl = ContainerControlFinder.GetContainerControl(value);
			}
		}

		public override ContainerControl ContainerControl
		{
			get { return base.ContainerControl; }
			set
			{
				base.ContainerControl = value;
				// The container becomes the parent context only when it implements
				// IContextualView; ContextId then comes from it, and is 1 otherwise.
				_parentCtx = value as IContextualView;
				if (value is ICanSupportInitializeView)
					((ICanSupportInitializeView)value).Register(this);
			}
		}

		protected OpForm Form
		{
			// Null when there is no container or its form is not an OpForm; modal views, the SMS
			// form, the CallManager and serial e-mail all take this form.
			get { return ContainerControl == null ? null : ContainerControl.FindForm() as OpForm; }
		}

		/// <summary>
		/// CDN_APLIKACJA of the screen's printouts; empty until a presenter is attached.
		/// </summary>
		[Browsable(false)]
		public string PrintoutApplicationName
		{
			get { return _presenter == null ? string.Empty : _presenter.PrintoutApplicationName; }
		}

		[Browsable(false)]
		public int ContextId
		{
			get { return _parentCtx == null ? 1 : _parentCtx.ContextId; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICallManager CallManager
		{
			get
			{
				// Built at most once, on the first read with a form available outside design mode;
				// until then the getter returns null, and Dispose releases it only if it was
				// built.
				if (_callManager == null && !DesignModeCheck.DesignMode && Form != null)
					_callManager = new CallManager(Form.ViewManager, Form);
				return _callManager;
			}
		}

		[Browsable(false)]
		public RodzajWydruku SelectedPrintoutType
		{
			get { return _selectedPrintoutType; }
		}

		[DefaultValue(false)]
		public bool MailSerialSendingAccessible { get; set; }

		[DefaultValue(false)]
		public bool MailSerialSendingRepresentativeAccessible { get; set; }

		[DefaultValue(PodmiotType.None)]
		public PodmiotType MailSerialSendingPodmiotType { get; set; }

		/// <summary>
		/// The screen's records are employees: its serial e-mail goes to employees.
		/// </summary>
		[Browsable(false)]
		public bool ConcernsEmployeeView
		{
			get { return MailSerialSendingPodmiotType == PodmiotType.Pracownik; }
		}

		#endregion

		#region IPrintingView methods

		public void AtatchPresenter(IPrintingPresenter presenter)
		{
			// Until this is called, IsActive and CanStartMailSerialSend are false and
			// PrintoutApplicationName is empty, so the buttons do nothing.
			_presenter = presenter;
		}

		public void ShowPrintoutSaveAutoTest(InvokePrintoutEventArgs args)
		{
			IZapisNagranegoAutoTestuWydrukuView view = (IZapisNagranegoAutoTestuWydrukuView)Context.ViewManager.CreateView(ViewId.ZapisNagranegoAutoTestuWydrukuView);
			// The recorded test XML from the run's arguments goes to the save view before that
			// view is shown modally over the host form.
			view.NagranyAutoTest = args.autoTestXmlDocument;
			Context.ViewManager.ShowModal(Form, (OpForm)view);
		}

		public void ShowSmsEditForm(int smsTemplateId, PrintoutEventArgs smsArgs)
		{
			SmsFromContext sms = new SmsFromContext(Form);
			// Re-raises the SMS form's event as this component's own, with this component as
			// sender and the form's event arguments unchanged.
			sms.AfterSmsEdited += (sender, e) => AfterSmsEdited?.Invoke(this, e);
			sms.ShowSmsEditForm(smsTemplateId, smsArgs);
		}

		public void RefreshProcedure(bool fullRefresh)
		{
			if (_presenter != null)
				_presenter.RefreshProcedure(fullRefresh);
		}

		public void Init(IInitializer initializer)
		{
			// The cast selects the IPrintingView overload of Init.
			initializer.Init((IPrintingView)this);
		}

		#endregion

		#region IPrintView (engine windows: Crystal/XML editors and previews)

		public void ShowCrystalEditor(string fSpec)
		{
			_printView.ShowCrystalEditor(fSpec);
		}

		public void ShowCrystalPreview_NET(Wydruk printOut, object reportDocument)
		{
			_printView.ShowCrystalPreview_NET(printOut, reportDocument);
		}

		public void ShowXMLEditor(string fSpec)
		{
			_printView.ShowXMLEditor(fSpec);
		}

		public void ShowXMLPreview(string fSpec)
		{
			_printView.ShowXMLPreview(fSpec);
		}

		#endregion

		#region IAutomaticFunctionRunner

		// The printouts of this tree carry no mark of which additional functions run by themselves at
		// opening or around saving, so none runs: each call reports that nothing ran.
		public bool RunAutomaticFunctionOnStart()
		{
			return false;
		}

		public bool RunAutomaticFunctionBeforeSave(out bool cancelSave)
		{
			cancelSave = false;
			return false;
		}

		public bool RunAutomaticFunctionAfterSave()
		{
			return false;
		}

		#endregion

		#region Serial e-mail

		/// <summary>
		/// Serial e-mail needs a presenter and an operator allowed to send e-mail.
		/// </summary>
		public bool CanStartMailSerialSend()
		{
			// Evaluated left to right, so LoginData is read only when a presenter exists and
			// CanSendMail is called only when LoginData is set.
			return _presenter != null && OptimaContext.Instance.LoginData != null && OptimaContext.Instance.LoginData.CanSendMail();
		}

		/// <summary>
		/// Sends the serial e-mail to the records selected on the host list: personalized (one message
		/// each) or shared, to the records themselves, to their representatives, or to both.
		/// </summary>
		public void RunPrintp(MailSerialSendMode personalization, MailSerialSendMode recipients)
		{
			OpListForm list = Form as OpListForm;
			if (list == null || !CanStartMailSerialSend())
				return;

			// Example: recipients MailSerialSend gives records true and representatives false,
			// MergeMailSerialSend the reverse, and any other value both true; messages are
			// personalized only when personalization is MailmergeSeria.
			bool sendRecords = recipients != MailSerialSendMode.MergeMailSerialSend;
			bool sendRepresentatives = recipients != MailSerialSendMode.MailSerialSend;
			// The selected keys are copied into a new list, and the presenter's dynamic variables
			// go to the sender with them.
			MailSerialSender sender = new MailSerialSender(OptimaContext.Instance, ProcedureId, MailSerialSendingPodmiotType,
				new List<object>(list.SelectedItemsKeys), _presenter.ZmienneDyn,
				personalization == MailSerialSendMode.MailmergeSeria, sendRecords, sendRepresentatives);
			sender.Send();
		}

		#endregion

		#region Menus

		private OpRibbonButton AttachButton(OpRibbonButton oldButton, OpRibbonButton button)
		{
			if (oldButton != null)
			{
				// The old drop-down is cleared only while it still holds the menu this component
				// gave it; the old menu stays in _popupMenus and is disposed only with the
				// component.
				OpPopupMenu oldMenu;
				if (_menus.TryGetValue(oldButton, out oldMenu) && oldButton.DropDownControl == oldMenu)
					oldButton.DropDownControl = null;
				_menus.Remove(oldButton);
				oldButton.ItemClick -= OnMainButtonClick;
				oldButton.DropDownPopup -= OnDropDownPopup;
			}
			if (button != null)
			{
				// A new menu on every attach: assigning the same button again unhooks and rehooks
				// its handlers, so each is attached once, and its earlier menu is left only in
				// _popupMenus.
				OpPopupMenu menu = new OpPopupMenu();
				menu.Ribbon = _ribbon;
				_popupMenus.Add(menu);
				_menus[button] = menu;
				button.DropDownControl = menu;
				button.ItemClick += OnMainButtonClick;
				button.DropDownPopup += OnDropDownPopup;
			}
			return button;
		}

		private bool IsActive
		{
			// Drop-downs and main-button clicks check this; menu items call RunPrintout directly,
			// which checks only _enabled.
			get { return _enabled && _presenter != null && !DesignModeCheck.DesignMode; }
		}

		private RodzajWydruku KindOf(OpRibbonButton button)
		{
			// Tools list additional functions and SMS lists SMS templates; print, preview, e-mail
			// and any other button list regular printouts.
			if (button == _toolButton)
				return RodzajWydruku.FunkcjaDodatkowa;
			return button == _smsButton ? RodzajWydruku.Sms : RodzajWydruku.RegularnyWydruk;
		}

		/// <summary>
		/// Print runs on the printout's own device unless the configuration forces the preview;
		/// preview and e-mail buttons use their device; tools run on their own device.
		/// </summary>
		private UrzadzenieWydrukuTyp DeviceOf(OpRibbonButton button, Wydruk printout)
		{
			// Checked in this order, so preview and e-mail always win; a tool button and an
			// unforced print use the printout's DomyslnyTypUrzadzenia.
			if (button == _previewButton)
				return UrzadzenieWydrukuTyp.Podglad;
			if (button == _mailButton)
				return UrzadzenieWydrukuTyp.EMail;
			if (button == _printButton && _presenter.WymuszajDomyslniePodglad)
				return UrzadzenieWydrukuTyp.Podglad;
			return printout.DomyslnyTypUrzadzenia;
		}

		private ShowPrintoutsEventArgs AskPrintouts(OpRibbonButton button)
		{
			_selectedPrintoutType = KindOf(button);
			// The kind is set and the presenter refreshed before ShowPrintouts, whose handlers
			// fill the empty list in args for that kind; preview tells them whether the preview
			// button asked.
			_presenter.Refresh();
			ShowPrintoutsEventArgs args = new ShowPrintoutsEventArgs(new List<PodlaczenieZestawuWydrukow>());
			args.preview = button == _previewButton;
			ShowPrintouts?.Invoke(this, args);
			return args;
		}

		private void OnDropDownPopup(object sender, EventArgs e)
		{
			OpRibbonButton button = sender as OpRibbonButton;
			if (button == null || !IsActive)
				return;
			// The indexer cannot miss: this handler is hooked only on buttons that AttachButton
			// also put in _menus, and both are undone together.
			OpPopupMenu menu = _menus[button];
			// Rebuilt from scratch on every opening, between BeginUpdate and EndUpdate so the menu
			// is redrawn once.
			menu.BeginUpdate();
			menu.ClearLinksAndItems();
			if (button == _smsButton)
				FillSmsMenu(menu);
			else
				FillPrintoutsMenu(menu, button);
			menu.EndUpdate();
		}

		private void FillPrintoutsMenu(OpPopupMenu menu, OpRibbonButton button)
		{
			ShowPrintoutsEventArgs args = AskPrintouts(button);
			foreach (PodlaczenieZestawuWydrukow link in args.PrintoutsCollectionLinks)
			{
				// One submenu per linked printout set, captioned with the set's name and holding
				// that set's printouts.
				BarSubItem setItem = new BarSubItem() { Caption = link.ZestawWydrukow.Nazwa };
				menu.AddItem(setItem);
				foreach (PodlaczenieWydruku printoutLink in link.ZestawWydrukow.PodlaczeniaWydrukow)
				{
					Wydruk printout = printoutLink.Wydruk;
					OpRibbonButton item = new OpRibbonButton();
					// User printouts show (U) after the name; standard ones show the name alone.
					item.Caption = printout.Standardowy ? printout.Nazwa : printout.Nazwa + " (U)";
					item.CausesValidation = !(Form is IEditView);
					// Captures this button and this loop's printout, so each item runs its own
					// printout on the device chosen by the button that opened the menu.
					item.ItemClick += (s, ea) => RunPrintout(button, printout);
					// The default is matched by printout and set together, so the same printout
					// listed in another set stays unchecked; example: default printout 12 in set 3
					// checks only the item under set 3.
					if (args.DefaultPrintout != null && printout.ID == args.DefaultPrintout.ID
						&& link.ZestawWydrukow.ID == args.DefaultPrintoutCollectionID)
					{
						item.ButtonStyle = BarButtonStyle.Check;
						item.Down = true;
						menu.DefaultItem = item;
					}
					setItem.AddItem(item);
				}
			}

			// Configuration always starts a new group at the end; the report generator follows it
			// for every button but tools.
			OpRibbonButton config = new OpRibbonButton() { Caption = OpPrintingResources.Configuration };
			config.ItemClick += (s, ea) => ShowConfiguration(button);
			menu.AddItem(config).BeginGroup = true;
			if (button != _toolButton)
			{
				OpRibbonButton genRap = new OpRibbonButton() { Caption = OpPrintingResources.ReportGenerator };
				genRap.ItemClick += (s, ea) => ShowReportGenerator(button);
				menu.AddItem(genRap);
			}
		}

		private void FillSmsMenu(OpPopupMenu menu)
		{
			// Unlike the printouts path there is no presenter Refresh here; the ShowSmsTemplates
			// handlers fill TemplatesList and DefaultTemplateId.
			_selectedPrintoutType = RodzajWydruku.Sms;
			ShowSmsTemplatesEventArgs args = new ShowSmsTemplatesEventArgs();
			ShowSmsTemplates?.Invoke(this, args);
			foreach (EMailTemplateLink link in args.TemplatesList)
			{
				// Copied to a local so each item's lambda keeps its own template id.
				int templateId = link.Template.ID;
				OpRibbonButton item = new OpRibbonButton() { Caption = link.Template.Name };
				item.ItemClick += (s, ea) => NewSms(templateId);
				if (templateId == args.DefaultTemplateId)
				{
					item.ButtonStyle = BarButtonStyle.Check;
					item.Down = true;
					menu.DefaultItem = item;
				}
				menu.AddItem(item);
			}

			OpRibbonButton config = new OpRibbonButton() { Caption = OpPrintingResources.SmsTemplatesConfiguration };
			config.ItemClick += (s, ea) => ShowSmsTemplatesConfiguration();
			menu.AddItem(config).BeginGroup = true;
		}

		/// <summary>
		/// A click on the button itself runs the default printout (the default template for SMS).
		/// </summary>
		private void OnMainButtonClick(object sender, ItemClickEventArgs e)
		{
			OpRibbonButton button = e.Item as OpRibbonButton;
			if (button == null || !IsActive)
				return;
			if (button == _smsButton)
			{
				// The SMS button skips the template list and opens a new SMS with the presenter's
				// default template id.
				_selectedPrintoutType = RodzajWydruku.Sms;
				NewSms(_presenter.DefaultSmsTemplateId);
				return;
			}
			ShowPrintoutsEventArgs args = AskPrintouts(button);
			// Nothing runs when the handlers return no default printout.
			if (args.DefaultPrintout != null)
				RunPrintout(button, args.DefaultPrintout);
		}

		#endregion

		#region Running

		private void RunPrintout(OpRibbonButton button, Wydruk printout)
		{
			// Checked here because menu items call this directly, without going through IsActive.
			if (!_enabled)
				return;
			_selectedPrintoutType = KindOf(button);
			UrzadzenieWydruku device = new UrzadzenieWydruku(DeviceOf(button, printout));
			// The context stays the default Printout; a handler setting Cancel ends the run here,
			// before InvokePrintout is raised.
			BeforeInvokePrintoutEventArgs before = new BeforeInvokePrintoutEventArgs(printout, device);
			BeforeInvokePrintout?.Invoke(this, before);
			if (before.Cancel)
				return;
			// Carries this component, the printout, the device picked by DeviceOf and ProcedureId.
			InvokePrintout?.Invoke(this, new InvokePrintoutEventArgs(this, printout, device, ProcedureId));
		}

		private void NewSms(int templateId)
		{
			PrintoutsContextEventArgs args = new PrintoutsContextEventArgs(this);
			args.SmsTemplateId = templateId;
			InvokeNewSms?.Invoke(this, args);
		}

		private void ShowConfiguration(OpRibbonButton button)
		{
			_selectedPrintoutType = KindOf(button);
			PrintoutsContextEventArgs args = new PrintoutsContextEventArgs(this);
			InvokePrintoursConfig?.Invoke(this, args);
			// A handler may cancel before the configuration view is created; the report generator
			// below works the same way.
			if (args.Cancel)
				return;
			KonfiguracjaWydrukowView view = new KonfiguracjaWydrukowView(Context, args, this);
			view.ViewClosed += (s, e) => AfterPrintoursConfig?.Invoke(this, EventArgs.Empty);
			Context.ViewManager.ShowModal(Form, view);
		}

		private void ShowReportGenerator(OpRibbonButton button)
		{
			_selectedPrintoutType = KindOf(button);
			PrintoutsContextEventArgs args = new PrintoutsContextEventArgs(this);
			InvokePrintoursGenRapList?.Invoke(this, args);
			if (args.Cancel)
				return;
			GeneratorRaportowView view = new GeneratorRaportowView(Context, args, this);
			view.ViewClosed += (s, e) => AfterPrintoursGenRapList?.Invoke(this, EventArgs.Empty);
			Context.ViewManager.ShowModal(Form, view);
		}

		private void ShowSmsTemplatesConfiguration()
		{
			PrintoutsContextEventArgs args = new PrintoutsContextEventArgs(this);
			// No event precedes this view, so nothing can cancel it; AfterSmsTemplatesConfig fires
			// when it closes.
			ListaSzablonowMailView view = new ListaSzablonowMailView(Context, args, TemplateType.SmsTemplate);
			view.ViewClosed += (s, e) => AfterSmsTemplatesConfig?.Invoke(this, EventArgs.Empty);
			Context.ViewManager.ShowModal(Form, view);
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Nulling through the properties runs AttachButton for each button, unhooking
				// click and drop-down handlers and clearing the drop-downs before the menus are
				// disposed below.
				PrintButtonItem = PreviewButtonItem = MailButtonItem = ToolButtonItem = SmsButtonItem = null;
				foreach (OpPopupMenu menu in _popupMenus)
				{
					menu.ClearLinksAndItems();
					menu.Dispose();
				}
				_popupMenus.Clear();
				if (_callManager != null)
					_callManager.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
