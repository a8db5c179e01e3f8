/*
 * Suspend, resume and refresh operations for a view's data bindings.
 */
namespace Optima.Common.View
{
    public interface IBindingManager
    {
        void SuspendBinding();
        void ResumeBinding();
        void RefreshBindings();
    }
}
