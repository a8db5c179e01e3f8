// The program's own COM library OP_CSRSLib written from its .NET callers.
namespace OP_CSRSLib
{
    /// <summary>A link between a document and the object it came from (an e-mail, another document).</summary>
    public interface IDokRelacja
    {
        int ParentTyp { get; }
        string ParentGUID { get; }
        int DokumentTyp { get; }
        int DokumentId { get; }
    }
}
