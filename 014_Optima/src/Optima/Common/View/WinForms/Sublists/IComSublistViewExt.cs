/*
 * Extends the sublist view with methods that raise its editing, deleting, before-adding and adding
 * events from supplied event args. It also reports whether its list control is read-only and
 * renumbers its items.
 */
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.WinForms.Sublists
{
    public interface IComSublistViewExt : IComSublistView
    {
        void RaiseItemEditing(ComSublistItemEditingEventArgs e);
        void RaiseItemDeleting(ComSublistItemsDeletingEventArgs e);
        void RaiseBeforeItemAdding(ComSublistBeforeItemAddingEventArgs e);
        void RaiseItemAdding(ComSublistItemAddingEventArgs e);
        bool IsListControlReadOnly { get; }
        void RefreshNumeration();
    }
}
