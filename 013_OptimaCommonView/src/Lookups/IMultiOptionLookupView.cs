/*
 * Extends ILookupView with a write-only array of LookupOption values and one selected option, with
 * changing and changed events. It also has methods to apply or cancel a pending option.
 */
using System;

namespace Optima.Common.View.Lookups
{
    public interface IMultiOptionLookupView : ILookupView
    {
        event EventHandler<LookupOptionChangingEventArgs> SelectedOptionChanging;
        event EventHandler SelectedOptionChanged;

        LookupOption[] LookupOptions { set; }
        LookupOption SelectedLookupOption { get; set; }

        bool PerformLookupOnSelectedOptionChange { get; set; }
        void ApplyPendingOption();
        void CancelPendingOption();
    }
}
