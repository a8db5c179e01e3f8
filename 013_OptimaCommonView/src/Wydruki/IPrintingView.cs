/*
 * Printing view contract joined to an IPrintingPresenter through AtatchPresenter. Its events cover
 * SMS templates, printout lists, selection checks, printout invocation, new SMS, export, and
 * configuration and report generator lists with after-events. Properties expose a call manager,
 * the selected RodzajWydruku, mail serial-sending settings and whether an employee view is
 * concerned.
 */
using System;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters.Wydruki;

namespace Optima.Common.View.Wydruki {
	public interface IPrintingView : IPrintView, IAnalysesAndPrintingViewBase {
		ICallManager CallManager { get; }
		event EventHandler<ShowSmsTemplatesEventArgs> ShowSmsTemplates;
		event EventHandler AfterSmsTemplatesConfig;
		event EventHandler<ShowPrintoutsEventArgs> ShowPrintouts;
		event EventHandler<CheckPrintoutSelectionsEventArgs> CheckPrintoutSelections;
		/// <summary>
		/// BeforeInvokePrintout and InvokePrintout use different args types, so handlers of one
		/// cannot read the other's data.
		/// </summary>
		event EventHandler<BeforeInvokePrintoutEventArgs> BeforeInvokePrintout;
		event EventHandler<InvokePrintoutEventArgs> InvokePrintout;
		event EventHandler<PrintoutsContextEventArgs> InvokeNewSms;
		event EventHandler<PrintoutEventArgs> AfterSmsEdited;
		event EventHandler<PrintoutsContextEventArgs> BeforePrintoutsExport;
		event EventHandler<PrintoutsContextEventArgs> InvokePrintoursConfig;
		event EventHandler<PrintoutsContextEventArgs> InvokePrintoursGenRapList;
		event EventHandler AfterPrintoursGenRapList;
		event EventHandler AfterPrintoursConfig;

		void AtatchPresenter(IPrintingPresenter presenter);

		RodzajWydruku SelectedPrintoutType { get; }

		/// <summary>
		/// These three settable properties together configure mail serial sending, ending with its
		/// PodmiotType.
		/// </summary>
		bool MailSerialSendingAccessible { get; set; }

		bool MailSerialSendingRepresentativeAccessible { get; set; }

		PodmiotType MailSerialSendingPodmiotType { get; set; }

		/// <summary>
		/// Takes the same InvokePrintoutEventArgs type the InvokePrintout event carries.
		/// </summary>
		void ShowPrintoutSaveAutoTest(InvokePrintoutEventArgs args);

		/// <summary>
		/// Takes a template id and the PrintoutEventArgs type also carried by AfterSmsEdited.
		/// </summary>
		void ShowSmsEditForm(int smsTemplateId, PrintoutEventArgs smsArgs);

		bool ConcernsEmployeeView { get; }
	}
}
