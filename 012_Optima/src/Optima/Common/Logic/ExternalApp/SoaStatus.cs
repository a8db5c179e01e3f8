/*
 * Three states with fixed codes; NotInstalled, 0, is the default value.
 */
namespace Optima.Common.Logic.ExternalApp
{
    public enum SoaStatus
    {
        NotInstalled = 0,
        Running = 1,
        Stopped = 2
    }
}
