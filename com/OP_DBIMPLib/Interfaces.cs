// The program's own COM library OP_DBIMPLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;
using CDNBase;

namespace OP_DBIMPLib
{
    /// <summary>Fetches a service library the program loads at run time (JPK, EDeklaracje, VATSTATUS_OPT, GUS_Z12...).</summary>
    public interface IPobierzBibliotekeUslugi
    {
        ILogin Login { get; set; }
        string NazwaBiblioteki { get; set; }
        void Wykonaj();
    }

    [ComImport]
    [Guid("0C3A0F5E-5D63-4B3A-9C0B-7E8A5B2F1D41")]
    [CoClass(typeof(PobierzBibliotekeUslugiClass))]
    public interface PobierzBibliotekeUslugi : IPobierzBibliotekeUslugi
    {
    }

    /// <summary>Updates a customer from the GUS register.</summary>
    public interface IAktualizacjaGUS
    {
        ILogin Login { get; set; }
        void Wykonaj();
    }

    /// <summary>Exchange rates of the NBP and ECB ({E389C0FF-9285-4195-8F07-7B3CBA082282}).</summary>
    public interface IKursyWalutNBP
    {
        ILogin Login { get; set; }
        string PobierzKursyEBCStr(DateTime data, int tryb);
    }

    /// <summary>Exchange with the XL system through its API library (DBImp.ImportXL2).</summary>
    public interface IImportXL2
    {
        string WersjaXL { get; }
        int WykonajSkrypt(string skrypt);
    }
}
