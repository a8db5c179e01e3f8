/*
 * Drives an IAnalysesView through a single ManagerAnaliz, which is built from the view's
 * ProcedureId, ContextId and Context.AnalysesCache. The constructor wires four view events to
 * handlers. Listing, running and configuring each begin by raising SetAnalysesParameters. Running
 * and configuring then raise BeforeInvokeAnalysis, and a Cancel from either event is copied back
 * to the view's args. AfterInvokeAnalysis follows a run directly, but for configuration it waits
 * for the view's separate AfterAnalysesConfig event.
 */
using System;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.Enums;
using Optima.Common.View.Analizy;
using log4net;
using Optima.Common.View.Properties;
namespace Optima.Common.View.Presenters.Analizy
{
    public class AnalysesPresenter : Presenter<IAnalysesView>, IAnalysesPresenter
    {
        private readonly ManagerAnaliz manager;
        /// <summary>
        /// Set only when an InvokeAnalysesConfig call gets past the parameter handlers.
        /// OnViewAfterAnalysesConfig then reads it, so the two config events must arrive in that
        /// order.
        /// </summary>
        private AnalysisEventArgs afterConfigEventArgs;
        private static readonly ILog Log=LogManager.GetLogger(typeof (AnalysesPresenter));

        public event EventHandler<SetAnalysesParametersEventArgs> SetAnalysesParameters;
        public event EventHandler<AnalysisEventArgs> BeforeInvokeAnalysis; 
        public event EventHandler<AnalysisEventArgs> AfterInvokeAnalysis;

        public void Refresh()
        {
            manager.Odswiez();
        }

        public void RefreshProcedure(bool fullRefresh)
        {
            // True clears the whole shared cache and returns without calling ClearCacheNode; false
            // calls only ClearCacheNode.
            if (fullRefresh)
            {
                Context.AnalysesCache.Clear();
                return;
            }
            manager.ClearCacheNode();
        }

        public AnalysesPresenter(IAnalysesView view)
            : base(view)
        {
            manager = new ManagerAnaliz(view.ProcedureId, View.ContextId, Context.AnalysesCache.Analyses);
            view.InvokeAnalysis += AnalysesView_InvokeAnalysis;

            view.ShowAnalyses += OnViewShowAnalyses;

            view.InvokeAnalysesConfig += AnalysesViewInvokeAnalysesConfig;
            view.AfterAnalysesConfig += OnViewAfterAnalysesConfig;
        }

        private void AnalysesViewInvokeAnalysesConfig(object sender, AnalysesAndPrintoutsContextEventArgs args)
        {
            Context.AnalysesCache.Clear();
            // Here InitManager runs before the parameter handlers, whereas
            // AnalysesView_InvokeAnalysis calls it only after they pass.
            args.InitManager(manager);
            args.Cancel = OnSetAnalysesParameters(AnalysisContext.Config).Cancel;
            if (!args.Cancel)
            {
                afterConfigEventArgs = new AnalysisEventArgs(null, manager, AnalysisContext.Config);
                OnBeforeInvokeAnalysis(afterConfigEventArgs);

                args.Cancel = afterConfigEventArgs.Cancel;
            }
        }

        private void OnViewShowAnalyses(object sender, ShowAnalysesEventArgs args)
        {
            SetManagerContextIdParameters();
            // The Cancel from this call is ignored; the links and the default analysis are filled
            // in regardless.
            OnSetAnalysesParameters(AnalysisContext.ListAnalysis);

            foreach (var link in manager.PodlaczeniaAnalizStartowych)
            {
                // Links are added to the collection the view supplied, which the view then reads
                // back.
                args.AnalysesLinks.Add(link);
            }
            args.DefaultAnalysis = manager.AnalizaDomyslna;
        }

        private void SetManagerContextIdParameters()
        {
            manager.KontID = View.ContextId;
        }

        private void AnalysesView_InvokeAnalysis(object sender, InvokeAnalysisEventArgs args)
        {
            SetManagerContextIdParameters();
            if (!OnSetAnalysesParameters(AnalysisContext.Analysis).Cancel)
            {
                // For InvokeAnalysisEventArgs this also copies the manager's first key column into
                // the analysis.
                args.InitManager(manager);
                var analysisEventArgs = new AnalysisEventArgs(args.Analisis, manager, AnalysisContext.Analysis);
                OnBeforeInvokeAnalysis(analysisEventArgs);
                if (!analysisEventArgs.Cancel)
                {
                        Log.InfoFormat("Wykonywanie analizy {0} {1}", args.Analisis.Standardowa ? "standardowej" : "użytkownika", args.Analisis.Nazwa);
                    // The delegate runs Wykonaj with the manager's ZmienneDynamiczne and
                    // Zaznaczenia, and AfterInvokeAnalysis is raised after StartOpenWait returns.
                    Context.LogManager.StartOpenWait(
                        args.Analisis.Standardowa ? Analizy_Resources.Wykonywanie_analizy_standardowej : Analizy_Resources.Wykonywanie_analizy_użytkownika,
                        delegate { args.Analisis.Wykonaj(manager.ZmienneDynamiczne, manager.Zaznaczenia); });
                    OnAfterInvokeAnalysis(analysisEventArgs);
                }
                else
                {
                    args.Cancel = true;
                }
            }
            else
            {
                args.Cancel = true;
            }
        }

        private void OnBeforeInvokeAnalysis(AnalysisEventArgs args)
        {
            if (BeforeInvokeAnalysis != null)
            {
                BeforeInvokeAnalysis(this, args);
            }
        }

        private void OnAfterInvokeAnalysis(AnalysisEventArgs args)
        {
            if (AfterInvokeAnalysis != null)
            {
                AfterInvokeAnalysis(this, args);
            }
        }

        protected virtual SetAnalysesParametersEventArgs OnSetAnalysesParameters(AnalysisContext context)
        {
            var args = new SetAnalysesParametersEventArgs(manager, context);
            // ResetujZmienneDynamiczne runs before any handler, so any values handlers set on the
            // manager are applied after it. Callers read Cancel from the returned args.
            args.Manager.ResetujZmienneDynamiczne();
            if (SetAnalysesParameters != null)
            {
                SetAnalysesParameters(this, args);
            }
            return args;
        }

        private void OnViewAfterAnalysesConfig(object sender, EventArgs e)
        {
            // Passes the args created during the config invocation, so After handlers receive the
            // same object that Before handlers saw.
            OnAfterInvokeAnalysis(afterConfigEventArgs);
        }
    }
}
