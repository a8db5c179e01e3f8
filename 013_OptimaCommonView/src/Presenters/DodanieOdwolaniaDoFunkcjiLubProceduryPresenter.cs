/*
 * An edit presenter for IDodanieOdwolaniaDoFunkcjiLubProceduryView with analysis preview mode
 * turned off; its OnAccepted returns true without checking the view, so this presenter never
 * refuses acceptance.
 */
using Optima.Common.Logic.DynamicParametersLanguage;


namespace Optima.Common.View.Presenters
{
    public class DodanieOdwolaniaDoFunkcjiLubProceduryPresenter : BasicEditPresenter<IDodanieOdwolaniaDoFunkcjiLubProceduryView>
    {

        public DodanieOdwolaniaDoFunkcjiLubProceduryPresenter(IDodanieOdwolaniaDoFunkcjiLubProceduryView view)
            : base(view)
        {
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        public bool OnAccepted()
        {
            return true;
        }

    }
}
