/*
 * Object and event-logging view that also exposes PrintoutName and ApplicationName strings.
 */
namespace Optima.Common.View
{
    public interface ISupportCurrentViewPrinting : IOptimaObjectView, IEventLoggingView
    {
        string PrintoutName { get;}
        string ApplicationName { get;}
    }
}
