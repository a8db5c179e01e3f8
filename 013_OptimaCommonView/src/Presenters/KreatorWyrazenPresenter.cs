
/*
 * Presenter for IKreatorWyrazenView with no state of its own: analysis preview mode is reported as
 * unsupported, and OnAccepted returns true without checking anything.
 */
namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter dla kreatora wyrażeń. </summary>
    public class KreatorWyrazenPresenter : BasicEditPresenter<IKreatorWyrazenView>
    {
        public KreatorWyrazenPresenter(IKreatorWyrazenView view)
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
