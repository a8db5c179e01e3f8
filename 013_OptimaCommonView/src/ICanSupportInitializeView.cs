/*
 * Lets an IInitialableView register with the implementing object.
 */
namespace Optima.Common.View
{
    public interface ICanSupportInitializeView
    {
        void Register(IInitialableView view);
    }
}
