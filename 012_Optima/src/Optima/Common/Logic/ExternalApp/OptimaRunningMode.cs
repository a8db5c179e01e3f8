/*
 * Three running modes, 0 to 2; Normal, 0, is the default.
 */
namespace Optima.Common.Logic.ExternalApp
{
    public enum OptimaRunningMode
    {
        Normal,
        Asp,
        Cloud,
    }
}
