/*
 * Declares CleanSilently, a void method taking one boolean safeMode argument.
 */
namespace Cleanup
{
    internal interface ICleanable
    {
        void CleanSilently(bool safeMode);
    }
}
