using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Presenters.Analizy
{
    /// <summary>
    /// Cancelable args that let subscribers fill the manager's dynamic variables before analyses
    /// are shown, run or configured.
    /// </summary>
    public class SetAnalysesParametersEventArgs : CancelEventArgs
    {
        private readonly ManagerAnaliz manager;
        private readonly AnalysisContext context;
        private readonly bool showWarning;

        public SetAnalysesParametersEventArgs(ManagerAnaliz manager, AnalysisContext context)
        {
            this.manager = manager;
            this.context = context;
            // Warnings apply only to running or configuring, not to plain list display.
            this.showWarning = context.In(AnalysisContext.Analysis, AnalysisContext.Config);
        }

        public ManagerAnaliz Manager { get { return manager; } }

        internal bool ShowWarning { get { return showWarning; } }

        public AnalysisContext Context { get { return context; } }
    }
}
