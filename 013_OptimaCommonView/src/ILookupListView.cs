using System.ComponentModel;

namespace Optima.Common.View
{
    /// <summary>
    /// Deklaruje typ listy, zawierającej zdarzenia i właściwości umożliwiające przeglądanie i wybór wartości.
    /// </summary>
    public interface ILookupListView : IView
    {
        /// <summary>
        /// Występuje wówczas, gdy użytkownik wybrał bieżący element na liście.
        /// </summary>
        event System.EventHandler ItemAccepted;

        /// <summary>
        /// Wystepuje wtedy, gdy użytkownik próbuje wybrać bieżący element na liście.
        /// </summary>
        event CancelEventHandler ItemAccepting;

        /// <summary>
        /// Występuje wówczas, gdy użytkownik wyszedł z listy bez wyboru bieżącego elementu.
        /// </summary>
        event System.EventHandler ChoiceCanceled;

        /// <summary>
        /// Obiekt klucza wybranego elementu na liście
        /// </summary>
        object SelectedItemKey { get; set; }

        /// <summary>
        /// Określa liczbę wybranych elementów na liście 
        /// </summary>
        int SelectedItemsCount { get; }

        /// <summary>
        /// Włączenie tego trybu umożliwia wybór.
        /// </summary>
        bool LookupMode { get; set; }

        /// <summary>
        /// Wartość określająca, czy lista umożliwia wybranie wielu elementów naraz.
        /// </summary>
        bool CanAcceptManyItems { get; set; }

        /// <summary>
        /// Tablica wszystkich wybranych kluczy z listy.
        /// </summary>
        object[] SelectedItemsKeys { get; }

        /// <summary>
        /// Właściwość wyszukiwania.
        /// </summary>
        LookupSearchInfo SearchInfo { get; set; }

        /// <summary>
        /// Metoda wywoływana, gdy zostanie wybrany element na liście.
        /// </summary>
        void OnItemAccepted();

        /// <summary>
        /// Metoda wywoływana, gdy użytkownik zrezygnuje z wyboru.
        /// </summary>
        void OnChoiceCanceled();

        /// <summary>
        /// Wartość określająca, czy dane elementy na liście mogą zostać usunięte w trybie wyszukiwania.
        /// </summary>
        bool DeletingEnabledInLookupMode { set; }
 
        /// <summary>
        /// Identyfikator widoku edycji wybranego elementu listy.
        /// </summary>
        ViewId EditViewId { get; set; }
    }
}
