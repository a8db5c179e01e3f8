// The program's own COM library OP_SEKLib written from its .NET callers.
using CDNBase;

namespace OP_SEKLib
{
    /// <summary>A document of the document register (secretariat).</summary>
    public interface IDokNag
    {
        ISession Session { get; }
        int Typ { get; set; }
        string Tytul { get; set; }
        int Katalog { get; set; }
        int WydrukiBr { get; set; }
        int WydrukiBrDekTyp { get; set; }
        int WydrukiBrDekID { get; set; }
        object Numerator { get; }
        ICollection Atrybuty { get; }
        void DodajPlik(string sciezka);
    }

    /// <summary>The numbering of a document: the definition (its numbering scheme) and the series (register) it takes.</summary>
    public interface INumerator
    {
        CDNHeal.IDefinicjaDokumentu DefinicjaDokumentu { get; set; }
        string Rejestr { get; set; }
    }
}
