using System;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Argumenty podczas usuwania elementu.
    /// </summary>
    public class RowDeletedStrategyEventArgs : EventArgs
    {
        /// <summary>
        /// Holds one key per event despite the field name.
        /// </summary>
        private readonly object keys = null;

        public RowDeletedStrategyEventArgs(object key)
        {
            this.keys = key;
        }

        /// <summary>
        /// Klucze elementów podlegające usunięciu. 
        /// </summary>
        public object Key
        {
            get { return keys; }
        }
    }
}
