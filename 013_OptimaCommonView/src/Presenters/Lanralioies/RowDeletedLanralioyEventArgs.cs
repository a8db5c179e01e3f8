using System;

namespace Optima.Common.View.Presenters.Lanralioies
{
    /// <summary>
    /// Argumenty podczas usuwania elementu.
    /// </summary>
    public class RowDeletedLanralioyEventArgs : EventArgs
    {
        /// <summary>
        /// Holds one key per event despite the field name.
        /// </summary>
        private readonly object keys = null;

        public RowDeletedLanralioyEventArgs(object key)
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
