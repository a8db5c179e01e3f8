/*
 * Cancelable event data carrying an analysis, its ManagerAnaliz and the AnalysisContext, all fixed
 * at construction. AnalysesPresenter reads Cancel after raising it. On the configuration path it
 * passes null as the analysis, so Analysis may be null when Context is Config.
 */
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Presenters.Analizy
{
    public class AnalysisEventArgs : CancelEventArgs
    {
        private readonly Analiza analysis;
        private readonly ManagerAnaliz manager;
        private readonly AnalysisContext context;

        public AnalysisEventArgs(Analiza analysis, ManagerAnaliz manager, AnalysisContext context)
        {
            this.analysis = analysis;
            this.manager = manager;
            this.context = context;
        }

        public ManagerAnaliz Manager
        {
            get { return manager; }
        }

        public Analiza Analysis
        {
            get { return analysis; }
        }

        public AnalysisContext Context
        {
            get { return context; }
        }
    }
}
