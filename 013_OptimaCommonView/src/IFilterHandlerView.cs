using System;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;

namespace Optima.Common.View
{
    /// <summary>
    /// Typ deklaruje zestaw zdarzeń i właściwości związanych z filtrowaniem list w interfejsie użytkownika
    /// </summary>
    public interface IFilterHandlerView
    {
        /// <summary>
        /// Raised when the user changes the filter; the arguments carry the change.
        /// </summary>
        event EventHandler<FilterChangedEventArgs> FilterChanged;

        /// <summary>
        /// Raised so the presenter can set up the filters before they are used.
        /// </summary>
        event EventHandler<FilterEventArgs> InitializeFilters;

        string CurrentFilterExpression { get; }

        /// <summary>
        /// When true, a filter change is applied at once, without a separate confirmation.
        /// </summary>
        bool CurrentFilterImmediateChange { get; }

        FilterKind CurrentFilterKind { get; }

        /// <summary>
        /// CurrentFilter names the selected filter, while CurrentFilterExpression holds its
        /// expression text.
        /// </summary>
        string CurrentFilter { get; }

        string ListName { get; set; }

        int ListID { get; }

        /// <summary>
        /// Comma-free list is not enforced here; the text is passed on as the view receives it.
        /// </summary>
        string TableNames { get; set; }

        /// <summary>
        /// Called after the filter has been applied, so the handler can update its state.
        /// </summary>
        void NotifyFilterApplied();
    }
}
