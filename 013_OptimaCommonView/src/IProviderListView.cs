using Optima.Common.DataAccess;

namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje okno, wyświetlające listę Optimy, posiada obiekt FilterHandlerView-a, odsłania właściwości związane z listową bazodanową logiką widoku
    /// </summary>
    public interface IProviderListView : IProviderListViewBase, IListView, IModificationDisable
    {
        /// <summary>
        /// Zarządza filtrowaniem listy
        /// </summary>
        IFilterHandlerView FilterHandler { get; }

        /// <summary>
        /// Kontekst listowy bieżącej listy
        /// </summary>
        int ListId { get; }

        /// <summary>
        /// Write-only; setting it goes with OnDataProviderChanged, which gets both the old and the
        /// new provider.
        /// </summary>
        IListDataProvider DataProvider { set; }

        /// <summary>
        /// Zwraca bieżące wyrażenie filtrujące wyświetlaną listę
        /// </summary>
        string CurrentFilterExpression { get; } 
         
        /// <summary>
        /// Fixed filter kept alongside the user filter in CurrentFilterExpression.
        /// </summary>
        string StaticFilterExpression { get; set; }

        /// <summary>
        /// oldProvider may be null the first time a provider is set.
        /// </summary>
        void OnDataProviderChanged(IListDataProvider oldProvider, IListDataProvider newProvider);
    }
}
