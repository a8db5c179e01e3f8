// The program's own COM library OP_IMPEXPLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;

namespace OP_IMPEXPLib
{
    /// <summary>The settings of one off-line export or import, as its callers set them.</summary>
    [ProgId("CDN.ExpImpConfig")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExpImpConfigClass : ExpImpConfig
    {
        public string FileName { get; set; } = string.Empty;
        public string LogFile { get; set; } = string.Empty;
        public string ClientDB_GUID { get; set; } = string.Empty;
        public int TypBazy { get; set; }
        public int OnlyNew { get; set; }
        public int WithDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int WithLog { get; set; }
        public int OBD { get; set; }
        public int SOA { get; set; }

        public void SetDefaultDestination()
        {
            throw Silnik.Brak("Ustalenie domyślnego miejsca paczek wymiany");
        }

        public void SetSoaIwdPackagesBasePath(string path)
        {
            throw Silnik.Brak("Ustalenie folderu paczek wymiany SOA");
        }
    }

    /// <summary>
    /// The off-line export and import of documents (packages of the internet data exchange). Their building and
    /// reading is the work of the program's native exchange engine, which this library does not contain.
    /// </summary>
    [ProgId("CDN.OffLineExpImp")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OffLineExpImpClass : IOffLineExpImp
    {
        public ExpImpConfig ExpImpCfg { get; set; }
        public int WithServer { get; set; }

        public int AllPackagesIsCorrect
        {
            get { throw Silnik.Brak("Sprawdzenie paczek wymiany"); }
        }

        public void InitDoc()
        {
            throw Silnik.Brak("Przygotowanie wymiany danych");
        }

        public void SetItem(int typ, int wartosc)
        {
            throw Silnik.Brak("Wybór dokumentów wymiany");
        }

        public int CheckOBDBeforeExport()
        {
            throw Silnik.Brak("Sprawdzenie dokumentów OBD przed eksportem");
        }

        public void Eksport()
        {
            throw Silnik.Brak("Eksport danych");
        }

        public void Import()
        {
            throw Silnik.Brak("Import danych");
        }

        public void AdviseProgress(object progress)
        {
        }

        public void UnAdviseProgress()
        {
        }
    }

    /// <summary>The error of an operation of the program's native engine.</summary>
    internal static class Silnik
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        internal static COMException Brak(string operacja)
        {
            return new COMException(operacja + ": operacja silnika programu, którego ta biblioteka nie zawiera.", E_NOTIMPL);
        }
    }
}
