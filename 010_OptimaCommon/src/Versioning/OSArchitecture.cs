/*
 * Processor architecture of the operating system: Unknown (0), x86 (1) or x64 (2).
 */
namespace Optima.Common.Versioning
{
    public enum OSArchitecture
    {
        Unknown = 0,
        x86 = 1,
        x64 = 2
    }
}
