/*
 * Wraps a deleting strategy that can be swapped at run time and re-raises its events as its own.
 * Setting EmbdedStrategy unsubscribes the forwarding handlers from the old strategy and subscribes
 * them on the new one, so listeners attached to the composite stay attached across swaps. Each
 * handler replaces the sender with the composite. Delete and DataForRejestrOperacji delegate to
 * the embedded strategy and fall back to empty results when none is set.
 */
using System;

namespace Optima.Common.View.Presenters.Strategies
{
    public class CompositeChangingRowDeletingStrategy : IRowDeletingStrategy
    {
        /// <summary>
        /// While this is null, Delete returns an empty array and logging is reported as off.
        /// </summary>
        private IRowDeletingStrategy embededStrategy = null;

        public event EventHandler<RowDeletingStrategyEventArgs> CheckPermission;

        private void strategy_CheckPermission(object sender, RowDeletingStrategyEventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave the call on null.
            EventHandler<RowDeletingStrategyEventArgs> handler = CheckPermission;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingStrategyErrorEventArgs> DeleteError;

        private void strategy_DeleteError(object sender, RowDeletingStrategyErrorEventArgs e)
        {
            EventHandler<RowDeletingStrategyErrorEventArgs> handler = DeleteError;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingStrategyEventArgs> BeforeDelete;

        private void strategy_BeforeDelete(object sender, RowDeletingStrategyEventArgs e)
        {
            EventHandler<RowDeletingStrategyEventArgs> handler = BeforeDelete;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletedStrategyEventArgs> AfterDelete;

        private void strategy_AfterDelete(object sender, RowDeletedStrategyEventArgs e)
        {
            EventHandler<RowDeletedStrategyEventArgs> handler = AfterDelete;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingStrategyEventArgs> Continue;

        /// <summary>
        /// This is public and serves as the forwarding handler for the embedded strategy's
        /// Continue. Calling it directly raises Continue with the composite as sender.
        /// </summary>
        public void InvokeContinue(object sender, RowDeletingStrategyEventArgs e)
        {
            EventHandler<RowDeletingStrategyEventArgs> handler = Continue;
            if (handler != null)
                handler(this, e);
        }

        public object[] Delete(object[] keys)
        {
            // With no embedded strategy, nothing is deleted and an empty key array comes back, not
            // null.
            if (embededStrategy == null)
                return new object[0];

            return embededStrategy.Delete(keys);
        }

        public IRowDeletingStrategy EmbdedStrategy
        {
            get
            {
                return embededStrategy;
            }
            set
            {
                // Assigning the same instance again is ignored, so the forwarding handlers are not
                // subscribed twice.
                if (embededStrategy != value)
                {
                    // The field still holds the old strategy here, so the handlers must be moved
                    // before the assignment below.
                    ChangeEventHandlers(embededStrategy, value);
                    embededStrategy = value;
                }
            }
        }

        #region IRowDeletingStrategy Members

        /// <summary>
        /// Without an embedded strategy, the out values default to no logging, OptimaType.None and
        /// no configuration.
        /// </summary>
        public virtual void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out Optima.Common.Enums.OptimaType optimaType, out bool useConfig)
        {
            if (embededStrategy == null)
            {
                useLog = false;
                optimaType = Optima.Common.Enums.OptimaType.None;
                useConfig = false;
                return;
            }

            embededStrategy.DataForRejestrOperacji(view, Key, out useLog, out optimaType, out useConfig);
        }
        #endregion

        /// <summary>
        /// Zmiana podpięć eventów do nowej strategii bazowej. 
        /// </summary>
        /// <param name="oldEmbdedStrategy">Zarejestrowana strategia.</param>
        /// <param name="newEmbdedStrategy">Nowa strategia.</param>
        private void ChangeEventHandlers(IRowDeletingStrategy oldEmbdedStrategy, IRowDeletingStrategy newEmbdedStrategy)
        {
            if (oldEmbdedStrategy != null)
            {
                oldEmbdedStrategy.AfterDelete -= strategy_AfterDelete;
                // Removing through a new delegate instance works because delegates compare equal
                // when target and method match.
                oldEmbdedStrategy.BeforeDelete -= new EventHandler<RowDeletingStrategyEventArgs>(strategy_BeforeDelete);
                oldEmbdedStrategy.DeleteError -= strategy_DeleteError;
                oldEmbdedStrategy.CheckPermission -= strategy_CheckPermission;
                oldEmbdedStrategy.Continue -= new EventHandler<RowDeletingStrategyEventArgs>(InvokeContinue);
            }

            // Handlers are added only to a non-null strategy, so setting the property to null just
            // detaches the old one.
            if (newEmbdedStrategy != null)
            {
                newEmbdedStrategy.AfterDelete += new EventHandler<RowDeletedStrategyEventArgs>(strategy_AfterDelete);
                newEmbdedStrategy.BeforeDelete += new EventHandler<RowDeletingStrategyEventArgs>(strategy_BeforeDelete);
                newEmbdedStrategy.DeleteError += new EventHandler<RowDeletingStrategyErrorEventArgs>(strategy_DeleteError);
                newEmbdedStrategy.CheckPermission += new EventHandler<RowDeletingStrategyEventArgs>(strategy_CheckPermission);
                newEmbdedStrategy.Continue += new EventHandler<RowDeletingStrategyEventArgs>(InvokeContinue);
            }
        }
    }
}
