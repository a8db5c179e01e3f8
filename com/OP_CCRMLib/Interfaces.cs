// The program's own COM library OP_CCRMLib written from its .NET callers.
using System;
using CDNBase;

namespace OP_CCRMLib
{
    /// <summary>An operator's task (CRM).</summary>
    public interface IOpeZadanie
    {
        int OpeId { get; set; }
        int ZlecajacyId { get; set; }
        string BazaGUID { get; set; }
        int SzablonId { get; set; }
        int Lp { get; set; }
        string Opis { get; set; }
        DateTime Termin { get; set; }
        int PokazTermin { get; set; }
        int Automat { get; set; }
        int PanelInfo { get; set; }
        int Podzadanie { get; set; }
        ICollection Podzadania { get; }
    }

    /// <summary>Template of repeated operator tasks.</summary>
    public interface IOpeZadanieSzablon
    {
        int ID { get; }
        string Opis { get; }
        int Nieaktywny { get; }
        int Cykl { get; }
        DateTime CyklStart { get; }
        int CyklCo { get; }
        int CyklDzien { get; }
        IStempel Stempel { get; }
        ICollection BazyDanych { get; }
        ICollection Podzadania { get; }
    }

    /// <summary>A company database and operator a task template is generated for.</summary>
    public interface IOpeZadanieSzablonBaza
    {
        int ID { get; }
        int Lp { get; set; }
        string BazaGUID { get; set; }
        int OpeId { get; set; }
    }

    /// <summary>A subtask of a task template.</summary>
    public interface IOpeZadanieSzablonElem
    {
        int ID { get; }
        string Opis { get; }
    }

    /// <summary>A CRM contact.</summary>
    public interface IKontakt
    {
        int CyklId { get; }
    }
}
