/*
 * Deletes rows by opening a fresh Optima COM session for each key. It creates the collection
 * object named by the stored collection id, deletes through a "keyField = key" filter, and saves
 * that session before disposing it. The second constructor also turns on a custom error message
 * kept by the base class. Operation-log data is turned off.
 */
using System;
using Optima.Common.Enums;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Strategia usuwania. 
    /// </summary>
    /// <remarks>Stosować przy kolekcjach iClientCollection na bindingu.</remarks>
    public class ComBasedRowDeletingStrategy : RowDeletingStrategyBase
    {
        private readonly string collection = string.Empty;
        private readonly string keyField = string.Empty;
        private readonly IOptimaAccess optimaAccess;

        public IOptimaAccess OptimaAccess
        {
            get { return optimaAccess; }
        }

        public string Collection
        {
            get { return collection; }
        }

        public string KeyField
        {
            get { return keyField; }
        }

        public ComBasedRowDeletingStrategy(IOptimaAccess optimaAccess, string collectionId, string keyField)
        {
            this.optimaAccess = optimaAccess;
            this.collection = collectionId;
            this.keyField = keyField;
        }

        public ComBasedRowDeletingStrategy(IOptimaAccess optimaAccess, string collectionId, string keyField,
            string rowDeletingErrorCustomMessage)
            : this(optimaAccess, collectionId, keyField)
        {
            // These two base-class settings are set only by this overload. The three-argument
            // constructor leaves them unchanged.
            UseRowDeletingErrorCustomMessage = true;
            RowDeletingErrorCustomMessage = rowDeletingErrorCustomMessage;
        }

        #region IRowDeletingStrategy Members

        protected override void DeleteItem(object key)
        {
            if (String.IsNullOrEmpty(keyField))
                throw new InvalidOperationException("KeyField not set");

            // Each call owns its session, and the using block disposes it even when the delete or
            // the save throws.
            using (var session = this.optimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The collection is looked up by the id given in the constructor, so a wrong id
                // fails here rather than at construction.
                var collection =
                    (CDNBase.ICollection)session.CreateObject(this.collection, null);
                collection.Delete(String.Format("{0} = {1}", keyField, key));

                // The save is per key, so every deleted item is committed by its own session.
                session.Save();
            }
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
