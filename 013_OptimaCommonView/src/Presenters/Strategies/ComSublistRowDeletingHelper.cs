/*
 * Deletes list rows the same way as its base helper. When the list is a COM sublist, the owner
 * view it reports is the sublist's parent view instead of the base helper's choice.
 */
using System;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Strategies
{
    internal class ComSublistRowDeletingHelper : RowDeletingHelper
    {
        private readonly IComSublistView _sublistView;

        public ComSublistRowDeletingHelper(OptimaContext context, IListView listView,
            IRowDeletingStrategy strategy, bool confirmDeleting, Action<object[]> rowsDeleted,
            Action<RowDeletingStrategyErrorEventArgs> deletingError, Func<object, string> getRowDescription)
            : base(context, listView, strategy, confirmDeleting, rowsDeleted, deletingError, getRowDescription)
        {
            // This is null when the list is not a sublist, which selects the base behaviour in
            // GetOwnerView.
            _sublistView = listView as IComSublistView;
        }

        protected override object GetOwnerView()
        {
            if (_sublistView == null)
            {
                return base.GetOwnerView();
            }

            return _sublistView.ParentView;
        }
    }
}
