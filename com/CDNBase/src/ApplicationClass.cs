// The program's own COM library CDNBase, written from its .NET callers: the application object (its key answers refuse).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace CDNBase
{
    /// <summary>
    /// The application: the configuration database, its companies, the operator's login and passwords. Its key (HASP)
    /// answers always refuse: no key exists here.
    /// </summary>
    [ProgId("CDNBase.Application")]
    public class ApplicationClass : Application
    {
        private const int KeyStateError = 1;

        private string _konfigConnectStr = string.Empty;
        private ConfigurationClass _configuration;
        private LoginClass _login;
        private object _logoutSink;

        /// <summary>The login the application made last (the one BaseTools hands out).</summary>
        internal static LoginClass CurrentLogin { get; private set; }

        public ApplicationClass()
        {
            AppToday = DateTime.Today.ToOADate();
            UILCID = CultureInfo.CurrentUICulture.LCID;
            UILanguage = CultureInfo.CurrentUICulture.Name;
            HASPServerCommandLine = string.Empty;
            _konfigConnectStr = KonfigConnectStrFromRegistry();
        }

        /// <summary>
        /// The configuration database the setting Login\KonfigConnectStr names (HKCU\Software\CDN\CDN Opt!ma), as an ADO
        /// connection string: NET:&lt;db&gt;,&lt;server&gt;,NT=0|1 is SQL Server, NETPGSQL:&lt;db&gt;,&lt;server&gt;,NT=0|1 PostgreSQL. Empty if unset.
        /// </summary>
        private static string KonfigConnectStrFromRegistry()
        {
            string value;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\CDN\CDN Opt!ma\Login"))
                value = key?.GetValue("KonfigConnectStr") as string;
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            bool pgSql = value.StartsWith("NETPGSQL:", StringComparison.OrdinalIgnoreCase);
            if (!pgSql && !value.StartsWith("NET:", StringComparison.OrdinalIgnoreCase))
                return value;
            string[] parts = value.Substring(value.IndexOf(':') + 1).Split(',');
            string database = parts[0].Trim();
            string server = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            return pgSql
                ? "Host=" + server + ";Database=" + database
                : "Data Source=" + server + ";Initial Catalog=" + database + ";Integrated Security=SSPI";
        }

        /// <summary>ADO connection string of the configuration database.</summary>
        public string KonfigConnectStr
        {
            get { return _konfigConnectStr; }
            set
            {
                _configuration?.DestroyConnection();
                _configuration = null;
                _konfigConnectStr = value ?? string.Empty;
            }
        }

        public IConfiguration Configuration
        {
            get { return _configuration ?? (_configuration = new ConfigurationClass(_konfigConnectStr)); }
        }

        /// <summary>The company registered under the name (null if there is none).</summary>
        public IFirm this[object Name]
        {
            get
            {
                var rows = Db.Rows(Configuration.Connection, "SELECT * FROM CDN.Bazy WHERE Baz_Nazwa = ?", Convert.ToString(Name));
                return rows.Count == 0 ? null : new FirmClass((DatabaseBase)Configuration, rows[0]);
            }
        }

        /// <summary>
        /// Logs the operator in (CDN.Operatorzy: code, password, not inactive) into the company named (none if empty).
        /// The module arguments ask for modules; which of them are licensed is the key's answer (ILogin.Moduly).
        /// </summary>
        public ILogin Login(string Operator, string Password, string Firm,
            object Modul1 = null, object Modul2 = null, object Modul3 = null, object Modul4 = null, object Modul5 = null, object Modul6 = null,
            object Modul7 = null, object Modul8 = null, object Modul9 = null, object Modul10 = null, object Modul11 = null, object Modul12 = null)
        {
            var rows = Db.Rows(Configuration.Connection, "SELECT * FROM CDN.Operatorzy WHERE Ope_Kod = ?", Operator ?? string.Empty);
            if (rows.Count == 0)
                throw Db.Error("Operator " + Operator + " nie istnieje.", Db.E_ACCESSDENIED);
            Dictionary<string, object> row = rows[0];
            if (Db.Number(row, "Ope_Nieaktywny") != 0)
                throw Db.Error("Operator " + Operator + " jest nieaktywny.", Db.E_ACCESSDENIED);
            string correct = Db.Text(row, "Ope_Haslo");
            string check = Db.Text(row, "Ope_HasloChk");
            if (check.Length == 0)
            {
                if (correct != (Password ?? string.Empty))
                    throw Db.Error("Nieprawidłowe hasło operatora " + Operator + ".", Db.E_ACCESSDENIED);
            }
            else
                VerifyBase(correct, check, Password ?? string.Empty);

            FirmClass firm = null;
            if (!string.IsNullOrEmpty(Firm))
            {
                firm = (FirmClass)this[Firm];
                if (firm == null)
                    throw Db.Error("Firma " + Firm + " nie jest zarejestrowana.");
                if (firm.Active == 0)
                    throw Db.Error("Firma " + Firm + " jest nieaktywna.");
            }

            _login?.Close();
            _login = new LoginClass(this, firm, new ParametryOperatoraClass(row));
            CurrentLogin = _login;
            return _login;
        }

        /// <summary>Ends the login; an advised logout sink is told.</summary>
        public void LoginOut()
        {
            if (_login == null)
                return;
            _login.Close();
            if (CurrentLogin == _login)
                CurrentLogin = null;
            _login = null;
            (_logoutSink as ILogoutEvent)?.OnLogoutEvent();
        }

        /// <summary>This library holds no application lock of its own (the login manager locks the application).</summary>
        public void UnlockApp()
        {
        }

        /// <summary>Reads the configuration again on next use.</summary>
        public void Refresh()
        {
            _configuration?.DestroyConnection();
        }

        public void AdviseLogoutEventSink(object Sink)
        {
            _logoutSink = Sink;
        }

        public void UnAdviseLogoutEventSink()
        {
            _logoutSink = null;
        }

        /// <summary>Registers a company database of that name on the configuration's server (Replace: reuse a registered one).</summary>
        public IFirm RegisterFirm(string Name, int Replace)
        {
            IFirm firm = this[Name];
            if (firm != null)
            {
                if (Replace == 0)
                    throw Db.Error("Firma " + Name + " jest już zarejestrowana.");
                return firm;
            }
            Db.Execute(Configuration.Connection,
                "INSERT INTO CDN.Bazy (Baz_Nazwa, Baz_NazwaBazy, Baz_NazwaSerwera, Baz_GUID, Baz_Nieaktywna, Baz_Opis) VALUES (?, ?, ?, ?, 0, '')",
                Name, Name, Configuration.Server, Guid.NewGuid().ToString().ToUpperInvariant());
            return this[Name];
        }

        public void UnregisterFirm(string Name)
        {
            Db.Execute(Configuration.Connection, "DELETE FROM CDN.Bazy WHERE Baz_Nazwa = ?", Name);
        }

        /// <summary>The operators' register names no domain account, so no operator is bound to the Windows account.</summary>
        public string GetOperatorCodeByDomainAccount()
        {
            return string.Empty;
        }

        /// <summary>The configuration database's password, for this program run.</summary>
        public void SaveDBPassword(string Password)
        {
            Configuration.DestroyConnection();
            Configuration.Password = Password ?? string.Empty;
            Configuration.Trusted_Connection = 0;
        }

        public void SaveDBPasswordAllUsers(string Password)
        {
            SaveDBPassword(Password);
        }

        /// <summary>A new random check value to encode a password with.</summary>
        public string MakeBase()
        {
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>The password encoded with the check value.</summary>
        public string CodeBase(string Check, string Password)
        {
            using (var sha = SHA256.Create())
                return System.Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes((Check ?? string.Empty) + "\0" + (Password ?? string.Empty))));
        }

        /// <summary>Raises a COM error when the tested password does not encode to the correct one.</summary>
        public void VerifyBase(string Correct, string Check, string Tested)
        {
            if (CodeBase(Check, Tested) != (Correct ?? string.Empty))
                throw Db.Error("Nieprawidłowe hasło.", Db.E_ACCESSDENIED);
        }

        /// <summary>The program's working date (OLE date).</summary>
        public double AppToday { get; set; }

        public int AppWorkMode
        {
            get { return 0; }
        }

        public int BETA
        {
            get { return 0; }
        }

        /// <summary>Not run as the CIV service.</summary>
        public int CIV
        {
            get { return 0; }
        }

        /// <summary>Not run for a terminal client.</summary>
        public int UseDataFromTerminalClient
        {
            get { return 0; }
        }

        public int FirstRun
        {
            get { return 0; }
        }

        public int UILCID { get; set; }

        /// <summary>
        /// The working day (Monday to Friday) Days working days from Date: the date itself if it is one and Days is 0,
        /// otherwise searching back (Backward non-zero) or forward.
        /// </summary>
        public DateTime GetWorkingDay(DateTime Date, int Backward, int Days)
        {
            int step = Backward != 0 ? -1 : 1;
            for (DateTime day = Date.Date; ; day = day.AddDays(step))
            {
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                    continue;
                if (Days-- <= 0)
                    return day;
            }
        }

        public string UILanguage { get; set; }

        // The key (HASP) and the key server: no key exists here, so every answer refuses.

        public string HASPServerCommandLine { get; set; }

        public string HASPKeyServer
        {
            get { return HASPServerCommandLine ?? string.Empty; }
        }

        /// <summary>1: the key could not be read (the program then works read-only).</summary>
        public int HASPKeyState
        {
            get { return KeyStateError; }
        }

        public string HASPErrorDesc
        {
            get { return "Brak dostępu do klucza: serwer kluczy nie jest dostępny."; }
        }

        public string HASPKeyNumberEx
        {
            get { return string.Empty; }
        }

        /// <summary>The key's number as KSeF is told it: the same (no) key.</summary>
        public string KSeFKeyNumber
        {
            get { return HASPKeyNumberEx; }
        }

        public int HASPOptions
        {
            get { return 0; }
        }

        public string HASPUserName
        {
            get { return string.Empty; }
        }

        /// <summary>No subscription: its period has ended.</summary>
        public IPeriod HASPKeySubscriptionPeriod
        {
            get { return new KeyPeriod(); }
        }

        public ADODB.Connection HASPConnection
        {
            get { throw Db.Error(HASPErrorDesc); }
        }

        public int HASPGetLicenceStateInfo(int Module)
        {
            return 0;
        }

        public int HASPGetLicenceOptionInfo(int Option)
        {
            return 0;
        }

        public int IsSubscriptionKeyType(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm)
        {
            return 0;
        }

        /// <summary>No modules are licensed: the recordset stays closed.</summary>
        public ADODB.Recordset CurrentModulesState(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm)
        {
            return new ADODB.Recordset();
        }

        public ADODB.Recordset AvailableKeyNumbers(string KeyServer)
        {
            return new ADODB.Recordset();
        }

        public string GetKeyManagerLocation(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm)
        {
            return string.Empty;
        }

        public KeyManagerConnectionStatus TestHASPConnectionStatus(string CommandLine, bool IgnoreOtherServerSettings, string KeyServer, string Operator, string Firm)
        {
            return KeyManagerConnectionStatus.ServerConnectionLost;
        }

        public KeyManagerSaveCredentialStatus HASPSaveCredentials(string KeyServer, string Login, string Password)
        {
            return KeyManagerSaveCredentialStatus.UserHasNoAccess;
        }

        /// <summary>True: the key was not added (callers take false as success).</summary>
        public bool AddNewKey(string KeyServer, string ClientIdentifier, string Pin, string KeyNumber)
        {
            return true;
        }

        private sealed class KeyPeriod : IPeriod
        {
            public DateTime To
            {
                get { return DateTime.MinValue; }
            }
        }
    }

    [CoClass(typeof(BaseToolsClass))]
    public interface BaseTools : IBaseTools
    {
    }

    public interface IBaseTools
    {
        ILogin Login { get; }

        string GetErrorMessage(int hResult, string parameters);
    }

    /// <summary>Tools of the running program: the login it made, the text of an error.</summary>
    [ProgId("CDNBase.BaseTools")]
    public class BaseToolsClass : BaseTools
    {
        /// <summary>
        /// The native message table is not here: the text names the error number and the
        /// "%name%=value" parameters the caller passed.
        /// </summary>
        public string GetErrorMessage(int hResult, string parameters)
        {
            var text = string.Format("0x{0:X8}", hResult);
            return string.IsNullOrEmpty(parameters) ? text : text + " (" + parameters + ")";
        }

        public ILogin Login
        {
            get { return ApplicationClass.CurrentLogin; }
        }
    }
}
