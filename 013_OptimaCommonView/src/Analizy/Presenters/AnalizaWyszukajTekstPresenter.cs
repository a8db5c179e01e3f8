/*
 * Presenter for IAnalizaWyszukajTekst views. It keeps the base behaviour except that it reports
 * analysis preview mode as unsupported.
 */
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Analizy;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Analizy.Presenters
{
    public class AnalizaWyszukajTekstPresenter : Presenter<IAnalizaWyszukajTekst>
    {
        public AnalizaWyszukajTekstPresenter(IAnalizaWyszukajTekst view) : base(view)
        {
            
        }
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }
    }
}
