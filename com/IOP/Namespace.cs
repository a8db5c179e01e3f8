// The program's own COM library IOP written from its .NET callers.
namespace IOP
{
    /// <summary>
    /// The callers import this library's namespace (using IOP;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
