// The program's own COM library IOP_KALBLib written from its .NET callers.
namespace IOP_KALBLib
{
    /// <summary>
    /// The callers import this library's namespace (using IOP_KALBLib;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
