// The program's own COM library IOP_DBIMPLib written from its .NET callers.
namespace IOP_DBIMPLib
{
    /// <summary>
    /// The callers import this library's namespace (using IOP_DBIMPLib;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
