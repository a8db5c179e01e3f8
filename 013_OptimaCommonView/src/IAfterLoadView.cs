/*
 * Disposable view exposing an AfterLoad event and an AfterLoadFired flag.
 */
using System;

namespace Optima.Common.View
{
    public interface IAfterLoadView : IView, IDisposable
    {
        event EventHandler AfterLoad;

        bool AfterLoadFired { get; }
    }
}
