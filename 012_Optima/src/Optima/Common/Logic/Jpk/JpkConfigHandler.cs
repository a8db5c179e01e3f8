// JpkConfigHandler: declared nowhere in the first commit; JpkConfigClass (the COM CDNNET.JPK configuration) and
// JpkObligatoryConfigHandler use it. Written after its siblings JpkConnectHandler (JPK.CS.cs: the JPK library loaded
// from the database by DynamicAssemblyHandler, its objects reached by reflection) and JpkObligatoryConfigHandler
// (GetClassName/GetInstanceParameters, instance/type, DynamicObject by property name).
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// The configuration object of the JPK library (class GetClassName(), created with GetInstanceParameters()); every
    /// member reads or writes the library object's member of the same name. Without the library (not stored in the
    /// database, no JPK.dll beside the program) instance and type stay null and the members throw.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class JpkConfigHandler : DynamicAssemblyHandler
    {
        /// <summary>The connection factories handed to the library object (company and configuration database).</summary>
        public class ConnectionFactories
        {
            /// <summary>
            /// Kept here as well as inside the library object, because GetInstanceParameters reads
            /// these to build the constructor arguments and the two factory setters further down
            /// update them.
            /// </summary>
            public Func<IDbConnection> CompanyConnectionFactory { get; set; }
            /// <summary>
            /// Like the company factory, this is a delegate and not an open connection, so each
            /// call can produce a fresh IDbConnection when the library asks for one.
            /// </summary>
            public Func<IDbConnection> ConfigConnectionFactory { get; set; }
        }

        /// <summary>
        /// Read only by GetInstanceParameters. It is fixed at construction, while the CIV property
        /// below changes the library object's own value, not this field.
        /// </summary>
        private readonly bool _civ;
        /// <summary>
        /// Every wrapper member passes this, together with type, to DynamicObject. It stays null
        /// when the assembly or the class cannot be found.
        /// </summary>
        protected object instance;
        /// <summary>
        /// Resolved from the loaded assembly with the name GetClassName() returns; null when the
        /// assembly is missing or has no such type.
        /// </summary>
        protected Type type;

        /// <summary>
        /// The lambdas capture data, so a connection is created only when a factory is invoked, not
        /// when the handler is built. The civ flag comes from the caller.
        /// </summary>
        public JpkConfigHandler(IDataContext data, bool civ)
            : this(data, () => data.CreateCompanyConnection(), () => data.CreateConfigConnection(), civ)
        {
        }

        /// <summary>
        /// Takes the data context and the civ flag from OptimaContext once, at construction, so
        /// later changes to IsCivAccessGranted do not reach this instance.
        /// </summary>
        public JpkConfigHandler(Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
            : this(OptimaContext.Instance.Data, companyConnectionFactory, configConnectionFactory, OptimaContext.IsCivAccessGranted)
        {
        }

        /// <summary>
        /// Both public constructors end here; base(data, "JPK") names the library that GetAssembly
        /// looks up.
        /// </summary>
        private JpkConfigHandler(IDataContext data, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, bool civ)
            : base(data, "JPK")
        {
            // These two assignments must come before the CreateInstance call, because
            // GetInstanceParameters reads _civ and ConnectionFactory; placed after it,
            // ConnectionFactory would still be null and dereferencing it would throw.
            _civ = civ;
            // Each handler builds its own ConnectionFactories, so the factory setters on one
            // handler never change another handler's factories.
            ConnectionFactory = new ConnectionFactories { CompanyConnectionFactory = companyConnectionFactory, ConfigConnectionFactory = configConnectionFactory };
            // GetClassName and GetInstanceParameters are virtual and are called from this
            // constructor, so an override in a derived class runs before that class's constructor
            // body and sees its field initializers but not values the body assigns later.
            var assembly = GetAssembly(false);
            if (assembly != null)
            {
                // Assembly.GetType with only a name returns null instead of throwing when no such
                // type exists, which is why the result is checked before CreateInstance.
                type = assembly.GetType(GetClassName());
                // Activator picks the constructor whose parameters fit the runtime types of the
                // array from GetInstanceParameters; with no match it throws MissingMethodException
                // and the handler is never built.
                if (type != null)
                    instance = Activator.CreateInstance(type, GetInstanceParameters());
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the object itself is changed afterwards by the
        /// CompanyConnectionFactory and ConfigConnectionFactory setters.
        /// </summary>
        protected ConnectionFactories ConnectionFactory { get; private set; }

        /// <summary>
        /// A derived handler overrides this to create a different class from the same assembly. The
        /// name must include the namespace, as Assembly.GetType requires.
        /// </summary>
        protected virtual string GetClassName()
        {
            return "JPK.Config.JpkConfig";
        }

        /// <summary>The same arguments the obligatory configuration takes (the one constructor list the code shows).</summary>
        protected virtual object[] GetInstanceParameters()
        {
            // Order and types must match a constructor of the library class: login, two DateTime
            // values, the civ flag, then the two factories. DateTime.Now is read twice, so the two
            // values can differ by a few ticks.
            return new object[] { OptimaContext.Instance.LoginData.Login, DateTime.Now, DateTime.Now, _civ, ConnectionFactory.CompanyConnectionFactory, ConnectionFactory.ConfigConnectionFactory };
        }

#nullable enable
        /// <summary>
        /// Only a getter is offered, so the version text can be read but never set through this
        /// handler.
        /// </summary>
        public string Wersja
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Wersja"); }
        }

        /// <summary>
        /// Returns the raw library object without reflection, for callers that hand it to other
        /// code expecting that object; null when the library was not loaded.
        /// </summary>
        public object? JpkConfigInstance
        {
            get { return instance; }
        }

        /// <summary>
        /// Every property from here on follows one pattern: the string names the library member and
        /// is checked only at run time, so a rename on either side still compiles but fails when
        /// the property is used.
        /// </summary>
        public bool AutoValidate
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "AutoValidate"); }
            set { DynamicObject<bool>.SetValue(instance, type, "AutoValidate", value); }
        }

        /// <summary>
        /// Like the other URL and information texts below, only a getter is wrapped, so these
        /// values come solely from the library object.
        /// </summary>
        public string Url1
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Url1"); }
        }

        public string Url1Opis
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Url1Opis"); }
        }

        public string Url2
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Url2"); }
        }

        public string Url2Opis
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Url2Opis"); }
        }

        public string JpkInfoUrl
        {
            get { return DynamicObject<string>.GetValue(instance, type, "JpkInfoUrl"); }
        }

        public string EPuapUrl1
        {
            get { return DynamicObject<string>.GetValue(instance, type, "EPuapUrl1"); }
        }

        public string EPuapUrl1Opis
        {
            get { return DynamicObject<string>.GetValue(instance, type, "EPuapUrl1Opis"); }
        }

        public string EPuapUrl2
        {
            get { return DynamicObject<string>.GetValue(instance, type, "EPuapUrl2"); }
        }

        public string EPuapUrl2Opis
        {
            get { return DynamicObject<string>.GetValue(instance, type, "EPuapUrl2Opis"); }
        }

        public string JpkInformation
        {
            get { return DynamicObject<string>.GetValue(instance, type, "JpkInformation"); }
        }

        public string JpkV7Information
        {
            get { return DynamicObject<string>.GetValue(instance, type, "JpkV7Information"); }
        }

        /// <summary>
        /// The property name CIV and the member string Civ differ in case; the string decides which
        /// member is reached. This value is independent of the _civ field passed at construction.
        /// </summary>
        public bool CIV
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "Civ"); }
            set { DynamicObject<bool>.SetValue(instance, type, "Civ", value); }
        }

        public bool UseDataFromTerminalClient
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "UseDataFromTerminalClient"); }
            set { DynamicObject<bool>.SetValue(instance, type, "UseDataFromTerminalClient", value); }
        }

        /// <summary>
        /// The flag lives only in the library object: setting it here and reading it back both go
        /// through reflection, and this handler keeps no copy.
        /// </summary>
        public bool StopRequested
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "StopRequested"); }
            set { DynamicObject<bool>.SetValue(instance, type, "StopRequested", value); }
        }

        /// <summary>
        /// Typed as object because this handler references none of the classes these values have;
        /// whatever is assigned is passed on unchanged.
        /// </summary>
        public object? LoginComObject
        {
            get { return DynamicObject<object?>.GetValue(instance, type, "LoginComObject"); }
            set { DynamicObject<object?>.SetValue(instance, type, "LoginComObject", value); }
        }

        public object? RdpFile
        {
            get { return DynamicObject<object?>.GetValue(instance, type, "RdpFile"); }
            set { DynamicObject<object?>.SetValue(instance, type, "RdpFile", value); }
        }

        public object? LogObject
        {
            get { return DynamicObject<object?>.GetValue(instance, type, "LogObject"); }
            set { DynamicObject<object?>.SetValue(instance, type, "LogObject", value); }
        }

        public object? BussinesObject
        {
            get { return DynamicObject<object?>.GetValue(instance, type, "BussinesObject"); }
            set { DynamicObject<object?>.SetValue(instance, type, "BussinesObject", value); }
        }

        /// <summary>
        /// The getter reads the library's member, while the setter writes both the local
        /// ConnectionFactories and the library. If the library replaces its own factory, the two
        /// can differ, and GetInstanceParameters still returns the local one.
        /// </summary>
        public Func<IDbConnection> CompanyConnectionFactory
        {
            get { return DynamicObject<Func<IDbConnection>>.GetValue(instance, type, "CompanyConnectionFactory"); }
            // The local copy is updated first, so if the reflective SetValue throws,
            // ConnectionFactory already holds the new delegate while the library keeps the old
            // one.
            set { ConnectionFactory.CompanyConnectionFactory = value; DynamicObject<Func<IDbConnection>>.SetValue(instance, type, "CompanyConnectionFactory", value); }
        }

        public Func<IDbConnection> ConfigConnectionFactory
        {
            get { return DynamicObject<Func<IDbConnection>>.GetValue(instance, type, "ConfigConnectionFactory"); }
            // Same order as the company setter: local copy first, library object second.
            set { ConnectionFactory.ConfigConnectionFactory = value; DynamicObject<Func<IDbConnection>>.SetValue(instance, type, "ConfigConnectionFactory", value); }
        }

        /// <summary>
        /// The nullable annotations on these strings only describe what may come back; the wrapper
        /// itself neither checks for null nor replaces it.
        /// </summary>
        public string? NazwaFirmy
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "NazwaFirmy"); }
            set { DynamicObject<string?>.SetValue(instance, type, "NazwaFirmy", value); }
        }

        public string NazwaSystemu
        {
            get { return DynamicObject<string>.GetValue(instance, type, "NazwaSystemu"); }
            set { DynamicObject<string>.SetValue(instance, type, "NazwaSystemu", value); }
        }

        public string? Email
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "Email"); }
            set { DynamicObject<string?>.SetValue(instance, type, "Email", value); }
        }

        public bool OsobaFizyczna
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "OsobaFizyczna"); }
            set { DynamicObject<bool>.SetValue(instance, type, "OsobaFizyczna", value); }
        }

        public string? Imie
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "Imie"); }
            set { DynamicObject<string?>.SetValue(instance, type, "Imie", value); }
        }

        public string? Nazwisko
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "Nazwisko"); }
            set { DynamicObject<string?>.SetValue(instance, type, "Nazwisko", value); }
        }

        public string? Telefon
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "Telefon"); }
            set { DynamicObject<string?>.SetValue(instance, type, "Telefon", value); }
        }

        /// <summary>
        /// DataUrodzenia and DataUrodzeniaAsString are separate library members. The wrapper
        /// converts neither into the other, so each is read and written on its own.
        /// </summary>
        public DateTime DataUrodzenia
        {
            get { return DynamicObject<DateTime>.GetValue(instance, type, "DataUrodzenia"); }
            set { DynamicObject<DateTime>.SetValue(instance, type, "DataUrodzenia", value); }
        }

        public string DataUrodzeniaAsString
        {
            get { return DynamicObject<string>.GetValue(instance, type, "DataUrodzeniaAsString"); }
            set { DynamicObject<string>.SetValue(instance, type, "DataUrodzeniaAsString", value); }
        }

        public string NazwaOperatora
        {
            get { return DynamicObject<string>.GetValue(instance, type, "NazwaOperatora"); }
            set { DynamicObject<string>.SetValue(instance, type, "NazwaOperatora", value); }
        }

        /// <summary>
        /// Forwarded as given; nothing here checks that the path exists or can be written.
        /// </summary>
        public string? OutputPath
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "OutputPath"); }
            set { DynamicObject<string?>.SetValue(instance, type, "OutputPath", value); }
        }

        public bool SuperUser
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "SuperUser"); }
            set { DynamicObject<bool>.SetValue(instance, type, "SuperUser", value); }
        }

        /// <summary>
        /// This and the other int codes below pass through without any range check here; which
        /// values are accepted is decided by the library member.
        /// </summary>
        public int JpkType
        {
            get { return DynamicObject<int>.GetValue(instance, type, "JpkType"); }
            set { DynamicObject<int>.SetValue(instance, type, "JpkType", value); }
        }

        public int RodzajKsiegowosci
        {
            get { return DynamicObject<int>.GetValue(instance, type, "RodzajKsiegowosci"); }
            set { DynamicObject<int>.SetValue(instance, type, "RodzajKsiegowosci", value); }
        }

        public int Mode
        {
            get { return DynamicObject<int>.GetValue(instance, type, "Mode"); }
            set { DynamicObject<int>.SetValue(instance, type, "Mode", value); }
        }

        public int CelZlozenia
        {
            get { return DynamicObject<int>.GetValue(instance, type, "CelZlozenia"); }
            set { DynamicObject<int>.SetValue(instance, type, "CelZlozenia", value); }
        }

        public DateTime DataWytworzenia
        {
            get { return DynamicObject<DateTime>.GetValue(instance, type, "DataWytworzenia"); }
            set { DynamicObject<DateTime>.SetValue(instance, type, "DataWytworzenia", value); }
        }

        public bool ZakresDat
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "ZakresDat"); }
            set { DynamicObject<bool>.SetValue(instance, type, "ZakresDat", value); }
        }

        /// <summary>
        /// DataOd and DataDo are forwarded as given; nothing here checks that DataOd is not later
        /// than DataDo, or that ZakresDat is set.
        /// </summary>
        public DateTime DataOd
        {
            get { return DynamicObject<DateTime>.GetValue(instance, type, "DataOd"); }
            set { DynamicObject<DateTime>.SetValue(instance, type, "DataOd", value); }
        }

        public DateTime DataDo
        {
            get { return DynamicObject<DateTime>.GetValue(instance, type, "DataDo"); }
            set { DynamicObject<DateTime>.SetValue(instance, type, "DataDo", value); }
        }

        public string Waluta
        {
            get { return DynamicObject<string>.GetValue(instance, type, "Waluta"); }
            set { DynamicObject<string>.SetValue(instance, type, "Waluta", value); }
        }

        public string KodUrzedu
        {
            get { return DynamicObject<string>.GetValue(instance, type, "KodUrzedu"); }
            set { DynamicObject<string>.SetValue(instance, type, "KodUrzedu", value); }
        }

        public string? PieczPelnaNazwa
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczPelnaNazwa"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczPelnaNazwa", value); }
        }

        public string? PieczNIP
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczNIP"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczNIP", value); }
        }

        public string? PieczRegon
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczRegon"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczRegon", value); }
        }

        public string? PieczAdrKodKraju
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrKodKraju"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrKodKraju", value); }
        }

        public string? PieczAdrWojewodztwo
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrWojewodztwo"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrWojewodztwo", value); }
        }

        public string? PieczAdrPowiat
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrPowiat"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrPowiat", value); }
        }

        public string? PieczAdrGmina
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrGmina"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrGmina", value); }
        }

        public string? PieczAdrMiejscowosc
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrMiejscowosc"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrMiejscowosc", value); }
        }

        public string? PieczAdrUlica
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrUlica"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrUlica", value); }
        }

        public string? PieczAdrNrDomu
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrNrDomu"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrNrDomu", value); }
        }

        public string? PieczAdrNrLokalu
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrNrLokalu"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrNrLokalu", value); }
        }

        public string? PieczAdrKodP
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrKodP"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrKodP", value); }
        }

        public string? PieczAdrPoczta
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "PieczAdrPoczta"); }
            set { DynamicObject<string?>.SetValue(instance, type, "PieczAdrPoczta", value); }
        }

        /// <summary>
        /// Typed int, unlike the bool flags around it, so any integer value reaches the library
        /// unchanged.
        /// </summary>
        public int UwzglednijStawke_0
        {
            get { return DynamicObject<int>.GetValue(instance, type, "UwzglednijStawke_0"); }
            set { DynamicObject<int>.SetValue(instance, type, "UwzglednijStawke_0", value); }
        }

        public bool WbTryb
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "WbTryb"); }
            set { DynamicObject<bool>.SetValue(instance, type, "WbTryb", value); }
        }

        public string WbRachunekKBSymbol
        {
            get { return DynamicObject<string>.GetValue(instance, type, "WbRachunekKBSymbol"); }
            set { DynamicObject<string>.SetValue(instance, type, "WbRachunekKBSymbol", value); }
        }

        public int FADatySprzedazy
        {
            get { return DynamicObject<int>.GetValue(instance, type, "FADatySprzedazy"); }
            set { DynamicObject<int>.SetValue(instance, type, "FADatySprzedazy", value); }
        }

        public bool FakZakupowe
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "FakZakupowe"); }
            set { DynamicObject<bool>.SetValue(instance, type, "FakZakupowe", value); }
        }

        public int FADatyZakupu
        {
            get { return DynamicObject<int>.GetValue(instance, type, "FADatyZakupu"); }
            set { DynamicObject<int>.SetValue(instance, type, "FADatyZakupu", value); }
        }

        public bool ZapisyBufor
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "ZapisyBufor"); }
            set { DynamicObject<bool>.SetValue(instance, type, "ZapisyBufor", value); }
        }

        public int OkresObrachunkowyId
        {
            get { return DynamicObject<int>.GetValue(instance, type, "OkresObrachunkowyId"); }
            set { DynamicObject<int>.SetValue(instance, type, "OkresObrachunkowyId", value); }
        }

        public bool UwzgledniacSprzedazNiePodlegajacaVat
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "UwzgledniacSprzedazNiePodlegajacaVat"); }
            set { DynamicObject<bool>.SetValue(instance, type, "UwzgledniacSprzedazNiePodlegajacaVat", value); }
        }

        public bool RozliczacVatNaliczonyBezSprzedazy
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "RozliczacVatNaliczonyBezSprzedazy"); }
            set { DynamicObject<bool>.SetValue(instance, type, "RozliczacVatNaliczonyBezSprzedazy", value); }
        }

        /// <summary>
        /// The decimal is passed through exactly; no rounding or range check is applied here.
        /// </summary>
        public decimal WspolczynnikSprzedazy
        {
            get { return DynamicObject<decimal>.GetValue(instance, type, "WspolczynnikSprzedazy"); }
            set { DynamicObject<decimal>.SetValue(instance, type, "WspolczynnikSprzedazy", value); }
        }

        /// <summary>
        /// Only a getter is wrapped; the list returned is whatever the library member holds, and
        /// nothing here adds or removes ids.
        /// </summary>
        public List<int> JpkIdList
        {
            get { return DynamicObject<List<int>>.GetValue(instance, type, "JpkIdList"); }
        }

        /// <summary>
        /// Reads a member, while GetXmlFileList below invokes a method. Both return object because
        /// the element type is not referenced here.
        /// </summary>
        public object? XmlFileList
        {
            get { return DynamicObject<object?>.GetValue(instance, type, "XmlFileList"); }
        }

        /// <summary>
        /// Key bytes come from the library unchanged; the wrapper neither parses them nor caches
        /// them, and PublicTestKey below behaves the same way.
        /// </summary>
        public byte[] PublicKey
        {
            get { return DynamicObject<byte[]>.GetValue(instance, type, "PublicKey"); }
        }

        public byte[] PublicTestKey
        {
            get { return DynamicObject<byte[]>.GetValue(instance, type, "PublicTestKey"); }
        }

        public string? Magazyn
        {
            get { return DynamicObject<string?>.GetValue(instance, type, "Magazyn"); }
            set { DynamicObject<string?>.SetValue(instance, type, "Magazyn", value); }
        }

        public int MagWyborCena
        {
            get { return DynamicObject<int>.GetValue(instance, type, "MagWyborCena"); }
            set { DynamicObject<int>.SetValue(instance, type, "MagWyborCena", value); }
        }

        public int DkNId
        {
            get { return DynamicObject<int>.GetValue(instance, type, "DkNId"); }
            set { DynamicObject<int>.SetValue(instance, type, "DkNId", value); }
        }

        public int JpkId
        {
            get { return DynamicObject<int>.GetValue(instance, type, "JpkId"); }
            set { DynamicObject<int>.SetValue(instance, type, "JpkId", value); }
        }

        public int SourceJpkId
        {
            get { return DynamicObject<int>.GetValue(instance, type, "SourceJpkId"); }
            set { DynamicObject<int>.SetValue(instance, type, "SourceJpkId", value); }
        }

        public bool Kwartalnie
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "Kwartalnie"); }
            set { DynamicObject<bool>.SetValue(instance, type, "Kwartalnie", value); }
        }

        /// <summary>
        /// May be null in both directions: assigning null passes null to the library, and a null
        /// read is returned as is.
        /// </summary>
        public Dictionary<string, object?>? Data
        {
            get { return DynamicObject<Dictionary<string, object?>?>.GetValue(instance, type, "Data"); }
            set { DynamicObject<Dictionary<string, object?>?>.SetValue(instance, type, "Data", value); }
        }

        public int PojedynczeParagony
        {
            get { return DynamicObject<int>.GetValue(instance, type, "PojedynczeParagony"); }
            set { DynamicObject<int>.SetValue(instance, type, "PojedynczeParagony", value); }
        }

        public object? GetXmlFileList()
        {
            // Passes an empty argument array, so the call carries no arguments; the result is
            // returned as object and may be null.
            return DynamicObject<object?>.Invoke(instance, type, "GetXmlFileList", new object[0]);
        }

        public string JpkUrl(int _index)
        {
            // The index is forwarded without a range check; which values are valid is decided by
            // the library's JpkUrl.
            return DynamicObject<string>.Invoke(instance, type, "JpkUrl", _index);
        }

        public string JpkUrlOpis(int _index)
        {
            // Forwards the index unchanged, exactly as JpkUrl does, but calls the library method
            // JpkUrlOpis.
            return DynamicObject<string>.Invoke(instance, type, "JpkUrlOpis", _index);
        }
#nullable disable
    }
}
