/*
 * Lets an IChangeableSessionView register with the implementing object for tracking.
 */
namespace Optima.Common.View
{
    public interface ICanTrackSession
    {
        void Register(IChangeableSessionView sessionView);
    }
}
