/*
 * Printing presenter contract: an event for setting printout parameters and before and after
 * events around invoking a printout. It offers full or procedure refresh and a settable script
 * runner initializer. Read-only values include WymuszajDomyslniePodglad, the printout application
 * name, the default SMS template id and the dynamic variables by name.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters.Wydruki
{
	public interface IPrintingPresenter : IPresenter
	{
		bool WymuszajDomyslniePodglad { get; }

		event EventHandler<SetPrintoutsParametersEventArgs> SetPrintoutsParameters;
		event EventHandler<PrintoutEventArgs> BeforeInvokePrintout;
		event EventHandler<PrintoutEventArgs> AfterInvokePrintout;

		void Refresh();

		IScriptRunnerInitializer ScriptRunnerInitializer { get; set; }

		void RefreshProcedure(bool fullRefresh);

		string PrintoutApplicationName { get; }

		int DefaultSmsTemplateId { get; }

		IDictionary<string, DynamicVariable> ZmienneDyn { get; }
	}
}
