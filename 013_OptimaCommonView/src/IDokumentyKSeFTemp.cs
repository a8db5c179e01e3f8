/*
 * Declares two contracts. The first is a read-only date range. The second is a multi-list lookup
 * view that also reports its KSeF context, its date range and whether that range is used, and a
 * cancellation token. It can accept a KSeF status code with a message and can marshal a delegate
 * through Invoke.
 */
using System;
using System.Threading;

using CDNBaseW;

using Optima.Common.Helpers;
using Optima.Common.View.Enums;

namespace Optima.Common.View
{
    public interface IDokumentyKSeFDateRageTemp
    {
        DateTime DateFrom { get; }
        DateTime DateTo { get; }
    }

    public interface IDokumentyKSeFTemp : IMultiListView, ILookupListView
    {
        KSeFContextViewEnum KSeFContextView { get; }

        DateTime DateFrom { get; }
        DateTime DateTo { get; }
        bool UseDateRange { get; }

        CancellationToken CancellationToken { get; }

        new void RefreshDataTS();
        void SetKSeFStatus(int _status, string _message);

        object Invoke(Delegate method);
    }
}
