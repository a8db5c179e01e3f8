using System;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters.Analizy;

namespace Optima.Common.View.Analizy
{
    /// <summary>
    /// Widok umożliwiający wyświetlenie zestawu analiz.
    /// </summary>
    public interface IAnalysesView : IAnalysesAndPrintingViewBase, IContextualView, IProceduralView
    {
        /// <summary>
        /// Manager that runs the analyses calls.
        /// </summary>
        ICallManager CallManager { get; }

        /// <summary>
        /// Zdarzenie wywoływane po żądaniu wyświetlenia zestawu analiz. 
        /// </summary>
        event EventHandler<ShowAnalysesEventArgs> ShowAnalyses;

        /// <summary>
        /// Zdarzenie wywoływane po żądaniu wykonania analizy. 
        /// </summary>
        event EventHandler<InvokeAnalysisEventArgs> InvokeAnalysis;

        /// <summary>
        /// Zdarzenie wywoływane po żądaniu wyświetlenia konfiguracji zestawu analiz. 
        /// </summary>
        event EventHandler<AnalysesAndPrintoutsContextEventArgs> InvokeAnalysesConfig;

        /// <summary>
        /// Zdarzenie wywoływane po zamknięciu widoku konfiguracji zestawu analiz. 
        /// </summary>
        event EventHandler AfterAnalysesConfig;
        /// <summary>
        /// Connects the presenter that handles the events of this view; the name is kept as
        /// declared.
        /// </summary>
        void AtatchPresenter(IAnalysesPresenter presenter);

        /// <summary>
        /// Disables the whole set of analyses.
        /// </summary>
        bool Enabled { get; set; }
    }
}
