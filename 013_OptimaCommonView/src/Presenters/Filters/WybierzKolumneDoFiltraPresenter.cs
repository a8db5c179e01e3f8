using Optima.Common.DataAccess.DataBase;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.ViewResources;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// Prezenter widoku wyboru nagłówka kolumny do filtra.
    /// </summary>
    public class WybierzKolumneDoFiltraPresenter : MultiListPresenter<IWybierzKolumneDoFiltraView>
    {
		#region Constructors

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="view">Widok IWybierzKolumneDoFiltraView.</param>
        public WybierzKolumneDoFiltraPresenter(IWybierzKolumneDoFiltraView view)
            : base(view)
        {
        }

		#endregion

		#region Public methods

        /// <summary>
        /// Przyjmuje item z listy.
        /// </summary>
        public override void AcceptItem()
        {
            if (View.SelectedItem != null)
            {
                // The selected item is expected to be a ColumnInfo, and only its Name is passed to
                // the view.
                ColumnInfo columnInfo = (ColumnInfo)View.SelectedItem;
                View.SelectedColumn = columnInfo.Name;
                View.OnItemAccepted();
            }
        }

		#endregion

		#region Managing lists

        /// <summary>
        /// Called after presenter has been loaded.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            // This is set after the base load, so the base setup cannot reset it.
            View.LookupMode = true;
        }

		#endregion

		#region Włąściwości

        /// <summary>
        /// Analysis preview mode supported.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }
    
		#endregion
   
	}//class 
}//ns
