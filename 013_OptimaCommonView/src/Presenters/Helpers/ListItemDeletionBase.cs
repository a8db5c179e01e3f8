/*
 * Deletes a set of list items through an IRowDeletingStrategy. It subscribes to the strategy's
 * events in the constructor and unsubscribes in Dispose. Without logging, Delete runs the strategy
 * at once, passes the deleted items to onSuccess and disposes. With logging, it starts a log,
 * redirects view messages to it, records a display name per item and runs the deletion inside
 * log.Advise while a progress window is shown. When the log closes, the result goes to onSuccess
 * on the main thread, the view layout resumes and the object disposes. The per-item events wrap
 * each deletion in a log level, record an operation entry, check change permission and let the
 * user stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.View.ViewResources;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Logika kasowania elementu listy. Implementuje opcjonalny log
    /// </summary>
    internal abstract class ListItemDeletionBase : IDisposable
    {
        private readonly OptimaContext context;
        private readonly IListView view;
        private readonly IRowDeletingStrategy deletingStrategy;
        /// <summary>
        /// Set by the logged deletion run and read when the log closes.
        /// </summary>
        private object[] deletedItems;

        private readonly Action<object[]> onSuccess;
        private readonly Action<RowDeletingStrategyErrorEventArgs> onError;
        private readonly Func<object, string> getMasterKeyName;
        private readonly bool doLogging;
        private ILog log;
        /// <summary>
        /// Maps each object passed to Delete to the name shown in the log. OnBeforeDelete indexes
        /// it by the strategy's key, so a key that is not one of those objects throws
        /// KeyNotFoundException.
        /// </summary>
        private IDictionary<object, string> itemNames;

        protected ListItemDeletionBase(OptimaContext context, IListView view, IRowDeletingStrategy deletingStrategy, bool doLogging,
            Action<object[]> onSucces, Action<RowDeletingStrategyErrorEventArgs> onError, Func<object, string> getMasterKeyName)
        {
            this.context = context;
            this.view = view;
            this.deletingStrategy = deletingStrategy;
            onSuccess = onSucces;
            this.onError = onError;
            this.getMasterKeyName = getMasterKeyName;
            this.doLogging = doLogging;
            deletingStrategy.DeleteError += OnDeleteError;
            deletingStrategy.AfterDelete += OnAfterDelete;
            deletingStrategy.BeforeDelete += OnBeforeDelete;
            deletingStrategy.CheckPermission += OnCheckPermission;
            deletingStrategy.Continue += OnContinue;
        }

        public void Delete(object[] arrayToDelete)
        {
            if (doLogging)
            {
                log =
                    context.LogManager.Start(ProviderListResources.MultiDeleteLog);
                view.RedirectMessages(log);
                itemNames = GetItemNames(arrayToDelete);
                log.Closing += OnLogClosing;
                // Layout is suspended on the main thread before deleting. OnLogClosing resumes it
                // in its finally block.
                log.Advise(l => {
                    var suspendable = view as ISuspendableView;
                    {
                        if (suspendable != null)
                        {
                            context.MainThreadInvoker.Invoke((Action)suspendable.SuspendLayout);
                        }
                    }

                    deletedItems = deletingStrategy.Delete(arrayToDelete);
                });
                // Shows progress for the log. Completion continues in OnLogClosing rather than
                // after this call.
                context.LogManager.OpenProgress(log, GetProgressOwner());
            }
            else
            {
                onSuccess(deletingStrategy.Delete(arrayToDelete));
                Dispose();
            }
        }


        protected virtual object GetProgressOwner()
        {
            return view;
        }

        private void OnLogClosing(object sender, EventArgs e)
        {
            try
            {
                // onSuccess runs on the main thread. Its exceptions are shown as a message, and
                // the layout is resumed whatever happens.
                context.MainThreadInvoker.Invoke(onSuccess, new object[] { deletedItems });
            }
            catch (Exception ex)
            {
                context.MessageShower.ShowMessage(ex);
            }
            finally
            {
                var suspendable = view as ISuspendableView;
                {
                    if (suspendable != null)
                    {
                        context.MainThreadInvoker.Invoke((Action)suspendable.ResumeLayout);
                    }
                }
            }

            Dispose();
        }

        protected virtual IDictionary<object, string> GetItemNames(IEnumerable<object> objectsToDelete)
        {
            // ToDictionary throws ArgumentException if the same object appears twice in the array.
            return objectsToDelete.ToDictionary(key => key, key => getMasterKeyName(key));
        }

        private void OnDeleteError(object sender, RowDeletingStrategyErrorEventArgs e)
        {
            // After reporting the error, this closes the level that OnBeforeDelete opened for the
            // item.
            onError(e);
            if (doLogging)
            {
                log.CloseLevel(LogCloseLevelType.Normal);
            }
        }

        private void OnBeforeDelete(object sender, RowDeletingStrategyEventArgs e)
        {
            if (doLogging)
            {
                log.OpenLevel(string.Format(ProviderListResources.BeforeDeleteMessage, itemNames[e.Key]));
            }
        }

        private void OnAfterDelete(object sender, RowDeletedStrategyEventArgs e)
        {
            // The strategy decides whether to record a deletion in the operation register. An
            // entry is added only when it asks for one, the key is an int and the type is not
            // None. The entry is named with getMasterKeyName.
            deletingStrategy.DataForRejestrOperacji(view as IIdentifiedView,
                e.Key, out bool addRejOper, out Optima.Common.Enums.OptimaType rejOperOpty, out bool rejOperTra);
            if (addRejOper && e.Key is int && rejOperOpty != Optima.Common.Enums.OptimaType.None)
            {
                context.Data.SqlUtils.RejestrOperacjiDodaj(rejOperTra,
                    Optima.Common.Enums.OptimaOperationType.Usuniecie, "", (int)rejOperOpty,(int)e.Key, getMasterKeyName(e.Key), false);
            }

            if (doLogging)
            {
                log.Append(EventType.Done, ProviderListResources.AfterDeleteMessage);
                log.CloseLevel(LogCloseLevelType.Normal);
            }
        }

        private void OnCheckPermission(object sender, RowDeletingStrategyEventArgs e)
        {
            // Jeżeli element do usunięcia jest relacją nie konieczne jest sprawdzenie tej kwestii
            if (e.Key is OP_CSRSLib.IDokRelacja)
                return;
            ProcedureId procedureId = view.ViewFactory.ProcedureViewConverter.GetProcedureId(
                view.GetEditViewId(view.GetItem(e.Key) ?? e.Key, EditMode.Change));
            if (!context.LoginData.HasPermission(procedureId, Optima.Common.ActionMode.Change))
            {
                e.Cancel = true;
                e.CancelMessage = context.MessageManager.GetMessage(OptimaMessageId.NoPermissionToChangeDictionary,
                    new MessageParameter(MessageParameters.ViewName, context.ProcedureInfoManager.GetProcedure(procedureId).UiName));
            }
        }

        private void OnContinue(object sender, RowDeletingStrategyEventArgs e)
        {
            // When the user has asked to stop, every open level is closed as interrupted, a
            // cancellation note is added and the strategy is told not to continue.
            if (doLogging && log.StopRequested)
            {
                log.CloseLevels(LogCloseLevelType.Interrupt, 0);
                log.Append(EventType.Attention, Log.LogResources.UserCancelled);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Detaches all five strategy handlers so this object no longer reacts to the strategy, and
        /// drops the log reference.
        /// </summary>
        public void Dispose()
        {
            deletingStrategy.DeleteError -= OnDeleteError;
            deletingStrategy.AfterDelete -= OnAfterDelete;
            deletingStrategy.BeforeDelete -= OnBeforeDelete;
            deletingStrategy.CheckPermission -= OnCheckPermission;
            deletingStrategy.Continue -= OnContinue;
            log = null;
        }
    }
}
