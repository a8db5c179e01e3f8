/*
 * Binds the base Presenter to IWydrukWyszukajTekstView and reports analysis preview mode as
 * unsupported. It adds no other behaviour.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Wydruki.Presenters
{
    public class WydrukWyszukajTekstPresenter : Presenter<IWydrukWyszukajTekstView>
    {
        public WydrukWyszukajTekstPresenter(IWydrukWyszukajTekstView view)
            : base(view)
        {
        }

        protected override bool AnalysisPreviewModeSupported => false;
    }
}
