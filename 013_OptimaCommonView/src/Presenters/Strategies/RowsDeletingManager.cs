/*
 * Connects a row-deleting strategy to a list's callbacks. The constructor subscribes to the
 * strategy's events, and Dispose must remove them, otherwise the strategy keeps calling this
 * object. Delete hands the keys to the strategy and reports the keys it returns, while the
 * AfterDelete handler decides per row whether to write a log entry.
 */
using System;
using Optima.Common.Enums;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Usuwa wiersze listy przez strategy usuwania: przekazuje błędy do prezentera, zgłasza usunięte klucze
    /// i (gdy log) zapisuje każde usunięcie w rejestrze operacji.
    /// </summary>
    internal class RowsDeletingManager : IDisposable
    {
        private readonly OptimaContext context;
        private readonly IListView listView;
        private readonly IRowDeletingStrategy strategy;
        private readonly bool log;
        private readonly Action<object[]> rowsDeleted;
        private readonly Action<RowDeletingStrategyErrorEventArgs> deletingError;
        private readonly Func<object, string> getRowDescription;

        public RowsDeletingManager(OptimaContext context, IListView listView, IRowDeletingStrategy strategy, bool log,
            Action<object[]> rowsDeleted, Action<RowDeletingStrategyErrorEventArgs> deletingError, Func<object, string> getRowDescription)
        {
            this.context = context;
            this.listView = listView;
            this.strategy = strategy;
            this.log = log;
            this.rowsDeleted = rowsDeleted;
            this.deletingError = deletingError;
            this.getRowDescription = getRowDescription;
            strategy.DeleteError += OnDeleteError;
            strategy.AfterDelete += OnAfterDelete;
        }

        /// <summary>
        /// Usuwa wiersze o podanych kluczach; prezenter dostaje klucze faktycznie usunięte.
        /// </summary>
        public void Delete(object[] keys)
        {
            // A null result becomes an empty array, so rowsDeleted always gets an array, possibly
            // an empty one.
            object[] deleted = strategy.Delete(keys) ?? new object[0];
            rowsDeleted?.Invoke(deleted);
        }

        private void OnDeleteError(object sender, RowDeletingStrategyErrorEventArgs e)
        {
            deletingError?.Invoke(e);
        }

        private void OnAfterDelete(object sender, RowDeletedStrategyEventArgs e)
        {
            if (!log)
                return;
            bool useRejestrOperacji;
            OptimaType objectType;
            bool isConfigDB;
            // The strategy decides whether this row is logged, what its object type is and whether
            // it goes to the configuration database; a view that is not an IIdentifiedView is
            // passed as null.
            strategy.DataForRejestrOperacji(listView as IIdentifiedView, e.Key, out useRejestrOperacji, out objectType, out isConfigDB);
            if (!useRejestrOperacji)
                return;
            // Without a description callback, or when it returns null, an empty description is
            // written.
            string description = getRowDescription != null ? getRowDescription(e.Key) : null;
            // Only int keys become the object id: key 42 gives 42, while a string or long key
            // gives 0.
            int objectId = e.Key is int ? (int)e.Key : 0;
            context.Data.SqlUtils.RejestrOperacjiDodaj(isConfigDB, OptimaOperationType.Usuniecie, description ?? string.Empty, (int)objectType, objectId);
        }

        public void Dispose()
        {
            strategy.DeleteError -= OnDeleteError;
            strategy.AfterDelete -= OnAfterDelete;
        }
    }
}
