
/*
 * Presenter for IKreatorZmiennychTekstowychView with no state of its own: analysis preview mode is
 * reported as unsupported, and OnAccepted returns true, so acceptance is never blocked here.
 */
namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter dla kreatora zmiennych tekstowych. </summary>
    public class KreatorZmiennychTekstowychPresenter : BasicEditPresenter<IKreatorZmiennychTekstowychView>
    {
        public KreatorZmiennychTekstowychPresenter(IKreatorZmiennychTekstowychView view)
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
