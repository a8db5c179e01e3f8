/*
 * Cancelable event data given to SetAnalysesParameters handlers. It holds the shared ManagerAnaliz
 * and the AnalysisContext, and the constructor computes the warning flag once.
 */
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Presenters.Analizy
{
    public class SetAnalysesParametersEventArgs : CancelEventArgs
    {
        private readonly ManagerAnaliz manager;
        private readonly AnalysisContext context;
        private readonly bool showWarning;

        public SetAnalysesParametersEventArgs(ManagerAnaliz manager, AnalysisContext context)
        {
            this.manager = manager;
            this.context = context;
            // The edited data is saved first only for running or configuring, not for plain list display.
            this.showWarning = context.In(AnalysisContext.Analysis, AnalysisContext.Config);
        }

        public ManagerAnaliz Manager { get { return manager; } }

        /// <summary>
        /// Internal, so only this assembly reads it. Of the three contexts AnalysesPresenter
        /// passes, Analysis and Config yield true and ListAnalysis yields false.
        /// </summary>
        internal bool ShouldSaveBeforeAnalysis { get { return showWarning; } }

        public AnalysisContext Context { get { return context; } }
    }
}
