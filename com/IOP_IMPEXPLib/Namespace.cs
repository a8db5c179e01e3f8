// The program's own COM library IOP_IMPEXPLib written from its .NET callers.
namespace IOP_IMPEXPLib
{
    /// <summary>
    /// The callers import this library's namespace (using IOP_IMPEXPLib;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
