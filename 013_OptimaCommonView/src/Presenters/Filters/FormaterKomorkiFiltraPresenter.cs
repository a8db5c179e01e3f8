using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Filters;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// FormaterKomorkiFiltraPresenter
    /// </summary>
    public class FormaterKomorkiFiltraPresenter : Presenter<IFormaterKomorkiFiltraView>
    {
        /// <summary>
        /// Create FormaterKomorkiFiltraPresenter
        /// </summary>
        /// <param name="view">IFormaterKomorkiFiltraView</param>
        public FormaterKomorkiFiltraPresenter(IFormaterKomorkiFiltraView view) : base(view) { }
        /// <summary>
        /// Analysis preview mode supported
        /// </summary>
        protected override bool AnalysisPreviewModeSupported { get { return false; } }
    }
}
