/*
 * Deletion helper for provider-backed list views. It hands every argument unchanged to the base
 * deletion logic and keeps the view in a field typed as IProviderListViewBase. The deletion flow
 * and its logging come entirely from the base class.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Strategies;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Logika masowego kasowania elementu listy. Implementuje opcjonalny log
    /// </summary>
    internal class ProviderListItemDeletion : ListItemDeletionBase
    {
        private readonly IProviderListViewBase providerListView;

        public ProviderListItemDeletion(OptimaContext context, IProviderListViewBase view, IRowDeletingStrategy deletingStrategy,
            bool doLogging, Action<object[]> onSucces, Action<RowDeletingStrategyErrorEventArgs> onError, Func<object, string> getMasterKeyName) :
            base(context, view, deletingStrategy, doLogging, onSucces, onError, getMasterKeyName)
        {
            providerListView = view;
        }
    }
}
