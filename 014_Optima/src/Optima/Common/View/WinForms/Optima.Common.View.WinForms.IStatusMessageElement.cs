/*
 * Contract for a read-only status message together with its change event.
 */
using System;

namespace Optima.Common.View.WinForms
{
    public interface IStatusMessageElement
    {
        event EventHandler StatusMessageChanged;
        string StatusMessage { get; }
    }
}
