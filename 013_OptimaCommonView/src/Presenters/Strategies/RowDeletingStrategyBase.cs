/*
 * Drives deletion of a batch of records by key, leaving the actual removal to DeleteItem in
 * subclasses. Delete calls PrepareDelete once, then for each key raises Continue, CheckPermission
 * and BeforeDelete, deletes the item, and raises AfterDelete, which records the key;
 * FinalizeDelete then gets every recorded key. Handlers cancel through the event args, and
 * InvokeEvent copies their cancel message into CancelReason so Delete can turn it into a
 * DeleteError. Errors thrown per key or in FinalizeDelete are reported through DeleteError, whose
 * Cancel stops the batch. Events live in a per-instance EventHandlerList keyed by static objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Bazowy strategia usuwania rekordów
    /// </summary>
    public abstract class RowDeletingStrategyBase : IRowDeletingStrategy
    {
        #region " Events "

        /// <summary>
        /// Static keys shared by all instances; each instance still keeps its own handler list, so
        /// subscribers of one strategy never see another's events.
        /// </summary>
        private static readonly object DeleteErrorEvent = new object();

        private static readonly object BeforeDeleteEvent = new object();

        private static readonly object AfterDeleteEvent = new object();

        private static readonly object CheckPermissionEvent = new object();

        private static readonly object ContinueEvent = new object();

        /// <summary>
        /// Zdarzenie, które jest wywoływane kiedy wystąpi błąd  podczas usuwania rekordu
        /// </summary>
        public event EventHandler<RowDeletingStrategyErrorEventArgs> DeleteError
        {
            add => this.Events.AddHandler(DeleteErrorEvent, value);
            remove => this.Events.RemoveHandler(DeleteErrorEvent, value);
        }

        /// <summary>
        /// Zdarzenie, które jest wywoływane przed wykonaniem operacji sprawdzenia uprawnień do usuwania rekordu
        /// </summary>
        public event EventHandler<RowDeletingStrategyEventArgs> CheckPermission
        {
            add => this.Events.AddHandler(CheckPermissionEvent, value);
            remove => this.Events.RemoveHandler(CheckPermissionEvent, value);
        }

        /// <summary>
        /// Zdarzenie, które jest wywoływane przed wykonaniem operacji usunięcia rekordu
        /// </summary>
        public event EventHandler<RowDeletingStrategyEventArgs> BeforeDelete
        {
            add => this.Events.AddHandler(BeforeDeleteEvent, value);
            remove => this.Events.RemoveHandler(BeforeDeleteEvent, value);
        }

        /// <summary>
        /// Zdarzenie, które jest wywoływane po wykonaniu operacji usunięcia rekordu
        /// </summary>
        public event EventHandler<RowDeletedStrategyEventArgs> AfterDelete
        {
            add => this.Events.AddHandler(AfterDeleteEvent, value);
            remove => this.Events.RemoveHandler(AfterDeleteEvent, value);
        }

        /// <summary>
        /// Zdarzenie wywoływane przed usunięciem każdego rekordu; anulowanie przerywa dalsze usuwanie
        /// </summary>
        public event EventHandler<RowDeletingStrategyEventArgs> Continue
        {
            add => this.Events.AddHandler(ContinueEvent, value);
            remove => this.Events.RemoveHandler(ContinueEvent, value);
        }

        #endregion

        #region " Implemented "

        /// <summary>
        /// Returns the keys actually deleted, in input order; null or empty input returns an empty
        /// array without calling PrepareDelete or FinalizeDelete.
        /// </summary>
        public virtual object[] Delete(object[] keys)
        {
            if (keys != null && keys.Length > 0)
            {
                this.PrepareDelete(keys);

                foreach (var key in keys)
                {
                    try
                    {
                        var continueEvent = this.OnContinue(key);

                        // A cancelled Continue stops the whole batch; keys already deleted stay in
                        // the result and still reach FinalizeDelete.
                        if (continueEvent)
                        {
                            break;
                        }

                        // The || short-circuits, so BeforeDelete is not raised when
                        // CheckPermission cancels; InvokeEvent resets the cancel reason before
                        // each event, so the reason read below comes from the event that
                        // cancelled.
                        if (this.OnCheckPermission(key) || this.OnBeforeDelete(key))
                        {
                            // A skipped key is reported as an error only if the handler gave a
                            // reason, and the DeleteError Cancel result is ignored here, so the
                            // loop goes on. Example: CancelMessage null with CancelMessageText set
                            // gives error code 0 with that text.
                            if (this.CancelReason != null || !string.IsNullOrEmpty(this.CancelReasonText))
                            {
                                this.OnDeleteError(
                                    null,
                                    this.CancelReasonText,
                                    this.CancelReason == null ? 0 : this.CancelReason.MessageId.ToErrorCode(),
                                    key);
                            }

                            continue;
                        }

                        this.DeleteItem(key);
                        this.OnAfterDelete(key);
                    }
                    catch (System.Runtime.InteropServices.COMException exception)
                    {
                        // COM failures pass their HRESULT as the error code and other exceptions
                        // pass 0; in both cases a handler setting Cancel ends the batch, otherwise
                        // the next key is tried.
                        var cancel = this.OnDeleteError(
                            exception,
                            exception.GetErrorMessage(),
                            exception.ErrorCode,
                            key);

                        if (cancel)
                        {
                            break;
                        }
                    }
                    catch (Exception exception)
                    {
                        var cancel = this.OnDeleteError(exception, exception.GetErrorMessage(), 0, key);

                        if (cancel)
                        {
                            break;
                        }
                    }
                }

                try
                {
                    // Runs even after a break, with only the keys deleted so far; its errors are
                    // reported with an empty-string key and cannot cancel anything, since the loop
                    // is over.
                    this.FinalizeDelete(this._deletedKeys.ToArray());
                }
                catch (System.Runtime.InteropServices.COMException exception)
                {
                    object key = string.Empty;
                    this.OnDeleteError(exception, exception.GetErrorMessage(), exception.ErrorCode, key);
                }
                catch (Exception exception)
                {
                    object key = string.Empty;
                    this.OnDeleteError(exception, exception.GetErrorMessage(), 0, key);
                }

                return this._deletedKeys.ToArray();
            }

            return new object[0];
        }

        #endregion

        #region " Virtual "

        /// <summary>
        /// Wykonuje operację usunięcia elementu o wskazanym identyfikatorze
        /// </summary>
        /// <param name="key">Identyfikator elementu, który ma być usunięty</param>
        protected abstract void DeleteItem(object key);

        /// <summary>
        /// Wykonuje operację przygotowania do usunięcia rekordów o wskazanych kluczach 
        /// </summary>
        /// <param name="keys">Klucze rekordów, które mają być usunięte</param>
        protected virtual void PrepareDelete(object[] keys)
        {
            // Overrides must call base, because OnAfterDelete adds to this list and Delete returns
            // it.
            this._deletedKeys = new List<object>(keys.Length);
        }

        /// <summary>
        /// Wykonuje operację zakończenia usunięcia rekordów o wskazanych kluczach 
        /// </summary>
        /// <param name="allDeletedKeys">Klucze usuniętych rekordów</param>
        protected virtual void FinalizeDelete(object[] allDeletedKeys)
        {
        }

        #endregion

        #region " Fields "

        /// <summary>
        /// Filled by OnAfterDelete, so a key counts as deleted only after DeleteItem returned
        /// without throwing.
        /// </summary>
        private IList<object> _deletedKeys;

        private readonly EventHandlerList _eventHandlers;

        private Optima.Common.Logic.Messages.OptimaMessage _cancelReason;

        private string _cancelMessageText;

        private bool _useRowDeletingErrorCustomMessage;

        private string _rowDeletingErrorCustomMessage;

        #endregion

        protected RowDeletingStrategyBase()
        {
            this._eventHandlers = new EventHandlerList();

            // Starts with an empty custom message, so turning on UseRowDeletingErrorCustomMessage
            // without setting the text yields empty error messages.
            this._rowDeletingErrorCustomMessage = string.Empty;
        }

        protected EventHandlerList Events => this._eventHandlers;

        protected Optima.Common.Logic.Messages.OptimaMessage CancelReason
        {
            get => this._cancelReason;
            set => this._cancelReason = value;
        }

        protected string CancelReasonText
        {
            // A non-null CancelReason wins: its MessageText is returned and the stored text is
            // ignored, though the setter still stores it.
            get => this.CancelReason == null ? this._cancelMessageText : this.CancelReason.MessageText;
            set => this._cancelMessageText = value;
        }

        /// <summary>
        /// With UseRowDeletingErrorCustomMessage set, every error shows
        /// RowDeletingErrorCustomMessage instead of the given message. Returns the handler's
        /// Cancel, or false when nobody subscribed, so unhandled errors never stop the batch.
        /// </summary>
        protected virtual bool OnDeleteError(Exception exception, string message, int errorCode, object key)
        {
            if (this.UseRowDeletingErrorCustomMessage)
            {
                message = this.RowDeletingErrorCustomMessage;
            }

            var handler = (EventHandler<RowDeletingStrategyErrorEventArgs>)this.Events[DeleteErrorEvent];
            if (handler != null)
            {
                var errorEventArgs = new RowDeletingStrategyErrorEventArgs(exception, errorCode, message, key);

                handler(this, errorEventArgs);

                return errorEventArgs.Cancel;
            }

            return false;
        }

        protected bool UseRowDeletingErrorCustomMessage
        {
            get => this._useRowDeletingErrorCustomMessage;
            set => this._useRowDeletingErrorCustomMessage = value;
        }

        protected string RowDeletingErrorCustomMessage
        {
            get => this._rowDeletingErrorCustomMessage;
            set => this._rowDeletingErrorCustomMessage = value;
        }

        protected virtual bool OnCheckPermission(object key)
        {
            return this.InvokeEvent(key, (EventHandler<RowDeletingStrategyEventArgs>)this.Events[CheckPermissionEvent]);
        }

        protected virtual bool OnBeforeDelete(object itemToDeleteKey)
        {
            return this.InvokeEvent(itemToDeleteKey, (EventHandler<RowDeletingStrategyEventArgs>)this.Events[BeforeDeleteEvent]);
        }

        private bool OnContinue(object key)
        {
            var customerSelectedKey = this.Events[ContinueEvent];

            return this.InvokeEvent(key, (EventHandler<RowDeletingStrategyEventArgs>)customerSelectedKey);
        }

        /// <summary>
        /// Clears the cancel reason first so a reason left from an earlier key or event cannot leak
        /// into this one; returns false when no handler is attached.
        /// </summary>
        private bool InvokeEvent(object key, EventHandler<RowDeletingStrategyEventArgs> handler)
        {
            this.CancelReason = null;
            this.CancelReasonText = string.Empty;

            if (handler != null)
            {
                var deletingEventArgs = new RowDeletingStrategyEventArgs(key);

                handler(this, deletingEventArgs);

                this.CancelReason = deletingEventArgs.CancelMessage;
                this.CancelReasonText = deletingEventArgs.CancelMessageText;

                return deletingEventArgs.Cancel;
            }

            return false;
        }

        protected virtual void OnAfterDelete(object key)
        {
            // Records the key before raising AfterDelete, so it stays in the result even if a
            // handler throws; overrides that skip base drop the key from the result.
            this._deletedKeys.Add(key);

            var handler = (EventHandler<RowDeletedStrategyEventArgs>)this.Events[AfterDeleteEvent];

            if (handler != null)
            {
                var deletedEventArgs = new RowDeletedStrategyEventArgs(key);

                handler(this, deletedEventArgs);
            }
        }

        private OptimaType? _optimaType = null;

        /// <summary>
        /// Caches the first result for the instance's lifetime; a first call with a null view fixes
        /// it at default(OptimaType) for every later view.
        /// </summary>
        private OptimaType GetOptimaType(IIdentifiedView view)
        {
            if (!_optimaType.HasValue)
            {
                if (view != null)
                {
                    _optimaType = ViewIdForOptimaType.GetTypeForListId(view.ViewId);
                }
                else
                {
                    _optimaType = default(OptimaType);
                }
            }

            return _optimaType.Value;
        }

        /// <summary>
        /// Ignores the key and always answers useLog true and useConfig false with the cached type;
        /// subclasses can override it to vary these per record.
        /// </summary>
        public virtual void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out OptimaType optimaType, out bool useConfig)
        {
            useLog = true;
            useConfig = false;
            optimaType = GetOptimaType(view);
        }
    }
}
