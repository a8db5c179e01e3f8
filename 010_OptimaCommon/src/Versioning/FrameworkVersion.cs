/*
 * .NET Framework versions 1.0 through 4.0 Client Profile, numbered 0 to 6 in release order.
 */
namespace Optima.Common.Versioning
{
    public enum FrameworkVersion
    {
        Fx10 = 0,
        Fx11 = 1,
        Fx20 = 2,
        Fx30 = 3,
        Fx35 = 4,
        Fx40 = 5,
        Fx40ClientProfile = 6
    }
}
