/*
 * View contract that sets and returns MRU items as a MruDictionary.
 */
using Optima.Common.View.Presenters.Lookups;

namespace Optima.Common.View.MRU
{
    public interface IMruPersistView
    {
        void SetMruItems(MruDictionary items);
        MruDictionary GetMruItems();
    }
}
