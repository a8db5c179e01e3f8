/*
 * Event arguments that carry a collection and an optional data source object; replacing the
 * collection through its setter raises a flag that the CollectionChanged property exposes.
 */
using System;
using System.Collections.Generic;
using CDNBase;

namespace Optima.Common.View
{
    public class DataSourceEventArgs : EventArgs
    {
        private object m_dataSource;
        private ICollection m_collection;
        private bool m_collectionChanged;

        /// <summary>
        /// Neither constructor sets the changed flag, so it starts false even when a collection is
        /// supplied here.
        /// </summary>
        public DataSourceEventArgs(ICollection collection)
        {
            this.m_collection = collection;
        }

        public DataSourceEventArgs(ICollection collection, object dataSource)
            : this(collection)
        {
            this.m_dataSource = dataSource;
        }

        public ICollection Collection
        {
            get { return this.m_collection; }
            set
            {
                // The comparison is by reference, so assigning the same instance again leaves the
                // flag unchanged.
                if (m_collection != value)
                {
                    this.m_collection = value;
                    // Nothing resets the flag, so once set it stays true for this instance.
                    this.m_collectionChanged = true;
                }
            }
        }

        public object DataSource
        {
            get { return this.m_dataSource; }
            set { this.m_dataSource = value; }
        }

        public bool CollectionChanged
        {
            get { return this.m_collectionChanged; }
        }
    }
}
