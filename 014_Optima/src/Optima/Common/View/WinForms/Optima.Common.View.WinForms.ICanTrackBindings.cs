/*
 * Contract for an object that accepts IBindingView instances to track.
 */
namespace Optima.Common.View.WinForms
{
    public interface ICanTrackBindings
    {
        void Register(IBindingView bindingView);
    }
}
