/*
 * Keeps a list of OptimaType values and raises CollectionChanged after changes. Single changes
 * made through Add, Clear, removal or the indexer reach the CollectionBase completion hooks, each
 * of which calls notifyChange. The batch methods raise modificationCounter around their work so
 * those hook notifications are suppressed, then send one notification once the counter is back to
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Optima.Common.Enums
{
    public class OptimaTypeCollection : CollectionBase
    {
        /// <summary>
        /// Depth of open batches; notifications are raised only while it is zero.
        /// </summary>
        private int modificationCounter;
        #region Events

        public event EventHandler CollectionChanged;

        #endregion

        #region Public methods

        public void Add(OptimaType optimaType)
        {
            this.List.Add(optimaType);
        }

        public void AddRange(OptimaType[] optimaTypes)
        {
            this.beginUpdate();
            try
            {
                this.addRange(optimaTypes);
            }
            finally
            {
                this.endUpdate();
            }

            // Runs after the finally, so one event covers the whole range; if adding throws, the
            // counter is still restored but this notification is skipped.
            this.notifyChange();
        }

        public void ClearAndAdd(OptimaType optimaType)
        {
            this.beginUpdate();
            try
            {
                // Clear fires OnClearComplete, whose notification is swallowed here because the
                // batch is open.
                this.Clear();
                this.Add(optimaType);
            }
            finally
            {
                this.endUpdate();
            }

            this.notifyChange();
        }

        public void ClearAndAddRange(OptimaType[] optimaTypes)
        {
            this.beginUpdate();
            try
            {
                this.Clear();
                this.addRange(optimaTypes);
            }
            finally
            {
                this.endUpdate();
            }

            this.notifyChange();
        }

        public OptimaType[] ToArray()
        {
            // Copies the stored items into a new typed array, so later changes to the collection
            // do not show in it.
            return (OptimaType[])this.InnerList.ToArray(typeof(OptimaType));
        }

        public bool Contains(OptimaType optimaType)
        {
            return this.List.Contains(optimaType);
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            this.notifyChange();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            this.notifyChange();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            this.notifyChange();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            this.notifyChange();
        }

        #endregion

        #region Private methods

        private void addRange(IEnumerable<OptimaType> optimaTypes)
        {
            foreach (OptimaType optimaType in optimaTypes)
            {
                this.Add(optimaType);
            }
        }

        private void beginUpdate()
        {
            this.modificationCounter++;
        }

        private void endUpdate()
        {
            // The guard keeps the counter from going below zero if endUpdate is called more often
            // than beginUpdate.
            if (this.modificationCounter > 0)
            {
                this.modificationCounter--;
            }
        }

        private bool isReady
        {
            get
            {
                return this.modificationCounter == 0;
            }
        }

        private void notifyChange()
        {
            // With no subscribers nothing is raised; the sender is the collection itself with
            // empty event args.
            if (this.isReady && this.CollectionChanged != null)
            {
                this.CollectionChanged(this, EventArgs.Empty);
            }
        }

        #endregion

    }
}
