/*
 * Wraps an existing IList<T> in a BindingList with adding and removing turned on, and passes the
 * inherited AddingNew event through the IAddingNewBindingList interface, so a caller holding only
 * that interface can subscribe to it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Optima.Common
{
    public class COMBindingList<T> : BindingList<T>, IAddingNewBindingList
    {
        #region Constructors

        /// <summary>
        /// COM BindingList
        /// </summary>
        /// <param name="list"></param>
        public COMBindingList(IList<T> list)
            : base(list)
        {
            AllowNew = true;
            AllowRemove = true;
        }

        #endregion Constructors

        #region Event Part

        /// <summary>
        /// Implementing IAddingNewBindingList - adding AddingNew event
        /// </summary>
        event AddingNewEventHandler IAddingNewBindingList.AddingNew
        {
            add { AddingNew += value; }
            remove { AddingNew -= value; }
        }

        #endregion Event Part
    }
}
