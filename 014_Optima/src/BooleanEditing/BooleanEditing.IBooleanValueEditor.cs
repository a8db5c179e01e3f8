/*
 * Contract for an editor that exposes its current value as a bool and raises an event when the
 * edit value changes.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;

namespace BooleanEditing
{
    internal interface IBooleanValueEditor
    {
        bool BooleanValue
        {
            get;
        }

        event EventHandler EditValueChanged;
    }
}
