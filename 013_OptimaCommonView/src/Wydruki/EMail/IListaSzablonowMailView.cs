/*
 * Provider list and lookup list view with a link mode, a procedure id, and linked and unlinked
 * visibility flags.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Wydruki.EMail {
    public interface IListaSzablonowMailView : IProviderListView, ILookupListView
    {
        bool LinkMode { get; set; }

        int LinkProcId { get; set; }

        bool ShowLinked { get; set; }

        bool ShowUnlinked { get; set; }
    }
}
