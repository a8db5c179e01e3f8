// The program's own COM library CDNBase, written from its .NET callers: its interfaces and coclass interfaces.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CDNBase
{
    /// <summary>A unit of work: creates the program's objects and saves them together.</summary>
    public interface ISession
    {
        /// <summary>Creates the object a ProgID or CLSID names; with a where clause, the item of that collection it selects.</summary>
        object CreateObject(string ClassID, object Where = null);

        /// <summary>As CreateObject, for an object that is only read: it is not saved with the session.</summary>
        object CreateObjectRO(string ClassID, eOpenMode Mode, object Where = null);

        void Save();
    }

    /// <summary>A session over the company database connection (ADO).</summary>
    public interface IAdoSession : ISession, IDisposable
    {
        ADODB.Connection Connection { get; }

        ADODB.Connection ConfigConnection { get; }

        ILogin Login { get; }

        object CreateObjectEx(string ClassID, string Where, string Options);

        /// <summary>Drops unsaved changes of the session's collections and reads them again.</summary>
        void Resync();
    }

    [CoClass(typeof(AdoSessionClass))]
    public interface AdoSession : IAdoSession
    {
    }

    /// <summary>An object created by a session is told its session (as COM objects of the program are).</summary>
    public interface IInitializeSession
    {
        void InitializeSession(ISession pSession);
    }

    /// <summary>A collection of the program's objects; items by index or by a where clause.</summary>
    public interface ICollection : IEnumerable
    {
        object this[object Index] { get; }

        int Count { get; }

        ISession Session { get; }

        object AddNew(object vClone = null);

        void Delete(object vWhere);

        /// <summary>Deletes every item of the collection.</summary>
        void Clear();

        void Resync(object vWhere = null);
    }

    /// <summary>A collection read through an ADO recordset.</summary>
    public interface IAdoCollection : ICollection
    {
        ADODB.Recordset Recordset { get; }

        void Reload();

        object get_Bookmark(object vObject);
    }

    /// <summary>A collection the client fills from its own SQL, held in memory (not saved by the session).</summary>
    public interface IClientCollection : IAdoCollection
    {
        string SQL { get; set; }

        string FieldID { get; set; }

        string ItemClass { get; set; }
    }

    [CoClass(typeof(ClientCollectionClass))]
    public interface ClientCollection : IClientCollection, IStateable
    {
    }

    /// <summary>A constant collection whose items are the rows of a matrix.</summary>
    public interface IConstCollection : ICollection
    {
        object Matrix { get; set; }
    }

    [CoClass(typeof(ConstCollectionClass))]
    public interface ConstCollection : IConstCollection
    {
    }

    public interface IInitializeRS
    {
        void InitializeRS(ADODB.Recordset pRS, InitializeType _iReason, string _sPrefix, ICollection _pCollection);

        ADODB.Recordset Recordset { get; }
    }

    public interface ISaveable
    {
        int ROSaveMode { get; set; }

        void OnSave(SaveType _iAction);
    }

    public interface IStateable
    {
        object State { get; set; }
    }

    public interface IIdentity
    {
        int ID { get; }
    }

    public interface IOptimaObjectTypeInfo
    {
        int Type { get; }
        int SubType { get; }
        int ID { get; }
        string FullNumber { get; }
        string Name { get; }
        string Description { get; }
        int SubjectId { get; }
        int SubjectType { get; }
        double Value { get; }
        string Currency { get; }
        DateTime Date { get; }
        DateTime DateLimit { get; }
        string EMailTo { get; }
        string EMailCC { get; }
        int ModOpeId { get; }
        string Pesel { get; }
        DateTime BirthDate { get; }
        string PasswordForPrintout { get; }
    }

    /// <summary>Who created and who last changed a document, and when.</summary>
    public interface IStempel
    {
        int ConfigDB { get; }
        int DokumentId { get; }
        int DokumentTyp { get; }
        int NieRejestrujOperacjiStandardowych { get; set; }
        int NieRejestrujOperacji { get; set; }
        object OpeZal { get; }
        int OpeZalID { get; }
        string OpeZalKod { get; }
        string OpeZalNazwisko { get; }
        DateTime TSZal { get; }
        object OpeMod { get; }
        int OpeModID { get; }
        string OpeModKod { get; }
        string OpeModNazwisko { get; }
        DateTime TSMod { get; }

        /// <summary>Marks the document changed now by the logged operator (written when the session saves).</summary>
        void UpdateInfo();

        /// <summary>Adds an entry of that kind to the document's register of operations.</summary>
        void RejestrOperacjiDodaj(int Typ, string Opis);

        /// <summary>The description of the register entry the next save writes.</summary>
        void RejestrOperacjiUstawOpis(string Opis);
    }

    public interface IPeriodExt
    {
        DateTime Od { get; }
    }

    public interface IPeriod
    {
        DateTime To { get; }
    }

    /// <summary>The program's message box (implemented by the WinForms layer).</summary>
    public interface IOPMessageBox
    {
        int Show(int Number, string Text);

        int ShowInCurrentViewContext(int Number, string Text);
    }

    /// <summary>Gives the program's text of an error message by its number (implemented by the program's message manager).</summary>
    public interface IErrorMessageProvider
    {
        string GetMessage(int ID, string Description);
    }

    /// <summary>Sink the application calls when the login is ended from outside.</summary>
    public interface ILogoutEvent
    {
        event EventHandler Logout;

        void OnLogoutEvent();
    }

    public interface IScriptRunner
    {
        string Language { get; set; }

        void AddCode(string Code);

        void AddObject(string Name, object Object);

        object GetObject(string Name);

        object Eval(string Expression, object Parameters);

        void ExecuteStatment(string Statement);
    }

    [CoClass(typeof(ScriptRunnerClass))]
    public interface ScriptRunner : IScriptRunner
    {
    }

    public interface IParametryAutoWykonFunDod
    {
        int PrzerwijZapis { get; set; }
        int TrybEdycji { get; set; }
        int UruchomienieAutomatyczne { get; set; }
    }

    [CoClass(typeof(ParametryAutoWykonFunDodClass))]
    public interface ParametryAutoWykonFunDod : IParametryAutoWykonFunDod
    {
    }
}
