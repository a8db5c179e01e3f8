// The program's own COM library IOP_SLOW written from its .NET callers.
namespace IOP_SLOW
{
    /// <summary>
    /// The callers import this library's namespace (using IOP_SLOW;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
