namespace Optima.Common.View.Presenters
{
	/// <remarks><preliminary/></remarks>
	public class ZmienNazweFiltraPresenter : BasicEditPresenter<IZmienNazweFiltraView>
    {
        /// <summary>
        /// Presenter okna umzliwiajacego zmiane nazwy filtra
        /// </summary>
        /// <param name="view">interfejs z widokiem edycji nazwy filtra</param>
        public ZmienNazweFiltraPresenter(IZmienNazweFiltraView view)
            : base(view)
        {
        }

        /// <remarks><preliminary/></remarks>
        protected override bool AnalysisPreviewModeSupported
        {
            // Analysis preview mode is not offered for the rename view.
            get { return false; }
        }
    }
}
