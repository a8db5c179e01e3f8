// The program's own COM library IZIPMODLib written from its .NET callers.
namespace IZIPMODLib
{
    /// <summary>
    /// The callers import this library's namespace (using IZIPMODLib;) but name none of its types, so it
    /// holds only this anchor that makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
