/*
 * Extends IId with an integer Typ, so implementers expose both Typ and Id.
 */
namespace Optima.Common.Helpers
{
    public interface ITypAndId : IId
    {
        int Typ { get; }
    }
}
