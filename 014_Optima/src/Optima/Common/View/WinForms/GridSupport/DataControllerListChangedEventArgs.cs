using System;

namespace Optima.Common.View.WinForms.GridSupport
{
    /// <summary>
    /// Параметры события изменения списка данных клиентского представления грида.
    /// </summary>
    public class DataControllerListChangedEventArgs : EventArgs
    {
        private readonly object item;

        /// <summary>
        /// The item is stored as passed; null is accepted and is then returned by Item.
        /// </summary>
        public DataControllerListChangedEventArgs(object item)
        {
            this.item = item;
        }

        /// <summary>
        /// Объект, изменения которого привели к обновлению списка.
        /// </summary>
        public object Item
        {
            get { return item; }
        }
    }
}
