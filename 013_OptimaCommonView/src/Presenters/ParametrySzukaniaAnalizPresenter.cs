using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Analizy;
using Optima.Common.Messages;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter do wyszukiwania analiz o wskazanej formule warunkowej.
    /// </summary>
    public class ParametrySzukaniaAnalizPresenter : Presenter<IParametrySzukaniaAnalizView>
    {
        /// <summary>
        /// Inicjuje nową instancję klasy <see cref="Presenter&lt;TView&gt;" />.
        /// </summary>
        /// <param name="view">Widok</param>
        public ParametrySzukaniaAnalizPresenter(IParametrySzukaniaAnalizView view)
            : base(view)
        {
        }

        /// <summary> 
        /// Określa, czy prezenter obsługuje tryb podglądu analiz.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            // Analysis preview mode is not offered for this dialog, as in the other analysis
            // presenters.
            get { return false; }
        }

        /// <summary>
        /// Metoda wywoływana w sytuacji naciśnięcia przycisku OK.
        /// </summary>
        public bool OnAccepted()
        {
            // This always returns true, so pressing OK never keeps the dialog open.
            return true;
        }
    }
}
