/*
 * None, Next and Prev; None is 0, so it is the default.
 */
namespace Optima.Common.View
{
    public enum EditSerial
    {
        None,
        Next,
        Prev
    }
}
