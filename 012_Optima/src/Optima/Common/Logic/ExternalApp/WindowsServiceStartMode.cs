/*
 * Two start modes with fixed codes: Manual 0, Automatic 1.
 */
namespace Optima.Common.Logic.ExternalApp
{
    public enum WindowsServiceStartMode
    {
        Manual = 0,
        Automatic = 1
    }
}
