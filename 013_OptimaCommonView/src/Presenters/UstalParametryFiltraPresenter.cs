namespace Optima.Common.View.Presenters
{
	/// <remarks><preliminary/></remarks>
	public class UstalParametryFiltraPresenter : BasicEditPresenter<IUstalParametryFiltraView>
    {
        /// <summary>
        /// Presenter z informacjami o parametrach rozwinięć i dynamicznych filtrów
        /// </summary>
        /// <param name="view">Dany widok</param>
        public UstalParametryFiltraPresenter(IUstalParametryFiltraView view)
            : base(view)
        {
        }

        /// <remarks><preliminary/></remarks>
        protected override bool AnalysisPreviewModeSupported
        {
            // Analysis preview mode is not offered for this parameter view.
            get { return false; }
        }
    }
}
