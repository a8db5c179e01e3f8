using Optima.Common.Logic.Filters;

namespace Optima.Common.View.Filters
{
    /// <summary>
    /// Interfejs okna, wyświetlającego listę kolumn umożliwiających definiowanie filtra w zależności od wybranej kolumny.
    /// </summary>
    public interface IWybierzKolumneDoFiltraView : IMultiListView, ILookupListView
    {
        /// <summary>
        /// Entities whose columns can be filtered; SelectedColumn picks one and SelectedItem is the
        /// row under the cursor.
        /// </summary>
        DatabaseEntityInfoCollection DatabaseEntities { get; set; }

        string SelectedColumn { get; set; }

        object SelectedItem { get; }
    }
}
