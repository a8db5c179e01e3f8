/*
 * Deletes rows from a COM client collection one key at a time, guarding each removal with a saved
 * snapshot of the collection state. DeleteItem snapshots through the StateManager, issues a
 * filtered delete, and then either restores the snapshot on a COMException or accepts it. The
 * Delete override commits the collection's session once the base deletion returns. Operation-log
 * data is switched off for this strategy.
 */
using System;
using System.Runtime.InteropServices;
using CDNBase;
using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Strategia usuwania elementów kolekcji IClientCollection z zabezpieczniem 
    /// zapisania stanu kolekcji przed usunięciem elementu.
    /// </summary>
    /// <remarks>Stosować przy kolekcjach COM na bindingu.</remarks>
    public class ClientCollectionStateDeletingStrategy : RowDeletingStrategyBase
    {
        private readonly IClientCollection clientCollection;
        private readonly string keyField;
        private readonly StateManager state;

        public ClientCollectionStateDeletingStrategy(IClientCollection clientCollection, string keyField)
        {
            this.clientCollection = clientCollection;
            this.keyField = keyField;

            // OnlyLastState keeps only the latest snapshot, which is enough because each
            // DeleteItem saves, then restores or accepts, before the next one starts.
            this.state = new StateManager(clientCollection, StateManager.SaveStateMethod.OnlyLastState);
        }

        /// <summary>
        /// Usunięcie elementu z kolekcji. 
        /// </summary>
        /// <param name="key">Wartość KeyField identyfikującego usuwny obiekt kolekcji.</param>
        protected override void DeleteItem(object key)
        {
            // This check runs before SaveState, so a missing key field leaves no pending snapshot.
            if (String.IsNullOrEmpty(keyField))
                throw new InvalidOperationException("KeyField not set");

            state.SaveState();

            try
            {
                // The key is placed into a filter expression, so keyField "Id" and key 42 give "Id
                // = 42".
                clientCollection.Delete(String.Format("{0} = {1}", keyField, key));
            }
            catch (COMException)
            {
                // Only a COMException rolls back the snapshot; it is rethrown afterwards. Any
                // other exception skips both RestoreState and AcceptState.
                state.RestoreState();
                throw;
            }

            state.AcceptState();
        }

        public override object[] Delete(object[] keys)
        {
            var removedKeys = base.Delete(keys);
            // The session is saved once, after the base Delete has returned.
            clientCollection.Session.Save();
            return removedKeys;
        }

        #region IRowDeletingStrategy Members

        public override void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out OptimaType optimaType, out bool useConfig)
        {
            useLog = false;
            useConfig = false;
            optimaType = OptimaType.None;
        }
        #endregion
    }
}
