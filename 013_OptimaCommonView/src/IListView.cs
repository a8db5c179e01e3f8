using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;

namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje widok listy
    /// </summary>
    public interface IListView : IProceduralView, ICreationalView, IInitialableView, ISupportLogView
    {
        /// <summary>
        /// Parameters that the list was opened with.
        /// </summary>
        ListParameters ListParameters { get; }

        /// <summary>
        /// Odświeża widok, wymuszając ponowne pobranie danych
        /// </summary>
        void RefreshData();

        /// <summary>
        /// When keepSelection is true, the current selection is kept after the data is fetched
        /// again.
        /// </summary>
        void RefreshData(bool keepSelection);

        /// <summary>
        /// When true, the user is asked to confirm before deleting.
        /// </summary>
        bool AskForDelete { get; set; }

        /// <summary>
        /// Pobiera informację na temat tego jak aktualnie została posortowana lista.
        /// </summary>
        string[] CurrentSorting { get; }

        /// <summary>
        /// Metoda wywoływana w momencie, gdy usuwanie pojedynczego elementu listy zakończyło się wyjątkiem.
        /// </summary>
        /// <param name="errorMessage">Komunikat zgłaszanego wyjątku.</param>
        /// <param name="errorCode">Wewnętrzny kod błędu zwrócony przez metodę usuwającą element.</param>
        /// <param name="e">Generowany wyjątek.</param>
        void OnDeleteFailed(string errorMessage, int errorCode, System.Exception e);

        /// <summary>
        /// Metoda wywoływana w momencie, gdy usuwanie pojedynczego elementu listy optima zakończyło się wyjątkiem OptimaMessageException.
        /// </summary>
        /// <param name="e">Wyjątek OptimaMessageException</param>
        void OnDeleteFailed(OptimaMessageException e);

        /// <summary>
        /// Tells the view that its data has changed.
        /// </summary>
        void OnDataChanged();

        /// <summary>
        /// Żądanie edycji elementu na bieżąco wybranym rekordzie listy 
        /// </summary>
        void OnEditItem(Presenters.ListEventArgs.EditCause cause, object item);

        /// <summary>
        /// Pobiera obiekt z źródła danych bazujący na wartości klucza wiersza przekazanego w argumencie
        /// </summary>
        object GetItem(object key);
        /// <summary>
        /// Zwraca wartość ViewId, reprezentującą wskazany obiekt edytowalny w zadanym trybie edycji
        /// </summary>
        ViewId GetEditViewId(object item, EditMode editMode);
    }
}
