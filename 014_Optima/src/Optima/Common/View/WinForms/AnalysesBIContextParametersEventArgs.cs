// AnalysesBIContextParametersEventArgs: missing from the first commit; written from its callers.
// OpAnalysesBI raises GetContextParameters with it before running a BI report, and the forms
// (OpRibbonForm, OpListForm, OpEditForm) fill ContextParameters from their current item.
using System;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms
{
	public class AnalysesBIContextParametersEventArgs : EventArgs
	{
		/// <summary>
		/// Parameters passed to the report; null when no handler sets them.
		/// </summary>
		public List<string> ContextParameters { get; set; }
	}
}
