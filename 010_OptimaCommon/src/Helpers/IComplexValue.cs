/*
 * Contract for a value that exposes an object together with an Active flag.
 */
namespace Optima.Common.Helpers
{
    public interface IComplexValue
    {
        bool Active { get; }
        object Value { get; }
    }
}
