/*
 * An edit presenter for IDodanieOdwolaniaDoParametruDynamicznegoView with analysis preview mode
 * turned off; its OnAccepted returns true without checking the view, so this presenter never
 * refuses acceptance.
 */
using Optima.Common.Logic.DynamicParametersLanguage;


namespace Optima.Common.View.Presenters
{
    public class DodanieOdwolaniaDoParametruDynamicznegoPresenter : BasicEditPresenter<IDodanieOdwolaniaDoParametruDynamicznegoView>
    {

        public DodanieOdwolaniaDoParametruDynamicznegoPresenter(IDodanieOdwolaniaDoParametruDynamicznegoView view)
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
