// The program's own COM library OP_SrvCenLib written from its .NET callers.
namespace OP_SrvCenLib
{
    /// <summary>
    /// The callers import this library's namespace (using OP_SrvCenLib;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
