using System;

namespace Optima.Common.View.Filters
{
    /// <summary>
    /// Interfejs pomocniczego okna wyświetlającego listę dostępnych filtrów w postaci combo box.
    /// </summary>
    public interface IListaFiltrowView : IFilterViewBase
    {
        #region Events

        /// <summary>
        /// Raised when the choice in the combo box is accepted or cancelled; the On methods raise
        /// them.
        /// </summary>
        event EventHandler ItemAccepted;

        event EventHandler ChoiceCancelled;

        #endregion Events

        void OnItemAccepted();
        
        void OnChoiceCancelled();

    }
}
