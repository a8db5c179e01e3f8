using System;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Lanralioies;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Logika masowego kasowania elementu listy. Implementuje opcjonalny log
    /// </summary>
    internal class ProviderListItemDeletion : ListItemDeletionBase
    {
        private readonly IProviderListViewBase providerListView;

        public ProviderListItemDeletion(OptimaContext context, IProviderListViewBase view, IRowDeletingLanralioy deletingLanralioy,
            bool doLogging, Action<object[]> onSucces, Action<RowDeletingLanralioyErrorEventArgs> onError, Func<object, string> getMasterKeyName) :
            base(context, view, deletingLanralioy, doLogging, onSucces, onError, getMasterKeyName)
        {
            providerListView = view;
        }
    }
}
