/*
 * Contract for a lookup that keeps a validity flag for each key object and reports whether it is
 * cancelling, focusing or closed. It also exposes a NotCancelled event that RaiseNotCancelled lets
 * other code raise on demand.
 */
using Optima.Common.View.WinForms;
using System;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraRichEdit;
using DevExpress.XtraGrid.Layout;

namespace CancellableLookups
{
    internal interface ICancellableLookup
    {
        IDictionary<Object, bool> LookupValid { get; }
        bool Cancelling { get; }
        event EventHandler NotCancelled;
        void RaiseNotCancelled();
        /// <summary>
        /// The only settable state here, so callers can mark or clear focusing from outside.
        /// </summary>
        bool IsFocusing { get; set; }
        bool IsClosed { get; }
    }
}
