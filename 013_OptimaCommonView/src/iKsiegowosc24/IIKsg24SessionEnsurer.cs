/*
 * Declares a single call, EnsureAuthorizedSilently, which reports its outcome as a bool.
 */
namespace Optima.Common.View.iKsiegowosc24
{
    public interface IIKsg24SessionEnsurer
    {
        bool EnsureAuthorizedSilently();
    }
}
