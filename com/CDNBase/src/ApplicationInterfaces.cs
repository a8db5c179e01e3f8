// The program's own COM library CDNBase, written from its .NET callers: application, login and database interfaces.
using System;
using System.Runtime.InteropServices;

namespace CDNBase
{
    /// <summary>A database of the program (the configuration database or a company database).</summary>
    public interface IDatabase
    {
        string Server { get; set; }
        string Database { get; set; }
        string User { get; set; }
        string Password { get; set; }
        int Trusted_Connection { get; set; }

        /// <summary>The open ADO connection to this database (opened on first use).</summary>
        ADODB.Connection Connection { get; }

        void DestroyConnection();

        /// <summary>0: MS SQL Server, 1: PostgreSQL.</summary>
        int SQLType();

        double Version { get; }
        FirmStateEnum State { get; }

        void Backup(string FileName, int Verify, string Description);
        void BackupEx(string FileName, int Verify, string Description, int Compress, int CopyOnly);
        void Convert();
        void CheckSqlVersion();
        void ResetCredentials();
        void AdviseProgress(object Progress);
        void UnAdviseProgress();
    }

    public interface IConfiguration : IDatabase
    {
        string GUID { get; }

        void Create();
        void Restore(string FileName, int Replace);
        void RestoreStdPrintouts();
        void RestoreStdAnalyses();
    }

    /// <summary>A company database registered in the configuration database (CDN.Bazy).</summary>
    public interface IFirm : IDatabase
    {
        int ID { get; }
        string Name { get; }
        string GUID { get; }
        int Active { get; set; }
        string Comment { get; set; }
        string LastBackupName { get; }

        void Create();
        void Restore(string FileName, int Replace);
        void Remove();
        void InstallUpdates();
        void UpdateDatabase();
        void DisconnectDatabase(string FirmDatabase, string ConfigServer, string ConfigDatabase);
    }

    /// <summary>The logged operator in a company.</summary>
    public interface ILogin
    {
        Application Application { get; }
        IFirm Firm { get; }
        int OperatorID { get; }
        ParametryOperatora OperatorParam { get; }

        /// <summary>The licensed modules: 1 at a module's position when the licence grants it.</summary>
        int[] Moduly { get; }

        int RejestrujOperacjeOperatora { get; }

        AdoSession CreateSession();
        object CreateObject(string ClassID);

        /// <summary>A connection (DatabaseType or enumConnection) to hand back with PushBackConnection.</summary>
        ADODB.Connection GetConnection(int Type);
        void PushBackConnection(ADODB.Connection Connection, int Type);
    }

    public interface IApplication
    {
        string KonfigConnectStr { get; set; }
        IConfiguration Configuration { get; }
        IFirm this[object Name] { get; }

        ILogin Login(string Operator, string Password, string Firm,
            object Modul1 = null, object Modul2 = null, object Modul3 = null, object Modul4 = null, object Modul5 = null, object Modul6 = null,
            object Modul7 = null, object Modul8 = null, object Modul9 = null, object Modul10 = null, object Modul11 = null, object Modul12 = null);
        void LoginOut();
        void UnlockApp();
        void Refresh();
        void AdviseLogoutEventSink(object Sink);
        void UnAdviseLogoutEventSink();

        IFirm RegisterFirm(string Name, int Replace);
        void UnregisterFirm(string Name);
        string GetOperatorCodeByDomainAccount();
        void SaveDBPassword(string Password);
        void SaveDBPasswordAllUsers(string Password);

        string MakeBase();
        string CodeBase(string Check, string Password);
        void VerifyBase(string Correct, string Check, string Tested);

        double AppToday { get; set; }
        int AppWorkMode { get; }
        int BETA { get; }
        int CIV { get; }
        int UseDataFromTerminalClient { get; }
        int FirstRun { get; }
        int UILCID { get; set; }
        string UILanguage { get; set; }
        DateTime GetWorkingDay(DateTime Date, int Backward, int Days);

        string HASPServerCommandLine { get; set; }
        string HASPKeyServer { get; }
        int HASPKeyState { get; }
        string HASPErrorDesc { get; }
        string HASPKeyNumberEx { get; }
        string KSeFKeyNumber { get; }
        int HASPOptions { get; }
        string HASPUserName { get; }
        IPeriod HASPKeySubscriptionPeriod { get; }
        ADODB.Connection HASPConnection { get; }
        int HASPGetLicenceStateInfo(int Module);
        int HASPGetLicenceOptionInfo(int Option);
        int IsSubscriptionKeyType(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm);
        ADODB.Recordset CurrentModulesState(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm);
        ADODB.Recordset AvailableKeyNumbers(string KeyServer);
        string GetKeyManagerLocation(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm);
        KeyManagerConnectionStatus TestHASPConnectionStatus(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm);
        KeyManagerSaveCredentialStatus HASPSaveCredentials(string KeyServer, string Login, string Password);
        bool AddNewKey(string KeyServer, string ClientIdentifier, string Pin, string KeyNumber);
    }

    [CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication
    {
    }
}
