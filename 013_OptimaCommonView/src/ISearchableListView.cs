namespace Optima.Common.View
{
    /// <summary>
    /// Widok umożliwiający wyszukiwanie obiektów.
    /// </summary>
    public interface ISearchableListView : IView
    {
        /// <summary>
        /// Zdarzenie informujące o tym, że parametry wyszukiwania są nieokreślone.
        /// </summary>
        void OnEmptySearchParameters();
    }
}
