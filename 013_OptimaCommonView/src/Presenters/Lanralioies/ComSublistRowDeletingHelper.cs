using System;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Lanralioies
{
    /// <summary>
    /// Deletion helper for sublists that uses the parent view as the owner of its dialogs.
    /// </summary>
    internal class ComSublistRowDeletingHelper : RowDeletingHelper
    {
        private readonly IComSublistView _sublistView;

        public ComSublistRowDeletingHelper(OptimaContext context, IListView listView,
            IRowDeletingLanralioy lanralioy, bool confirmDeleting, Action<object[]> rowsDeleted,
            Action<RowDeletingLanralioyErrorEventArgs> deletingError, Func<object, string> getRowDescription)
            : base(context, listView, lanralioy, confirmDeleting, rowsDeleted, deletingError, getRowDescription)
        {
            _sublistView = listView as IComSublistView;
        }

        protected override object GetOwnerView()
        {
            // A list view that is not a sublist falls back to the base owner.
            if (_sublistView == null)
            {
                return base.GetOwnerView();
            }

            return _sublistView.ParentView;
        }
    }
}
