/*
 * Analyses presenter contract: an event for setting parameters, before and after events around
 * invoking an analysis, full or procedure refresh, and its OptimaContext.
 */
using System;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Analizy {
	public interface IAnalysesPresenter {
		event EventHandler<SetAnalysesParametersEventArgs> SetAnalysesParameters;
		event EventHandler<AnalysisEventArgs> BeforeInvokeAnalysis;
		event EventHandler<AnalysisEventArgs> AfterInvokeAnalysis;

		void Refresh();
		void RefreshProcedure(bool fullRefresh);

		OptimaContext Context { get; }
	}
}
