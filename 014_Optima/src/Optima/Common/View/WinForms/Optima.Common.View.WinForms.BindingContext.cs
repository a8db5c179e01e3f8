/*
 * Bit flags that select which binding directions are affected, with combined members for both
 * control updates and for all of them.
 */
using System;

namespace Optima.Common.View.WinForms
{
    [Flags]
    public enum BindingContext
    {
        ControlUpdateListChanged = 0x1,
        ControlUpdateItemChanged = 0x2,
        /// <summary>
        /// Combines 0x1 and 0x2 into 3, so All is 3 | 4 = 7.
        /// </summary>
        ControlUpdate = ControlUpdateListChanged | ControlUpdateItemChanged,
        DataSourceUpdate = 0x4,
        All = ControlUpdate | DataSourceUpdate
    }
}
