/*
 * Sublist adding a SwapItems event with UpDownSublistEventArgs, an AfterSwapItems event and an
 * UpDownDisabled switch.
 */
using System;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View
{
    public interface IComUpDownSublistView : IComSublistView
    {
        event EventHandler<UpDownSublistEventArgs> SwapItems;
        event EventHandler AfterSwapItems;

        bool UpDownDisabled { get; set; }
    }
}
