/*
 * Debug, Abort, Ignore or IgnoreAll as the response to an assertion.
 */
namespace Optima.Common.View.WinForms.TraceListener
{
    public enum AssertResult
    {
        Debug,
        Abort,
        Ignore,
        IgnoreAll
    }
}
