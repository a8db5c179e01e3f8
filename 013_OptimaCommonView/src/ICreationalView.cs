/*
 * Gives a view read-only access to an IViewFactory instance.
 */
namespace Optima.Common.View
{
    public interface ICreationalView
    {
        IViewFactory ViewFactory { get; }
    }
}
