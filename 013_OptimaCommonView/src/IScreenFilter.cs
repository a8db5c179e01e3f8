/*
 * Read-only contract exposing a single ScreenFilter string.
 */
namespace Optima.Common.View
{
    public interface IScreenFilter
    {
        string ScreenFilter { get;}
    }    
}
