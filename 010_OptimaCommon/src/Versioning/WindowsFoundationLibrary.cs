/*
 * Numbers four .NET foundation libraries from 0: WCF, WPF, WF and CardSpace.
 */
namespace Optima.Common.Versioning
{
    public enum WindowsFoundationLibrary
    {
        WCF = 0,
        WPF = 1,
        WF = 2,
        CardSpace = 3
    }
}
