/*
 * Deletes rows by passing each key straight to an OpCollection supplied by the caller. No filter
 * is built and no session is saved here. Operation-log data is reported as off.
 */
using Optima.Common.Enums;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Strategia usuwania. 
    /// </summary>
    /// <remarks>Stosować przy kolekcjach iClientCollection na bindingu.</remarks>
    public class ComListRowDeletingStrategy : RowDeletingStrategyBase
    {
        /// <summary>
        /// The field is protected so derived strategies can use the same collection.
        /// </summary>
        protected readonly OpCollection collection;

        public ComListRowDeletingStrategy(OpCollection collection)
        {
            this.collection = collection;
        }

        #region IRowDeletingStrategy Members

        protected override void DeleteItem(object key)
        {
            // The key goes through unchanged, so its format must match what OpCollection.Delete
            // expects.
            collection.Delete(key);
        }

        public override void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out OptimaType optimaType, out bool useConfig)
        {
            useLog = false;
            useConfig = false;
            optimaType = OptimaType.None;
        }
        #endregion
    }
}
