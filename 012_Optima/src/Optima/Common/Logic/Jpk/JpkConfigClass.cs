/*
 * Exposes JPK configuration to COM clients under a fixed ProgId and GUID, with IJpkConfig as the
 * default interface and no generated class interface. The class keeps no state of its own and
 * forwards every member to one handler object chosen at construction. The civ-flag constructor
 * creates a plain JpkConfigHandler over the application data. The connection-factory constructor
 * creates a JpkObligatoryConfigHandler, which loads JPK.Config.JpkConfigObligatory and reads and
 * writes its properties by name. The obligatory-only members reach that handler through a cast, so
 * they work only on instances built by the second constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Implementacja COM konfiguracji JPK.
    /// </summary>
    /// <remarks>W porównaniu do interfejsu <see cref="IJpkConfig"/> posiada dodatkowe właściwości specyficzne dla klasy JpkObligatoryConfig.</remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IJpkConfig))]
    [Guid("9F486866-CF9C-4321-BD9D-90523B87AAB8")]
    [ProgId("CDNNET.JPK")]
    [ComVisible(true)]
    public class JpkConfigClass : IJpkConfig
    {
#nullable disable
        /// <summary>
        /// This field is the class's only state. It is assigned in both constructors and nowhere
        /// else, so every forwarding member talks to the same handler for the whole lifetime of the
        /// object.
        /// </summary>
        private JpkConfigHandler _jpkConfigHandler;
#nullable enable

        /// <summary>
        /// Builds a configuration backed by the base handler. For this instance
        /// ObligatoryConfigHandler is null, so none of the obligatory-only properties below can be
        /// used.
        /// </summary>
        public JpkConfigClass(bool civ)
        {
            // The handler must be created first. The Civ setter on the next line writes through
            // _jpkConfigHandler and would throw NullReferenceException while the field is still
            // unassigned.
            _jpkConfigHandler = new JpkConfigHandler(OptimaContext.Instance.Data, civ);
            // Writes the flag again through the handler's CIV setter, so the flag reaches the
            // handler both as a constructor argument and through this property.
            Civ = civ;
        }

        /// <summary>
        /// Builds a configuration backed by JpkObligatoryConfigHandler, which is the only path that
        /// makes the obligatory-only properties usable. Both factories are handed to the handler
        /// and can later be read or replaced through CompanyConnectionFactory and
        /// ConfigConnectionFactory.
        /// </summary>
        public JpkConfigClass(Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
        {
            // For this handler, the loaded class receives these constructor arguments: the current
            // login, DateTime.Now twice, the access flag from OptimaAccess, and both factories.
            _jpkConfigHandler = new JpkObligatoryConfigHandler(companyConnectionFactory, configConnectionFactory);
            // CIV is not a parameter here. It is taken from the same OptimaAccess flag the handler
            // already passes to the loaded class, and it must be set after the handler exists, for
            // the same reason as in the first constructor.
            Civ = OptimaContext.Instance.OptimaAccess.IsCivAccessGranted;
        }

        #region JpkConfig-Specific Implementation

        // *******************************************************************************
        // WŁAŚCIWOŚCI SPECYFICZNE DLA KLASY JpkObligatoryConfig
        // *******************************************************************************

        protected JpkObligatoryConfigHandler? ObligatoryConfigHandler
        {
            // Uses as rather than a direct cast, so a handler built by the first constructor
            // yields null instead of throwing InvalidCastException. The obligatory-only properties
            // dereference the result without a check, so on such an instance they throw
            // NullReferenceException.
            get { return _jpkConfigHandler as JpkObligatoryConfigHandler; }
        }

        /// <summary>
        /// Określa datę początkową i końcową roku podatkowego jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) RokPodatkowy
        {
            // Forwards to JpkObligatoryConfigHandler, which gets and sets a property of the same
            // name on the loaded object as a (DateTime, DateTime) tuple. The element names are
            // positional: Item1 maps to DataOd and Item2 to DataDo.
            get { return ObligatoryConfigHandler.RokPodatkowy; }
            set { ObligatoryConfigHandler.RokPodatkowy = value; }
        }

        /// <summary>
        /// Określa datę początkową i końcową roku obrotowego jeżeli <see cref="UwzgledniajRokPodatkowy"/> i <see cref="Kwartalnie"/> mają wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) RokObrotowy
        {
            // Uses the same by-name forwarding as RokPodatkowy, but against the RokObrotowy
            // property of the loaded object.
            get { return ObligatoryConfigHandler.RokObrotowy; }
            set { ObligatoryConfigHandler.RokObrotowy = value; }
        }

        /// <summary>
        /// Określa los obejmujący wszystkich kontrahentów jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="false"/> - wtedy data końcowa - <see cref="DataDo"/> musi być datą teraźniejszą.
        /// Określa datę okresu jeżeli <see cref="UwzgledniajRokPodatkowy"/> i <see cref="Kwartalnie"/> mają wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) Okres
        {
            // Setting this property replaces both dates at once. A single element cannot be
            // changed through it; a caller who wants to move only the end date must read the
            // tuple, change it, and assign it back.
            get { return ObligatoryConfigHandler.Okres; }
            set { ObligatoryConfigHandler.Okres = value; }
        }

        /// <summary>
        /// This wrapper checks no combination of this flag with Kwartalnie or the date pairs above.
        /// Values pass straight through, in whatever order the caller sets them.
        /// </summary>
        public bool UwzgledniajRokPodatkowy
        {
            get { return ObligatoryConfigHandler.UwzgledniajRokPodatkowy; }
            set { ObligatoryConfigHandler.UwzgledniajRokPodatkowy = value; }
        }

        /// <summary>
        /// Tylko do obsługi systemów zewnętrznych na życzenie klientów.
        /// </summary>
        public int Znacznik_EST
        {
            // The value is passed through as a raw int, with no range check in this class or in
            // JpkObligatoryConfigHandler.
            get { return ObligatoryConfigHandler.Znacznik_EST; }
            set { ObligatoryConfigHandler.Znacznik_EST = value; }
        }

        /// <summary>
        /// Like the other obligatory-only members, this works only on an instance built with the
        /// connection-factory constructor.
        /// </summary>
        public bool TylkoKontaAnalityczne
        {
            get { return ObligatoryConfigHandler.TylkoKontaAnalityczne; }
            set { ObligatoryConfigHandler.TylkoKontaAnalityczne = value; }
        }

        /// <summary>
        /// A plain bool forwarded by name to the loaded object. Any link to Okres described in that
        /// property's summary is not enforced here.
        /// </summary>
        public bool DodajWszystkichKontrahentow
        {
            get { return ObligatoryConfigHandler.DodajWszystkichKontrahentow; }
            set { ObligatoryConfigHandler.DodajWszystkichKontrahentow = value; }
        }

        /// <summary>
        /// Tylko do obsługi systemów zewnętrznych na życzenie klientów.
        /// </summary>
        public int Znacznik_MSSF
        {
            // Handled the same way as Znacznik_EST: a raw int forwarded by name, with no
            // validation.
            get { return ObligatoryConfigHandler.Znacznik_MSSF; }
            set { ObligatoryConfigHandler.Znacznik_MSSF = value; }
        }

        // *******************************************************************************
        // WŁAŚCIWOŚCI Z INTERFEJESU IJpkConfig
        // *******************************************************************************

        public string Wersja
        {
            // From here down, members come from IJpkConfig and forward to _jpkConfigHandler of
            // either kind, so they work after both constructors. Wersja has no setter, so COM
            // clients can only read it.
            get { return _jpkConfigHandler.Wersja; }
        }

        public object? JpkConfigInstance
        {
            get { return _jpkConfigHandler.JpkConfigInstance; }
        }

        /// <summary>
        /// Get and set pass straight to the handler. This class does not trigger or skip any
        /// validation itself.
        /// </summary>
        public bool AutoValidate
        {
            get { return _jpkConfigHandler.AutoValidate; }
            set { _jpkConfigHandler.AutoValidate = value; }
        }

        /// <summary>
        /// The URL and description strings in this block are read-only here. JpkUrl and JpkUrlOpis
        /// near the end give indexed access through the same handler.
        /// </summary>
        public string Url1
        {
            get { return _jpkConfigHandler.Url1; }
        }

        public string Url1Opis
        {
            get { return _jpkConfigHandler.Url1Opis; }
        }

        public string Url2
        {
            get { return _jpkConfigHandler.Url2; }
        }

        public string Url2Opis
        {
            get { return _jpkConfigHandler.Url2Opis; }
        }

        public string JpkInfoUrl
        {
            get { return _jpkConfigHandler.JpkInfoUrl; }
        }

        public string EPuapUrl1
        {
            get { return _jpkConfigHandler.EPuapUrl1; }
        }

        public string EPuapUrl1Opis
        {
            get { return _jpkConfigHandler.EPuapUrl1Opis; }
        }

        public string EPuapUrl2
        {
            get { return _jpkConfigHandler.EPuapUrl2; }
        }

        public string EPuapUrl2Opis
        {
            get { return _jpkConfigHandler.EPuapUrl2Opis; }
        }

        public string JpkInformation
        {
            get { return _jpkConfigHandler.JpkInformation; }
        }

        public string JpkV7Information
        {
            get { return _jpkConfigHandler.JpkV7Information; }
        }

        /// <summary>
        /// Setting this changes the handler's CIV member, which both constructors also write during
        /// construction.
        /// </summary>
        public bool Civ
        {
            get { return _jpkConfigHandler.CIV; }
            set { _jpkConfigHandler.CIV = value; }
        }

        public bool UseDataFromTerminalClient
        {
            get { return _jpkConfigHandler.UseDataFromTerminalClient; }
            set { _jpkConfigHandler.UseDataFromTerminalClient = value; }
        }

        /// <summary>
        /// Readable and writable through the shared handler, so a value set by one caller is the
        /// value any other reader of the handler's StopRequested sees.
        /// </summary>
        public bool StopRequested
        {
            get { return _jpkConfigHandler.StopRequested; }
            set { _jpkConfigHandler.StopRequested = value; }
        }

        /// <summary>
        /// These object-typed members accept any object from COM callers. No type check happens in
        /// this class.
        /// </summary>
        public object? LoginComObject
        {
            get { return _jpkConfigHandler.LoginComObject; }
            set { _jpkConfigHandler.LoginComObject = value; }
        }

        public object? RdpFile
        {
            get { return _jpkConfigHandler.RdpFile; }
            set { _jpkConfigHandler.RdpFile = value; }
        }

        public object? LogObject
        {
            get { return _jpkConfigHandler.LogObject; }
            set { _jpkConfigHandler.LogObject = value; }
        }

        public object? BussinesObject
        {
            get { return _jpkConfigHandler.BussinesObject; }
            set { _jpkConfigHandler.BussinesObject = value; }
        }

        /// <summary>
        /// Setting this swaps the factory held by the handler. For the obligatory handler, the
        /// factories given to the constructor were also among the loaded class's constructor
        /// arguments.
        /// </summary>
        public Func<IDbConnection> CompanyConnectionFactory
        {
            get { return _jpkConfigHandler.CompanyConnectionFactory; }
            set { _jpkConfigHandler.CompanyConnectionFactory = value; }
        }

        public Func<IDbConnection> ConfigConnectionFactory
        {
            get { return _jpkConfigHandler.ConfigConnectionFactory; }
            set { _jpkConfigHandler.ConfigConnectionFactory = value; }
        }

        public string? NazwaFirmy
        {
            get { return _jpkConfigHandler.NazwaFirmy; }
            set { _jpkConfigHandler.NazwaFirmy = value; }
        }

        public string NazwaSystemu
        {
            get { return _jpkConfigHandler.NazwaSystemu; }
            set { _jpkConfigHandler.NazwaSystemu = value; }
        }

        public string? Email
        {
            get { return _jpkConfigHandler.Email; }
            set { _jpkConfigHandler.Email = value; }
        }

        public bool OsobaFizyczna
        {
            get { return _jpkConfigHandler.OsobaFizyczna; }
            set { _jpkConfigHandler.OsobaFizyczna = value; }
        }

        public string? Imie
        {
            get { return _jpkConfigHandler.Imie; }
            set { _jpkConfigHandler.Imie = value; }
        }

        public string? Nazwisko
        {
            get { return _jpkConfigHandler.Nazwisko; }
            set { _jpkConfigHandler.Nazwisko = value; }
        }

        public string? Telefon
        {
            get { return _jpkConfigHandler.Telefon; }
            set { _jpkConfigHandler.Telefon = value; }
        }

        public DateTime DataUrodzenia
        {
            get { return _jpkConfigHandler.DataUrodzenia; }
            set { _jpkConfigHandler.DataUrodzenia = value; }
        }

        /// <summary>
        /// DataUrodzenia and DataUrodzeniaAsString are separate forwarding members. This class does
        /// not convert between them, so any link between the two lives in the handler.
        /// </summary>
        public string DataUrodzeniaAsString
        {
            get { return _jpkConfigHandler.DataUrodzeniaAsString; }
            set { _jpkConfigHandler.DataUrodzeniaAsString = value; }
        }

        public string NazwaOperatora
        {
            get { return _jpkConfigHandler.NazwaOperatora; }
            set { _jpkConfigHandler.NazwaOperatora = value; }
        }

        public string? OutputPath
        {
            get { return _jpkConfigHandler.OutputPath; }
            set { _jpkConfigHandler.OutputPath = value; }
        }

        public bool SuperUser
        {
            get { return _jpkConfigHandler.SuperUser; }
            set { _jpkConfigHandler.SuperUser = value; }
        }

        /// <summary>
        /// JpkType, RodzajKsiegowosci, Mode and CelZlozenia are plain ints here. No enum or range
        /// is applied before they reach the handler.
        /// </summary>
        public int JpkType
        {
            get { return _jpkConfigHandler.JpkType; }
            set { _jpkConfigHandler.JpkType = value; }
        }

        public int RodzajKsiegowosci
        {
            get { return _jpkConfigHandler.RodzajKsiegowosci; }
            set { _jpkConfigHandler.RodzajKsiegowosci = value; }
        }

        public int Mode
        {
            get { return _jpkConfigHandler.Mode; }
            set { _jpkConfigHandler.Mode = value; }
        }

        public int CelZlozenia
        {
            get { return _jpkConfigHandler.CelZlozenia; }
            set { _jpkConfigHandler.CelZlozenia = value; }
        }

        public DateTime DataWytworzenia
        {
            get { return _jpkConfigHandler.DataWytworzenia; }
            set { _jpkConfigHandler.DataWytworzenia = value; }
        }

        public bool ZakresDat
        {
            get { return _jpkConfigHandler.ZakresDat; }
            set { _jpkConfigHandler.ZakresDat = value; }
        }

        /// <summary>
        /// DataOd and DataDo forward to the handler's own members, not to the elements of the
        /// Okres, RokPodatkowy or RokObrotowy tuples above.
        /// </summary>
        public DateTime DataOd
        {
            get { return _jpkConfigHandler.DataOd; }
            set { _jpkConfigHandler.DataOd = value; }
        }

        public DateTime DataDo
        {
            get { return _jpkConfigHandler.DataDo; }
            set { _jpkConfigHandler.DataDo = value; }
        }

        public string Waluta
        {
            get { return _jpkConfigHandler.Waluta; }
            set { _jpkConfigHandler.Waluta = value; }
        }

        public string KodUrzedu
        {
            get { return _jpkConfigHandler.KodUrzedu; }
            set { _jpkConfigHandler.KodUrzedu = value; }
        }

        public string? PieczPelnaNazwa
        {
            get { return _jpkConfigHandler.PieczPelnaNazwa; }
            set { _jpkConfigHandler.PieczPelnaNazwa = value; }
        }

        public string? PieczNIP
        {
            get { return _jpkConfigHandler.PieczNIP; }
            set { _jpkConfigHandler.PieczNIP = value; }
        }

        public string? PieczRegon
        {
            get { return _jpkConfigHandler.PieczRegon; }
            set { _jpkConfigHandler.PieczRegon = value; }
        }

        public string? PieczAdrKodKraju
        {
            get { return _jpkConfigHandler.PieczAdrKodKraju; }
            set { _jpkConfigHandler.PieczAdrKodKraju = value; }
        }

        public string? PieczAdrWojewodztwo
        {
            get { return _jpkConfigHandler.PieczAdrWojewodztwo; }
            set { _jpkConfigHandler.PieczAdrWojewodztwo = value; }
        }

        public string? PieczAdrPowiat
        {
            get { return _jpkConfigHandler.PieczAdrPowiat; }
            set { _jpkConfigHandler.PieczAdrPowiat = value; }
        }

        public string? PieczAdrGmina
        {
            get { return _jpkConfigHandler.PieczAdrGmina; }
            set { _jpkConfigHandler.PieczAdrGmina = value; }
        }

        public string? PieczAdrMiejscowosc
        {
            get { return _jpkConfigHandler.PieczAdrMiejscowosc; }
            set { _jpkConfigHandler.PieczAdrMiejscowosc = value; }
        }

        public string? PieczAdrUlica
        {
            get { return _jpkConfigHandler.PieczAdrUlica; }
            set { _jpkConfigHandler.PieczAdrUlica = value; }
        }

        public string? PieczAdrNrDomu
        {
            get { return _jpkConfigHandler.PieczAdrNrDomu; }
            set { _jpkConfigHandler.PieczAdrNrDomu = value; }
        }

        public string? PieczAdrNrLokalu
        {
            get { return _jpkConfigHandler.PieczAdrNrLokalu; }
            set { _jpkConfigHandler.PieczAdrNrLokalu = value; }
        }

        public string? PieczAdrKodP
        {
            get { return _jpkConfigHandler.PieczAdrKodP; }
            set { _jpkConfigHandler.PieczAdrKodP = value; }
        }

        public string? PieczAdrPoczta
        {
            get { return _jpkConfigHandler.PieczAdrPoczta; }
            set { _jpkConfigHandler.PieczAdrPoczta = value; }
        }

        public int UwzglednijStawke_0
        {
            get { return _jpkConfigHandler.UwzglednijStawke_0; }
            set { _jpkConfigHandler.UwzglednijStawke_0 = value; }
        }

        public bool WbTryb
        {
            get { return _jpkConfigHandler.WbTryb; }
            set { _jpkConfigHandler.WbTryb = value; }
        }

        public string WbRachunekKBSymbol
        {
            get { return _jpkConfigHandler.WbRachunekKBSymbol; }
            set { _jpkConfigHandler.WbRachunekKBSymbol = value; }
        }

        public int FADatySprzedazy
        {
            get { return _jpkConfigHandler.FADatySprzedazy; }
            set { _jpkConfigHandler.FADatySprzedazy = value; }
        }

        public bool FakZakupowe
        {
            get { return _jpkConfigHandler.FakZakupowe; }
            set { _jpkConfigHandler.FakZakupowe = value; }
        }

        public int FADatyZakupu
        {
            get { return _jpkConfigHandler.FADatyZakupu; }
            set { _jpkConfigHandler.FADatyZakupu = value; }
        }

        public bool ZapisyBufor
        {
            get { return _jpkConfigHandler.ZapisyBufor; }
            set { _jpkConfigHandler.ZapisyBufor = value; }
        }

        public int OkresObrachunkowyId
        {
            get { return _jpkConfigHandler.OkresObrachunkowyId; }
            set { _jpkConfigHandler.OkresObrachunkowyId = value; }
        }

        public bool UwzgledniacSprzedazNiePodlegajacaVat
        {
            get { return _jpkConfigHandler.UwzgledniacSprzedazNiePodlegajacaVat; }
            set { _jpkConfigHandler.UwzgledniacSprzedazNiePodlegajacaVat = value; }
        }

        public bool RozliczacVatNaliczonyBezSprzedazy
        {
            get { return _jpkConfigHandler.RozliczacVatNaliczonyBezSprzedazy; }
            set { _jpkConfigHandler.RozliczacVatNaliczonyBezSprzedazy = value; }
        }

        public decimal WspolczynnikSprzedazy
        {
            get { return _jpkConfigHandler.WspolczynnikSprzedazy; }
            set { _jpkConfigHandler.WspolczynnikSprzedazy = value; }
        }

        /// <summary>
        /// Only a getter is exposed. Callers cannot assign a new list through this class.
        /// </summary>
        public List<int> JpkIdList
        {
            get { return _jpkConfigHandler.JpkIdList; }
        }

        public object? XmlFileList
        {
            get { return _jpkConfigHandler.XmlFileList; }
        }

        /// <summary>
        /// XmlFileList and GetXmlFileList both forward to the handler, one as a property and one as
        /// a method. This class adds nothing to either.
        /// </summary>
        public object? GetXmlFileList()
        {
            return _jpkConfigHandler.GetXmlFileList();
        }

        /// <summary>
        /// PublicKey and PublicTestKey have getters only, and the arrays are returned as the
        /// handler returns them.
        /// </summary>
        public byte[] PublicKey
        {
            get { return _jpkConfigHandler.PublicKey; }
        }

        public byte[] PublicTestKey
        {
            get { return _jpkConfigHandler.PublicTestKey; }
        }

        public string? Magazyn
        {
            get { return _jpkConfigHandler.Magazyn; }
            set { _jpkConfigHandler.Magazyn = value; }
        }

        public int MagWyborCena
        {
            get { return _jpkConfigHandler.MagWyborCena; }
            set { _jpkConfigHandler.MagWyborCena = value; }
        }

        public int DkNId
        {
            get { return _jpkConfigHandler.DkNId; }
            set { _jpkConfigHandler.DkNId = value; }
        }

        /// <summary>
        /// JpkId and SourceJpkId are independent settable ints. This class does not relate one to
        /// the other.
        /// </summary>
        public int JpkId
        {
            get { return _jpkConfigHandler.JpkId; }
            set { _jpkConfigHandler.JpkId = value; }
        }

        public int SourceJpkId
        {
            get { return _jpkConfigHandler.SourceJpkId; }
            set { _jpkConfigHandler.SourceJpkId = value; }
        }

        /// <summary>
        /// Kwartalnie is part of IJpkConfig and works with either handler, even though the
        /// summaries of RokObrotowy and Okres name it as one of their conditions.
        /// </summary>
        public bool Kwartalnie
        {
            get { return _jpkConfigHandler.Kwartalnie; }
            set { _jpkConfigHandler.Kwartalnie = value; }
        }

        /// <summary>
        /// Accepts null for the whole dictionary, and its values are nullable as well.
        /// </summary>
        public Dictionary<string, object?>? Data
        {
            get { return _jpkConfigHandler.Data; }
            set { _jpkConfigHandler.Data = value; }
        }

        /// <summary>
        /// The index is passed on unchanged, so any range handling happens in the handler.
        /// </summary>
        public string JpkUrl(int _index)
        {
            return _jpkConfigHandler.JpkUrl(_index);
        }

        public string JpkUrlOpis(int _index)
        {
            return _jpkConfigHandler.JpkUrlOpis(_index);
        }

        /// <summary>
        /// Like every member above, this is a pure pass-through with no backing field in this
        /// class.
        /// </summary>
        public int PojedynczeParagony
        {
            get { return _jpkConfigHandler.PojedynczeParagony; }
            set { _jpkConfigHandler.PojedynczeParagony = value; }
        }

        #endregion // JpkConfig-Specific Implementation
    } // class JpkConfigClass
}
