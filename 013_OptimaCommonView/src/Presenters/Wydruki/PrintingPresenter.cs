/*
 * Connects a printing view to two printout managers: one for the Druk kind and one for Narzedzia,
 * chosen per call from the view's selected printout type. Each view event handler follows the same
 * path. It picks the manager and resets its dynamic variables, then lets subscribers fill
 * parameters or cancel through SetPrintoutsParameters. It then raises BeforeInvokePrintout, does
 * the work, and raises AfterInvokePrintout, which can close the view. The config and report-list
 * handlers store their event args in a shared field, and the matching After handlers raise
 * AfterInvokePrintout with that same object, so each After event depends on its Invoke event
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Xml.XPath;
using log4net;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.Wydruki;
using System.Collections;
using Optima.Common.Extensions;
using System.Linq;

namespace Optima.Common.View.Presenters.Wydruki
{
	public class PrintingPresenter : Presenter<IPrintingView>, IPrintingPresenter
	{
		/// <summary>
		/// Manager for the Druk kind, built over the cached Printouts collection;
		/// PrintoutApplicationName always reads from it, whatever the selection.
		/// </summary>
		private readonly ManagerWydrukow managerWydrukow;
		/// <summary>
		/// Manager for the Narzedzia kind, built over the cached Tools collection; used for every
		/// selected type other than RegularnyWydruk.
		/// </summary>
		private readonly ManagerWydrukow managerWydrukow_Narzedzia;
		/// <summary>
		/// SMS template repository; its cache is cleared when the view reports that template
		/// configuration has finished.
		/// </summary>
		private readonly EMailTemplatesRepository emailTemplateRepo = new EMailTemplatesRepository(TemplateType.SmsTemplate);
		/// <summary>
		/// Handed to InitManager on the view's event args, so it must be assigned before the view
		/// raises those events.
		/// </summary>
		private IScriptRunnerInitializer scriptRunnerInitializer;
		/// <summary>
		/// Written by InvokePrintoursConfig and InvokePrintoursGenRapList only when not cancelled,
		/// and read by the matching After handlers; otherwise it keeps the args from the last such
		/// run.
		/// </summary>
		private PrintoutEventArgs printoutEventArgs;

		private static readonly ILog log = LogManager.GetLogger(typeof(PrintingPresenter));

		/// <summary>
		/// Reset before each printout run and read after sending, to decide whether to show the
		/// accident email message.
		/// </summary>
		private bool printoutHasEmailBody = false;



		/// <summary>
		/// Konstruktor obiektu klasy PrintingPresenter.
		/// </summary>
		/// <param name="view">Widok zarządzany przez prezenter.</param>
		public PrintingPresenter(IPrintingView view)
			: base(view)
		{
			// Both managers get the same procedure and context ids; ContextId is copied again from
			// the view before most uses, because it can change after construction.
			var procID = view.ProcedureId;
			var kontID = view.ContextId;
			managerWydrukow = new ManagerWydrukow(procID, kontID, RodzajeWydrukow.Druk, Context.PrintoutsCache.Printouts);
			managerWydrukow_Narzedzia = new ManagerWydrukow(procID, kontID, RodzajeWydrukow.Narzedzia, Context.PrintoutsCache.Tools);

			view.CheckPrintoutSelections += this.CheckPrintoutSelections;

			view.BeforePrintoutsExport += this.BeforePrintoutsExport;
			view.BeforeInvokePrintout += this.OnViewBeforeInvokePrintout;
			view.InvokePrintout += this.InvokePrintout;

			view.InvokeNewSms += this.InvokeNewSms;
			view.AfterSmsEdited += this.AfterSmsEdited;

			view.ShowPrintouts += this.ShowPrintouts;

			view.ShowSmsTemplates += this.ShowSmsTemplates;

			view.InvokePrintoursConfig += this.InvokePrintoursConfig;
			view.InvokePrintoursGenRapList += this.InvokePrintoursGenRapList;

			view.AfterPrintoursConfig += this.AfterPrintoursConfig;
			view.AfterPrintoursGenRapList += this.AfterPrintoursGenRapList;

			view.AfterSmsTemplatesConfig += this.AfterSmsTemplatesConfig;
		}

		private ManagerWydrukow getPrintoutManager()
		{
			// Any type other than RegularnyWydruk (for example FunkcjaDodatkowa or Sms) selects
			// the Narzedzia manager.
			if (this.View.SelectedPrintoutType != RodzajWydruku.RegularnyWydruk)
				return managerWydrukow_Narzedzia;
			else
				return managerWydrukow;
		}

		/// <summary>
		/// Reads the variables of the manager chosen by the current selection, so the result
		/// changes when the view's selected type changes.
		/// </summary>
		public IDictionary<string, DynamicVariable> ZmienneDyn
		{
			get
			{
				return getPrintoutManager().ZmienneDynamiczne;
			}
		}

		public event EventHandler<SetPrintoutsParametersEventArgs> SetPrintoutsParameters;

		public event EventHandler<PrintoutEventArgs> BeforeInvokePrintout;

		public event EventHandler<PrintoutEventArgs> AfterInvokePrintout;

		public void Refresh()
		{
			// Refreshes only the manager for the current selection.
			getPrintoutManager().Refresh();
		}

		public IScriptRunnerInitializer ScriptRunnerInitializer
		{
			get { return this.scriptRunnerInitializer; }
			set { this.scriptRunnerInitializer = value; }
		}

		public void RefreshProcedure(bool fullRefresh)
		{
			// A full refresh empties the shared printouts cache for all procedures; otherwise each
			// manager drops only its own cache node.
			if (fullRefresh)
				Context.PrintoutsCache.Clear();
			else
			{
				managerWydrukow.ClearCacheNode();
				managerWydrukow_Narzedzia.ClearCacheNode();
			}
		}

		public bool WymuszajDomyslniePodglad
		{
			get
			{
				return Context.ConfigAccess.GetBoolValue("WymuszajDomyslniePodglad");
			}
		}

		public string PrintoutApplicationName
		{
			get
			{
				// Indexing throws if CDN_APLIKACJA is missing, and the cast throws if its value is
				// not a string.
				var result = this.managerWydrukow.ZmienneDynamiczne["CDN_APLIKACJA"].Value;
				return (string)result;
			}
		}

		#region BeforePrintoutsExport

		private void BeforePrintoutsExport(object sender, PrintoutsContextEventArgs e)
		{
			var manager = getPrintoutManager();
			// Raises the before-event with no printout and the Config context; a Cancel set by
			// subscribers is not read back here.
			this.RaiseBeforeInvokePrintout(new PrintoutEventArgs(null, manager, new UrzadzenieWydruku(), RodzajeWydrukow_to_RodzajWydruku(e.PrintoutsKinds), PrintoutContext.Config, WydrukAutoAkcja.Brak));
		}

		#endregion

		#region InvokePrintoursConfig

		private void InvokePrintoursConfig(object sender, PrintoutsContextEventArgs e)
		{
			// Clears the whole cache so that the configuration window and the managers below start
			// from freshly loaded data.
			Context.PrintoutsCache.Clear();

			var manager = getPrintoutManager();
			var args = new SetPrintoutsParametersEventArgs(manager, View.SelectedPrintoutType, PrintoutContext.Config);
			OnSetPrintoutsParameters(args);

			// InitManager runs even when a subscriber cancels, so the view always receives an
			// initialised manager.
			e.InitManager(manager, scriptRunnerInitializer);

			e.Cancel = args.Cancel;
			if (!args.Cancel)
			{
				printoutEventArgs = new PrintoutEventArgs(null, manager, new UrzadzenieWydruku(), RodzajeWydrukow_to_RodzajWydruku(e.PrintoutsKinds), PrintoutContext.Config, WydrukAutoAkcja.Brak);
				this.RaiseBeforeInvokePrintout(printoutEventArgs);

				// Copies the key settings after BeforeInvokePrintout, so any values subscribers
				// set on the manager reach the view.
				e.KeysInConfigDB = printoutEventArgs.Manager.KluczeWBazieKonfig;
				e.KeyColumns = printoutEventArgs.Manager.KolumnyKlucza;
				e.KeysSQLExpresion = printoutEventArgs.Manager.ZapytanieOKlucze;

				// Either cancel source stops the view: the parameter stage or the before-event.
				e.Cancel = printoutEventArgs.Cancel;
			}
		}

		#endregion

		#region InvokePrintoursGenRapList

		/// <summary>
		/// Same sequence as InvokePrintoursConfig, but with the GenRapConfig context and without
		/// copying key settings to the event args.
		/// </summary>
		private void InvokePrintoursGenRapList(object sender, PrintoutsContextEventArgs eventArgs)
		{
			Context.PrintoutsCache.Clear();

			var manager = getPrintoutManager();
			var args = new SetPrintoutsParametersEventArgs(manager, View.SelectedPrintoutType, PrintoutContext.GenRapConfig);
			OnSetPrintoutsParameters(args);
			eventArgs.InitManager(manager, scriptRunnerInitializer);

			eventArgs.Cancel = args.Cancel;
			if (!args.Cancel)
			{
				printoutEventArgs = new PrintoutEventArgs(null, manager, new UrzadzenieWydruku(), RodzajeWydrukow_to_RodzajWydruku(eventArgs.PrintoutsKinds), PrintoutContext.GenRapConfig, WydrukAutoAkcja.Brak);
				this.RaiseBeforeInvokePrintout(printoutEventArgs);

				eventArgs.Cancel = printoutEventArgs.Cancel;
			}
		}

		#endregion

		#region AfterPrintoursConfig

		private void AfterPrintoursConfig(object sender, EventArgs eventArgs)
		{
			RaiseAfterInvokePrintout(printoutEventArgs);
		}

		#endregion

		#region AfterPrintoursGenRapList

		private void AfterPrintoursGenRapList(object sender, EventArgs eventArgs)
		{
			RaiseAfterInvokePrintout(printoutEventArgs);
		}

		#endregion

		#region ShowSmsTemplates

		private void ShowSmsTemplates(object sender, ShowSmsTemplatesEventArgs e)
		{
			// Collects template ids so that each template is added once; links for the current
			// procedure are added first, so they win over DNONet links. Example: if both nodes
			// link template 7, only the procedure's link is listed.
			var addedTemplateIds = new List<int>();
			foreach (var link in emailTemplateRepo.LoadProcedureNode(this.View.ProcedureId, true).TemplateLinks)
			{
				if (!addedTemplateIds.Contains(link.Template.ID))
				{
					addedTemplateIds.Add(link.Template.ID);
					e.TemplatesList.Add(link);
				}
			}
			// Adds DNONet template links after the procedure's own, skipping any id already taken.
			foreach (var link in emailTemplateRepo.LoadProcedureNode(ProcedureId.DNONet, true).TemplateLinks)
			{
				if (!addedTemplateIds.Contains(link.Template.ID))
				{
					addedTemplateIds.Add(link.Template.ID);
					e.TemplatesList.Add(link);
				}
			}
			// The default id comes from the current procedure only, never from DNONet.
			e.DefaultTemplateId = emailTemplateRepo.GetDefaultTemplateID(this.View.ProcedureId);
		}


		/// <summary>
		/// Zwraca domyślny szablon określony w definicjach szablonów dla procedury z której wywoływany jest słownik.
		/// </summary>
		public int DefaultSmsTemplateId
		{
			get
			{
				// Looked up again on each read rather than stored.
				return emailTemplateRepo.GetDefaultTemplateID(this.View.ProcedureId);
			}
		}

		#endregion

		#region AfterSmsTemplatesConfig

		private void AfterSmsTemplatesConfig(object sender, EventArgs e)
		{
			this.emailTemplateRepo.ClearCache();
		}

		#endregion

		#region ShowPrintouts

		private void ShowPrintouts(object sender, ShowPrintoutsEventArgs e)
		{
			var manager = getPrintoutManager();
			// Sets the context id before raising parameters, so subscribers and the collection
			// links below see the view's current context.
			SetWydrukiManagerContextId(manager);
			this.OnSetPrintoutsParameters(new SetPrintoutsParametersEventArgs(manager, View.SelectedPrintoutType, PrintoutContext.ListPrintouts));

			// Adds to the view's existing list without clearing it.
			foreach (var link in manager.PodlaczeniaZestawowWydrukow)
				e.PrintoutsCollectionLinks.Add(link);

			e.DefaultPrintout = manager.DomyslnyWydruk;
			e.DefaultPrintoutCollection = manager.DomyslnyZestaw;
		}

		#endregion

		#region SetWydrukiManagerContextId

		private void SetWydrukiManagerContextId(ManagerWydrukow managerWydrukow)
		{
			managerWydrukow.KontID = View.ContextId;
		}

		#endregion


		#region InvokeNewSms

		private void InvokeNewSms(object sender, PrintoutsContextEventArgs e)
		{
			Context.PrintoutsCache.Clear();

			var manager = getPrintoutManager();
			// The type is fixed to Sms for the parameters and the before-event, but the manager
			// still follows the view's selection.
			var args = new SetPrintoutsParametersEventArgs(manager, RodzajWydruku.Sms, PrintoutContext.Config);
			OnSetPrintoutsParameters(args);

			e.InitManager(manager, scriptRunnerInitializer);

			e.Cancel = args.Cancel;
			if (!args.Cancel)
			{
				var previewEventArgs = new PrintoutEventArgs(null, manager, new UrzadzenieWydruku(), RodzajWydruku.Sms, PrintoutContext.Config, WydrukAutoAkcja.Brak);
				this.RaiseBeforeInvokePrintout(previewEventArgs);

				if (!previewEventArgs.Cancel)
				{
					// The edit form opens only when neither stage cancelled; the after-event comes
					// later through AfterSmsEdited.
					this.View.ShowSmsEditForm(e.SmsTemplateId, previewEventArgs);
				}
			}
		}

		#endregion

		#region AfterSmsEdited

		private void AfterSmsEdited(object sender, PrintoutEventArgs e)
		{
			this.RaiseAfterInvokePrintout(e);
		}

		#endregion

		#region BeforeInvokePrintout

		private void OnViewBeforeInvokePrintout(object sender, BeforeInvokePrintoutEventArgs e)
		{
			// Checks mail-send permission for email devices before any parameter work, so a
			// refusal surfaces before subscribers run.
			if (e.Device != null && e.Device.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
				MailService.CheckCanSendMail(Context.LoginData);

			var manager = getPrintoutManager();
			SetWydrukiManagerContextId(manager);
			var args = new SetPrintoutsParametersEventArgs(manager, View.SelectedPrintoutType, e.PrintoutContext);
			OnSetPrintoutsParameters(args);
			// The cancel result is passed back to the view, but selection checking below still
			// runs.
			e.Cancel = args.Cancel;

			// Can throw, which aborts the view's invocation even when Cancel is false.
			CheckSelections(e.Printout);
		}

		#endregion

		#region CheckPrintoutSelections

		private void CheckPrintoutSelections(object sender, CheckPrintoutSelectionsEventArgs e)
		{
			CheckSelections(e.Printout);
		}

		/// <summary>
		/// Checks only apply when the manager holds no selections (null or empty); it loads the
		/// printout's complete data if needed, then throws when the printout's selection handling
		/// type is anything other than Brak. RegularnyWydruk printouts get one message, all other
		/// kinds another.
		/// </summary>
		private void CheckSelections(Wydruk wydruk)
		{
			var manager = getPrintoutManager();
			SetWydrukiManagerContextId(manager);
			if ((manager.Zaznaczenia == null) || (manager.Zaznaczenia.Count == 0))
			{
				if (!wydruk.DaneKompletneZaladowane)
					wydruk.LadujDaneKompletne(false);

				if (wydruk.TypObslugiZaznaczen != TypObslugiZaznaczenWydrukow.Brak)
				{
					if (wydruk.Rodzaj == RodzajWydruku.RegularnyWydruk)
						throw new OptimaMessageException(OptimaMessageId.DruknieObslugujeBrakZaznaczen);

					throw new OptimaMessageException(OptimaMessageId.FunkcjaDodatkowaObslugujeBrakZaznaczen);
				}
			}
		}

		#endregion

		#region InvokePrintout

		private void InvokePrintout(object sender, InvokePrintoutEventArgs e)
		{
			if (e.Device != null && e.Device.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
				MailService.CheckCanSendMail(Context.LoginData);

			var manager = getPrintoutManager();
			SetWydrukiManagerContextId(manager);
			// Selections are checked before parameters are reset and raised, so a missing
			// selection throws before subscribers run.
			CheckSelections(e.Printout);
			var printoutsParametersArgs = new SetPrintoutsParametersEventArgs(manager, View.SelectedPrintoutType, e.PrintoutContext);
			OnSetPrintoutsParameters(printoutsParametersArgs);

			if (!printoutsParametersArgs.Cancel)
			{
				// The manager is initialised and the window type copied only when parameters were
				// not cancelled.
				e.InitManager(manager, scriptRunnerInitializer);
				e.Printout.TypOkna = manager.TypOkna;
				// This local args object is separate from the field of the same name and is the
				// one later passed to AfterInvokePrintout.
				var printoutEventArgs = new PrintoutEventArgs(e.Printout, manager, e.Device, View.SelectedPrintoutType, PrintoutContext.Printout, e.autoAkcja);
				RaiseBeforeInvokePrintout(printoutEventArgs);
				if (!printoutEventArgs.Cancel)
				{
					// Key settings are copied from the manager after the before-event, so
					// subscriber changes apply to this printout.
					e.Printout.KluczeWBazieKonfig = printoutEventArgs.Manager.KluczeWBazieKonfig;
					e.Printout.KolumnyKlucza = printoutEventArgs.Manager.KolumnyKlucza;
					e.Printout.ZapytanieOKlucze = printoutEventArgs.Manager.ZapytanieOKlucze;

					// e.Device is dereferenced here, so an email or null check above does not
					// cover a null device on this path.
					log.InfoFormat("Wykonywanie {0} o nazwie {1} z zestawu {2} na urządzeniu {3} {4}",
						e.Printout.Rodzaj == RodzajWydruku.FunkcjaDodatkowa ? "funkcji dodatkowej " + (e.Printout.Standardowy ? "standardowej" : "użytkownika") : "wydruku " + (e.Printout.Standardowy ? "standardowego" : "użytkownika"),
						e.Printout.Nazwa,
						e.Printout.NazwaZestawu,
						e.Device.TypUrzadzenia,
						e.Device.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp ? UrzadzenieWydruku.NazwaFormatuEksportu(e.Device.ParametryUrzadzenia.ParametryPlikuEksp.Format) :
							String.Empty);
					// Picks the wait text from two flags: extra function versus printout, and
					// standard versus user.
					var waitData = String.Empty;
					if (e.Printout.Rodzaj == RodzajWydruku.FunkcjaDodatkowa)
					{
						if (e.Printout.Standardowy)
							waitData = Optima.Common.View.Properties.Wydruki_Resources.Wykonywanie_funkcji_dodatkowej_standardowej;
						else
							waitData = Optima.Common.View.Properties.Wydruki_Resources.Wykonywanie_funkcji_dodatkowej_użytkownika;
					}
					else
					{
						if (e.Printout.Standardowy)
							waitData = Optima.Common.View.Properties.Wydruki_Resources.Wykonywanie_wydruku_standardowego;
						else
							waitData = Optima.Common.View.Properties.Wydruki_Resources.Wykonywanie_wydruku_użytkownika;
					}
					// In recording mode, the printout is recorded into an XML document instead of
					// run, and the save dialog is shown; the email and accident steps are skipped.
					if (e.recordAutoTest)
					{
						Context.LogManager.StartOpenWait(waitData, () =>
						{
							e.autoTestXmlDocument = e.Printout.NagrajAutoTest(e.Device, manager.ZmienneDynamiczne, manager.Zaznaczenia, manager.SavePrintoutCopyManager, e.ScriptRunnerInitializer, View);
						});
						this.View.ShowPrintoutSaveAutoTest(e);
					}
					else
					{
						// Stops emails during Wykonaj; the prepared emails are sent afterwards by
						// WyslijPrzygotowaneEMaile, using the template procedure id from the
						// before-event args.
						if (e.Device.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
							e.Printout.NieWysylajEMaili = true;

						//Modul DNO GEN tym razem
						if (e.Printout.Rodzaj == RodzajWydruku.FunkcjaDodatkowa && e.Printout.TypOkna == WydrukTypOkna.DNO)
						{
							// For DNO extra functions, the edit mode and auto-action are stored as
							// integer runtime variables before execution.
							manager.UstawZmiennaDynamiczna("CDN_TrybEdycji", Convert.ToInt32(manager.TrybEdycji), DynamicVariableValueType.Integer, DynamicVariableValueRange.RuntimeOther);
							manager.UstawZmiennaDynamiczna("CDN_UruchomienieAutomatyczne", Convert.ToInt32(e.autoAkcja), DynamicVariableValueType.Integer, DynamicVariableValueRange.RuntimeOther);
						}

						printoutHasEmailBody = false;
						if (PrintoutCanBeAccidentLogged(e.Printout, e.Device, e.DynamicVariables))
						{
							// Set before the printout runs so the check after sending can see it.
							// It is set back to false before each printout.
							printoutHasEmailBody = true;
							Context.MessageShower.ShowMessage(OptimaMessageId.ObslugaWydrukuPasujeDoZdarzenWypadkowych);
						}

						Context.LogManager.StartOpenWait(waitData, () =>
						{
							e.Printout.Wykonaj(e.Device, manager.ZmienneDynamiczne, manager.Zaznaczenia, manager.SavePrintoutCopyManager, e.ScriptRunnerInitializer, View);
						});

						if (e.Device.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
							e.Printout.WyslijPrzygotowaneEMaile(printoutEventArgs.CommunicationTemplateProcId);

						// The message needs three things: an employee view, an email body flag set
						// above, and at least one employee code row with no printout password.
						if (View.ConcernsEmployeeView && printoutHasEmailBody && assigneeWithoutPasswordExists())
							Context.MessageShower.ShowMessage(OptimaMessageId.IdentityAccidentEmailSent);
					}
					// Raised for both recording and execution, but not when either cancel stage
					// stopped the run.
					RaiseAfterInvokePrintout(printoutEventArgs);
				}
			}
		}

		#endregion

		#region RaiseBeforeInvokePrintout

		private void RaiseBeforeInvokePrintout(PrintoutEventArgs e)
		{
			// Subscribers can set Cancel on the shared args, and callers read it after this
			// returns.
			if (BeforeInvokePrintout != null)
				BeforeInvokePrintout(this, e);
		}

		#endregion

		#region RaiseAfterInvokePrintout

		private void RaiseAfterInvokePrintout(PrintoutEventArgs e)
		{
			if (AfterInvokePrintout != null)
				AfterInvokePrintout(this, e);

			// Closes the view after subscribers run, only when there is a printout and it asks to
			// close; null printout args from config paths never close the view.
			if (e.Printout != null && e.Printout.ZamknijOknoPoWykonaniu)
				this.View.Close();
		}

		#endregion

		#region Event handlers

		#region OnSetPrintoutsParameters

		protected virtual void OnSetPrintoutsParameters(SetPrintoutsParametersEventArgs parameters)
		{
			// Dynamic variables are reset before subscribers are called, so values from an earlier
			// invocation do not carry into this one.
			parameters.Manager.ResetujZmienneDynamiczne();

			if (SetPrintoutsParameters != null)
				SetPrintoutsParameters(this, parameters);
		}

		#endregion

		#region RodzajeWydrukow_to_RodzajWydruku

		private RodzajWydruku RodzajeWydrukow_to_RodzajWydruku(RodzajeWydrukow rodzaj)
		{
			// Any value other than Narzedzia, including new ones, falls back to Druk.
			switch (rodzaj)
			{
				case RodzajeWydrukow.Druk:
					return RodzajWydruku.RegularnyWydruk;
				case RodzajeWydrukow.Narzedzia:
					return RodzajWydruku.FunkcjaDodatkowa;
				default:
					return RodzajWydruku.RegularnyWydruk;
			}
		}

		#endregion

		#endregion

		#region Print accident information routines

		/// <summary>
		/// Applies only to devices whose parameters include the PDF-with-password format. For those
		/// it returns true when any of these holds: the password is non-empty, the PESEL is
		/// non-empty, or the birth date year is after 1900. Failing those, it returns true for a
		/// cascading, non-merged printout on an employee view. Keys are looked up upper-cased.
		/// Example: an empty password with PESEL set gives true at the second check.
		/// </summary>
		private bool PrintoutCanBeAccidentLogged(Wydruk printout, UrzadzenieWydruku device, IDictionary<string, DynamicVariable> dynamicVariableDictionary)
		{
			bool peselSet = dynamicVariableDictionary.TryGetValue("PeselPracownika".ToUpper(), out DynamicVariable peselDV);
			bool dateOfBirthSet = dynamicVariableDictionary.TryGetValue("DataUrodzeniaPracownika".ToUpper(), out DynamicVariable dateOfBirthDV);
			bool passwordSet = dynamicVariableDictionary.TryGetValue("HasloPracownika".ToUpper(), out DynamicVariable passwordDV);

			if (device.ParametryUrzadzenia.HasPdfWithPasswordFormat())
			{
				if (passwordSet && !string.IsNullOrEmpty(passwordDV.Value.ToString()))
					return true;
				if (peselSet && !string.IsNullOrEmpty(peselDV.Value.ToString()))
					return true;
				if (dateOfBirthSet && dateOfBirthDV.DateTimeValue.Year > 1900)
					return true;
				return printout.Kaskadowy && !printout.LaczPDF && View.ConcernsEmployeeView;
			}
			// Any other device format never counts, whatever variables are set.
			return false;
		}

		/// <summary>
		/// Queried only after an email send from an employee view that matched the accident check.
		/// </summary>
		private bool assigneeWithoutPasswordExists()
		{
			const string noPasswordAssigneeExists = "IF EXISTS (SELECT TOP 1 * FROM CDN.PracKod WHERE COALESCE(Pra_HasloDoWydrukow, '') = '') SELECT 1 ELSE SELECT 0";
			// Returns true only when the query returns 1, that is, when at least one CDN.PracKod row
			// has an empty Pra_HasloDoWydrukow.
			return Context.Data.SqlUtils.GetSqlLong(noPasswordAssigneeExists, false) == 1;
		}

		#endregion
	}
}
