/*
 * Carries the cause with which the add-new-item-serial event was raised; the cause is fixed at
 * construction and read through AddCause.
 */
using System;

namespace Optima.Common.View.WinForms.Controls
{
    public class ListControlAddSerialArgs : EventArgs
    {
        #region Private fields

        /// <summary>
        /// Readonly, so handlers cannot change the cause.
        /// </summary>
        private readonly ListControlAddSerialCause addCause;

        #endregion

        /// <summary>
        /// Конструктор: инициализирует причину вызова события.
        /// </summary>
        public ListControlAddSerialArgs(ListControlAddSerialCause addCause)
        {
            this.addCause = addCause;
        }

        #region Public properties

        /// <summary>
        /// Причина вызова события ListControl.AddNewItemSerial.
        /// </summary>
        public ListControlAddSerialCause AddCause
        {
            get
            {
                return this.addCause;
            }
        }

        #endregion
    }
}
