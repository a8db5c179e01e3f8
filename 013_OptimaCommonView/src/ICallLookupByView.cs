/*
 * Pairs a ViewId with the ILookupListView attached through AttatchView.
 */
namespace Optima.Common.View
{
    public interface ICallLookupByView
    {
        ViewId ViewId { get; }
        ILookupListView View { get; }
        void AttatchView(ILookupListView view);
    }
}
