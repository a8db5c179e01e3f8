// The program's own COM library OP_DBIMPLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;
using CDNBase;

namespace OP_DBIMPLib
{
    /// <summary>
    /// Stand-in for the maker's library service: the real component downloads the named library into
    /// CDN.DaneBinarne for programs whose licence covers it. The licence check stays in force: this
    /// machine has no licence server, so every download is refused.
    /// </summary>
    [ProgId("DBImp.PobierzBibliotekeUslugi")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PobierzBibliotekeUslugiClass : PobierzBibliotekeUslugi
    {
        public virtual ILogin Login { get; set; }

        public virtual string NazwaBiblioteki { get; set; }

        public virtual void Wykonaj()
        {
            Licensing.Refuse(Login, "pobranie biblioteki usługi " + NazwaBiblioteki);
        }
    }

    /// <summary>Stand-in for the maker's update of the GUS register module: refused like every licensed download.</summary>
    [ProgId("DBImp.AktualizacjaGUS")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AktualizacjaGUSClass : IAktualizacjaGUS
    {
        public virtual ILogin Login { get; set; }

        public virtual void Wykonaj()
        {
            Licensing.Refuse(Login, "aktualizacja modułu rejestru GUS");
        }
    }

    /// <summary>
    /// Stand-in for the maker's exchange-rate service, which serves the ECB rates only to programs under
    /// warranty. It answers as that service does when the warranty cannot be confirmed.
    /// </summary>
    [Guid("E389C0FF-9285-4195-8F07-7B3CBA082282")]
    [ProgId("DBImp.KursyWalutNBP")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KursyWalutNBPClass : IKursyWalutNBP
    {
        public virtual ILogin Login { get; set; }

        public virtual string PobierzKursyEBCStr(DateTime data, int tryb)
        {
            if (Login == null)
                throw new COMException("Operator nie jest zalogowany.", Licensing.E_FAIL);
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><odpowiedz><gwarancja_brak/></odpowiedz>";
        }
    }

    /// <summary>Stand-in for the XL system API library, which is not installed on this machine.</summary>
    [ProgId("DBImp.ImportXL2")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ImportXL2Class : IImportXL2
    {
        public virtual string WersjaXL
        {
            get { throw Licensing.XlMissing(); }
        }

        public virtual int WykonajSkrypt(string skrypt)
        {
            throw Licensing.XlMissing();
        }
    }

    internal static class Licensing
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_ACCESSDENIED = unchecked((int)0x80070005);

        internal static void Refuse(ILogin login, string what)
        {
            if (login == null)
                throw new COMException("Operator nie jest zalogowany.", E_FAIL);
            throw new COMException("Licencja nie pozwala na: " + what + " (brak połączenia z serwerem licencji).", E_ACCESSDENIED);
        }

        internal static COMException XlMissing()
        {
            return new COMException("Biblioteka API systemu XL nie jest zainstalowana.", E_FAIL);
        }
    }
}
