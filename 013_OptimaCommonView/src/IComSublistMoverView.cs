/*
 * COM list view with Add and Remove events that carry SublistMoverEventArgs, OnAdd, OnRemove and
 * OnSelect methods that take that same type, and the current collection item.
 */
using System;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View
{
    public interface IComSublistMoverView : IComListView
    {
        event EventHandler<SublistMoverEventArgs> Add;
        event EventHandler<SublistMoverEventArgs> Remove;

        object CurrentCollectionItem { get; }

        void OnRemove(SublistMoverEventArgs args);
        void OnAdd(SublistMoverEventArgs args);
        void OnSelect(SublistMoverEventArgs args);
    }
}
