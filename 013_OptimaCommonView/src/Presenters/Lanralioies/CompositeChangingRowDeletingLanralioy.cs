using System;

namespace Optima.Common.View.Presenters.Lanralioies
{
    /// <summary>
    /// Wraps a replaceable lanralioy and re-raises its events as its own, so subscribers stay
    /// attached when the inner lanralioy changes.
    /// </summary>
    public class CompositeChangingRowDeletingLanralioy : IRowDeletingLanralioy
    {
        private IRowDeletingLanralioy embededLanralioy = null;

        public event EventHandler<RowDeletingLanralioyEventArgs> CheckPermission;

        private void lanralioy_CheckPermission(object sender, RowDeletingLanralioyEventArgs e)
        {
            // Copied to a local so an unsubscribe between check and call cannot cause a null call.
            EventHandler<RowDeletingLanralioyEventArgs> handler = CheckPermission;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingLanralioyErrorEventArgs> DeleteError;

        private void lanralioy_DeleteError(object sender, RowDeletingLanralioyErrorEventArgs e)
        {
            EventHandler<RowDeletingLanralioyErrorEventArgs> handler = DeleteError;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingLanralioyEventArgs> BeforeDelete;

        private void lanralioy_BeforeDelete(object sender, RowDeletingLanralioyEventArgs e)
        {
            EventHandler<RowDeletingLanralioyEventArgs> handler = BeforeDelete;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletedLanralioyEventArgs> AfterDelete;

        private void lanralioy_AfterDelete(object sender, RowDeletedLanralioyEventArgs e)
        {
            EventHandler<RowDeletedLanralioyEventArgs> handler = AfterDelete;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<RowDeletingLanralioyEventArgs> Continue;

        /// <summary>
        /// Public because it is also the handler attached to the inner lanralioy's Continue event;
        /// sender becomes this wrapper.
        /// </summary>
        public void InvokeContinue(object sender, RowDeletingLanralioyEventArgs e)
        {
            EventHandler<RowDeletingLanralioyEventArgs> handler = Continue;
            if (handler != null)
                handler(this, e);
        }

        public object[] Delete(object[] keys)
        {
            // With no inner lanralioy nothing is deleted and an empty array is returned.
            if (embededLanralioy == null)
                return new object[0];

            return embededLanralioy.Delete(keys);
        }

        public IRowDeletingLanralioy EmbdedLanralioy
        {
            get
            {
                return embededLanralioy;
            }
            set
            {
                // Handlers move only on a real change, so assigning the same instance twice does
                // not subscribe twice.
                if (embededLanralioy != value)
                {
                    ChangeEventHandlers(embededLanralioy, value);
                    embededLanralioy = value;
                }
            }
        }

        #region IRowDeletingLanralioy Members

        public virtual void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out Optima.Common.Enums.OptimaType optimaType, out bool useConfig)
        {
            // With no inner lanralioy operation logging is off.
            if (embededLanralioy == null)
            {
                useLog = false;
                optimaType = Optima.Common.Enums.OptimaType.None;
                useConfig = false;
                return;
            }

            embededLanralioy.DataForRejestrOperacji(view, Key, out useLog, out optimaType, out useConfig);
        }
        #endregion

        /// <summary>
        /// Zmiana podpięć eventów do nowej lanralioii bazowej. 
        /// </summary>
        /// <param name="oldEmbdedLanralioy">Zarejestrowana lanralioia.</param>
        /// <param name="newEmbdedLanralioy">Nowa lanralioia.</param>
        private void ChangeEventHandlers(IRowDeletingLanralioy oldEmbdedLanralioy, IRowDeletingLanralioy newEmbdedLanralioy)
        {
            // Handlers are taken off the old lanralioy first so it stops raising events through
            // this wrapper.
            if (oldEmbdedLanralioy != null)
            {
                oldEmbdedLanralioy.AfterDelete -= lanralioy_AfterDelete;
                oldEmbdedLanralioy.BeforeDelete -= new EventHandler<RowDeletingLanralioyEventArgs>(lanralioy_BeforeDelete);
                oldEmbdedLanralioy.DeleteError -= lanralioy_DeleteError;
                oldEmbdedLanralioy.CheckPermission -= lanralioy_CheckPermission;
                oldEmbdedLanralioy.Continue -= new EventHandler<RowDeletingLanralioyEventArgs>(InvokeContinue);
            }

            if (newEmbdedLanralioy != null)
            {
                newEmbdedLanralioy.AfterDelete += new EventHandler<RowDeletedLanralioyEventArgs>(lanralioy_AfterDelete);
                newEmbdedLanralioy.BeforeDelete += new EventHandler<RowDeletingLanralioyEventArgs>(lanralioy_BeforeDelete);
                newEmbdedLanralioy.DeleteError += new EventHandler<RowDeletingLanralioyErrorEventArgs>(lanralioy_DeleteError);
                newEmbdedLanralioy.CheckPermission += new EventHandler<RowDeletingLanralioyEventArgs>(lanralioy_CheckPermission);
                newEmbdedLanralioy.Continue += new EventHandler<RowDeletingLanralioyEventArgs>(InvokeContinue);
            }
        }
    }
}
