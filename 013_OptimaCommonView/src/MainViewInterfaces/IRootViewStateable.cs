/*
 * Exposes a read-write RootViewState together with a ViewStateChanged event.
 */
using System;

namespace Optima.Common.View.MainViewInterfaces {
    public interface IRootViewStateable {
        event EventHandler ViewStateChanged;
        RootViewState ViewState { get; set; }
    }
}
