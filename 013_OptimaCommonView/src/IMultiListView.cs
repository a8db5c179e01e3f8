using Optima.Common.DataAccess;

namespace Optima.Common.View
{
    /// <summary>
    /// Przedstawia listę wyświetlającą jedną z danych list, znajdujących się w zbiorze wielu list.
    /// </summary>
    public interface IMultiListView : IProviderListViewBase, IListView, IModificationDisable
    {
        /// <summary>
        /// Pobiera wartość kontekstu aktywnej listy
        /// </summary>
        int ActiveListContextId { get; }

        /// <summary>
        /// Zwraca obsługę filtrowania obecnie aktywnej listy
        /// </summary>
        IFilterHandlerView ActiveFilterHandlerView { get; }

        /// <summary>
        /// Określa, czy trwa zmiana bieżącej listy
        /// </summary>
        bool ActiveListChanging { get; }

        /// <summary>
        /// The context id says which list's provider changed; oldProvider may be null.
        /// </summary>
        void OnDataProviderChanged(int listContextId, IListDataProvider oldProvider, IListDataProvider newProvider);
    }
}
