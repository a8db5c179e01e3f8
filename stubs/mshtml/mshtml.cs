// Stands in for Microsoft.mshtml (Internet Explorer's document object model, COM interop): the members OpOnlineWindow calls.
using System.Collections;

namespace mshtml
{
    /// <summary>The shown page: emptied, written anew, its links read.</summary>
    public interface IHTMLDocument2
    {
        void clear();

        void writeln(params object[] psarray);

        void close();

        IHTMLElementCollection links { get; }
    }

    /// <summary>Elements of a page, enumerated.</summary>
    public interface IHTMLElementCollection : IEnumerable
    {
    }
}
