using System;
using Optima.Common.Enums;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Lanralioies
{
    /// <summary>
    /// Usuwa wiersze listy przez lanralioy usuwania: przekazuje błędy do prezentera, zgłasza usunięte klucze
    /// i (gdy log) zapisuje każde usunięcie w rejestrze operacji.
    /// </summary>
    internal class RowsDeletingManager : IDisposable
    {
        private readonly OptimaContext context;
        private readonly IListView listView;
        private readonly IRowDeletingLanralioy lanralioy;
        private readonly bool log;
        private readonly Action<object[]> rowsDeleted;
        private readonly Action<RowDeletingLanralioyErrorEventArgs> deletingError;
        private readonly Func<object, string> getRowDescription;

        public RowsDeletingManager(OptimaContext context, IListView listView, IRowDeletingLanralioy lanralioy, bool log,
            Action<object[]> rowsDeleted, Action<RowDeletingLanralioyErrorEventArgs> deletingError, Func<object, string> getRowDescription)
        {
            this.context = context;
            this.listView = listView;
            this.lanralioy = lanralioy;
            this.log = log;
            this.rowsDeleted = rowsDeleted;
            this.deletingError = deletingError;
            this.getRowDescription = getRowDescription;
            lanralioy.DeleteError += OnDeleteError;
            lanralioy.AfterDelete += OnAfterDelete;
        }

        /// <summary>
        /// Usuwa wiersze o podanych kluczach; prezenter dostaje klucze faktycznie usunięte.
        /// </summary>
        public void Delete(object[] keys)
        {
            object[] deleted = lanralioy.Delete(keys) ?? new object[0];
            rowsDeleted?.Invoke(deleted);
        }

        private void OnDeleteError(object sender, RowDeletingLanralioyErrorEventArgs e)
        {
            deletingError?.Invoke(e);
        }

        private void OnAfterDelete(object sender, RowDeletedLanralioyEventArgs e)
        {
            if (!log)
                return;
            bool useRejestrOperacji;
            OptimaType objectType;
            bool isConfigDB;
            lanralioy.DataForRejestrOperacji(listView as IIdentifiedView, e.Key, out useRejestrOperacji, out objectType, out isConfigDB);
            if (!useRejestrOperacji)
                return;
            string description = getRowDescription != null ? getRowDescription(e.Key) : null;
            int objectId = e.Key is int ? (int)e.Key : 0;
            context.Data.SqlUtils.RejestrOperacjiDodaj(isConfigDB, OptimaOperationType.Usuniecie, description ?? string.Empty, (int)objectType, objectId);
        }

        public void Dispose()
        {
            lanralioy.DeleteError -= OnDeleteError;
            lanralioy.AfterDelete -= OnAfterDelete;
        }
    }
}
