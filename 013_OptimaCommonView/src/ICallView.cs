/*
 * Pairs a ViewId with the IView attached through AttatchView.
 */
namespace Optima.Common.View
{
    public interface ICallView
    {
        ViewId ViewId { get; }
        IView View { get; }
        void AttatchView(IView view);
    }
}
