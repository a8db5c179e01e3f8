/*
 * Contract for objects exposing one integer identifier through a read-only Id property.
 */
namespace Optima.Common.Helpers
{
    public interface IId
    {
        int Id { get; }
    }
}
