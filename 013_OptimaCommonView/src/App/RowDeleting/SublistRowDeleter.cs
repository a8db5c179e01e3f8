/*
 * Deletes rows from a sublist view using the shared ListRowDeleter logic. Every constructor
 * argument passes to the base unchanged, and only the lookup of the parent view is overridden.
 */
using System;

using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.Presenters.Strategies;


namespace App.RowDeleting
{
    internal class SublistRowDeleter : ListRowDeleter
    {
        private readonly IComSublistView sublistView;

        public SublistRowDeleter(OptimaContext context, IListView listView, IRowDeletingStrategy rowDeletingStrategy, bool confirmDeletion,
            Action<object[]> onRowsDeleted, Action<RowDeletingStrategyErrorEventArgs> onError, Func<object, string> getRowDescription)
            : base(context, listView, rowDeletingStrategy, confirmDeletion, onRowsDeleted, onError, getRowDescription)
        {
            // Null when the list view is not an IComSublistView, which makes GetParentView fall
            // back to the base lookup.
            sublistView = listView as IComSublistView;
        }

        protected override object GetParentView()
        {
            if (sublistView == null)
            {
                return base.GetParentView();
            }

            return sublistView.ParentView;
        }
    }
}
