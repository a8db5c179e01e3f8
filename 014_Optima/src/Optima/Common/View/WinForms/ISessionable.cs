// ISessionable: declared nowhere in the first commit; OpEditForm reads it. An edited item that carries the session
// (IAdoSession) it was read in: the edit form adopts that session when it has none of its own.
namespace Optima.Common.View.WinForms
{
    public interface ISessionable
    {
        object Session { get; }
    }
}
