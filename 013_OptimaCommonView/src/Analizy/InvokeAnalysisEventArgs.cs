/*
 * Event data for running one analysis. The constructor attaches the view's CallManager to the
 * analysis straight away. The InitManager override runs the base step and then copies the
 * manager's first key column into the analysis, leaving it unchanged when there are no key
 * columns.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Analizy
{
    public class InvokeAnalysisEventArgs : AnalysesAndPrintoutsContextEventArgs
    {
        private readonly Analiza analisis;

        public InvokeAnalysisEventArgs(IAnalysesView view, Analiza analisis)
            : base(view)
        {
            this.analisis = analisis;
            analisis.AttatchManager(view.CallManager);
        }

        public Analiza Analisis
        {
            get { return analisis; }
        }

        public override void InitManager(IManager manager)
        {
            base.InitManager(manager);
            if (manager.KeyColumns.Length != 0)
            {
                Analisis.NazwaKolumnyKluczaGlownego = manager.KeyColumns[0];
            }
        }
    }
}
