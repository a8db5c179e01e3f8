using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Properties;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Logic;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Helpers;
using Microsoft.Win32;
using System.Linq;
using Optima.Common;
using System.Runtime.InteropServices;
using Optima.Common.Licensing;
using log4net;
using HaspLicensing;

namespace LicenseBase
{
    /// <summary>
    /// Abstrakcyjna klasa do pobierania informacji o liconcji.
    /// </summary>
    internal abstract class LicenseStateProviderBase : ILicenseStateInfo
    {
        /// <summary>
        /// Numer FAS terminalowego drukowania fiskalnego
        /// </summary>
        protected const int TerminalFiscalPrintingFas = 14;

        /// <summary>
        /// Obecny kontekst OptimaContext
        /// </summary>
        protected readonly OptimaContext Context;

        /// <summary>
        /// Obiekt do pobierania informacji o liconcji
        /// </summary>
        protected readonly HaspConnectionHelper HaspHelper;

        private static readonly ILog Log = LogManager.GetLogger(typeof(LicenseStateProviderBase));

        /// <summary>
        /// The helper gets the same OptimaContext instance, so both read HASP data through one
        /// context.
        /// </summary>
        protected LicenseStateProviderBase()
        {
            Context = OptimaContext.Instance;
            HaspHelper = new HaspConnectionHelper(Context);
        }

        public abstract System.DateTime GetLicenseExpirationDate();

        public abstract bool HasCashRegisterTerminalLicense();

        public abstract bool HasECodLicense();

        public abstract bool HasBiuroKPLicense();

        public abstract bool HasBiuroKHLicense();

        public abstract bool HasBiuroKHPLicense();

        public abstract bool HasBiuroLicense();

        /// <summary>
        /// Sprawdza, czy numer FAS należy do podstawowej listy modułów
        /// </summary>
        protected abstract bool IsBaseModule(int aFasNumber);

        /// <summary>
        /// Sprawdza, czy numer FAS należy do rozszerzonej listy modułów
        /// </summary>
        protected abstract bool IsExtendedModule(int aFasNumber);

        /// <summary>
        /// Zwraca nazwę modułu do wyświetlenia
        /// </summary>
        protected abstract string GetModuleName(int aFasNumber);

        protected abstract bool CheckCrmKey(string aHasServer);

        protected abstract bool CheckCrmPKey(string aHasServer);

        protected abstract bool CheckObdKey(string aHasServer);

        protected abstract bool HasLegacyBiuroAccess();

        /// <summary>
        /// Zwraca listę modułów licencji do widoku
        /// </summary>
        /// <returns>Tabelę z listą modułów licencji</returns>
        public DataTable GetLicenseTable()
        {
            // Only FAS numbers accepted by the subclass's IsBaseModule are listed; the extended
            // variant also lists the extra modules.
            return BuildLicenseTable(IsBaseModule);
        }

        /// <summary>
        /// Zwraca listę modułów licencji do widoku, z uwzględnieniem większej liczby modułów
        /// 
        /// <see cref="GetLicenseTable"/>
        /// </summary>
        /// <returns>Tabela z listą modułów licencji</returns>
        public DataTable GetLicenseTableExtended()
        {
            return BuildLicenseTable(IsExtendedModule);
        }

        /// <summary>
        /// Zwraca listę opcji licencyjnych z klucza HASP.
        /// </summary>
        /// <returns>Słownik o kluczu numeru modułu i wartości zbitej liczby powiązanych ustawionych opcji</returns>
        public IDictionary<string, int> GetHaspModuleOptions(CDNBase.ILogin aLogin)
        {
            // Keys come from GetModuleKey and values are the raw Options bitmask of the row. An
            // unopened or empty recordset gives an empty dictionary.
            Dictionary<string, int> lResult = new Dictionary<string, int>();
            // The qualified name comes from the key number of the given login's application, not
            // from the current context.
            string lQualifiedNameArg = HaspHelper.BuildQualifiedNameArg(((CDNBase.IApplication)aLogin.Application).HASPKeyNumberEx);

            ADODB.Recordset lRs = ((CDNBase.IApplication)aLogin.Application).HASPConnection.Execute("master..xp_HASPLicenceStateInfo" + lQualifiedNameArg, out var lRecsAffected);

            if (lRs.State == ((int)ADODB.ObjectStateEnum.adStateOpen) && lRs.EOF == false)
            {
                while (lRs.EOF == false)
                {
                    // Rows the subclass does not accept as extended modules are skipped without a
                    // trace.
                    if (IsExtendedModule((int)lRs.Fields["FAS"].Value))
                    {
                        string lModul = GetModuleKey((int)lRs.Fields["FAS"].Value);    //moduł
                        int lOpcje = (int)lRs.Fields["Options"].Value;         //opcje

                        // na chwilę obecną nie obsługujemy wielu nrów FAS w jednym wpisie
                        lResult[lModul] = lOpcje;
                    }

                    // MoveNext runs for skipped rows as well; without it the loop would never end.
                    lRs.MoveNext();
                }
            }

            return lResult;
        }

        /// <summary>
        /// Sprawdza, czy jest licencja dla modułu CRM.
        /// </summary>
        /// <param name="aCommLogin"></param>
        /// <returns></returns>
        public bool HasHaspKeyCRMLicense(IOptimaLogin aCommLogin = null)
        {
            // With a login, that login's HASP server command line is used; without one, the
            // context's key server. The CRMP and OBD checks below follow the same rule.
            string lServer = aCommLogin != null
                ? ((CDNBase.IApplication)aCommLogin.ComLogin.Application).HASPServerCommandLine
                : Context.OptimaAccess.Application.HASPKeyServer;
            return CheckCrmKey(lServer);
        }

        /// <summary>
        /// Sprawdza, czy jest licencja dla modułu CRMP.
        /// </summary>
        /// <param name="aCommLogin"></param>
        /// <returns></returns>
        public bool HasHaspKeyCRMPLicense(IOptimaLogin aCommLogin = null)
        {
            string lServer = aCommLogin != null
                ? ((CDNBase.IApplication)aCommLogin.ComLogin.Application).HASPServerCommandLine
                : Context.OptimaAccess.Application.HASPKeyServer;
            return CheckCrmPKey(lServer);
        }

        /// <summary>
        /// Sprawdza, czy jest licencja dla modułu OBD.
        /// </summary>
        /// <param name="aCommLogin"></param>
        /// <returns></returns>
        public bool HasHaspKeyOBDLicense(IOptimaLogin aCommLogin = null)
        {
            string lServer = aCommLogin != null
                ? ((CDNBase.IApplication)aCommLogin.ComLogin.Application).HASPServerCommandLine
                : Context.OptimaAccess.Application.HASPKeyServer;
            return CheckObdKey(lServer);
        }

        /// <summary>
        /// Sprawdza czy dana instalacja jest instalacją z licencją bez wersji PRO (tzw. BR, czyli bez PRO)
        /// </summary>
        /// <returns>true, jeżeli bez PRO (tzw. BR), w przeciwnym przypadku false</returns>
        public bool IsBRInstallation()
        {
            // Unknown and OK mean not BR, and Trial means BR. Any other state is decided by the
            // firm's registry modules or by the legacy office check.
            switch ((HASPKeyState)Context.OptimaAccess.Application.HASPKeyState)
            {
                case HASPKeyState.Unknown:
                    Log.Warn($"Obecny HASPKeyState posiada wartość {nameof(HASPKeyState.Unknown)}");

                    return false;

                case HASPKeyState.OK:
                    return false;

                case HASPKeyState.Trial:
                    return true;

                default:
                    // With CIV set, BR depends only on whether the comma-separated module list
                    // holds the exact entry "UzytkownikBR". A null list means not BR.
                    if (Context.LoginData.CIV)
                    {
                        RegistryHelper lRHelper = new RegistryHelper();
                        string lModules = lRHelper.FirmModules(Context.OptimaAccess as Optima.Common.OptimaAccess);
                        if (lModules == null)
                            return false;

                        return lModules.Split(new char[] { ',' }).Contains("UzytkownikBR");
                    }

                    return HasLegacyBiuroAccess();
            }
        }

        /// <summary>
        /// Zwraca NIP licencjobiorcy dla SDA (do 3.4/.5), a dla hasp-key 4.0 zwraca pierwszy nip jaki jest pod kluczem
        /// </summary>
        /// <returns></returns>
        public string GetNip()
        {
            // Takes the first distinct tax ID in recordset order. An empty list gives an empty
            // string.
            IReadOnlyList<string> lNipList = GetNipList();

            return lNipList.Count > 0 ? lNipList[0] : string.Empty;
        }

        /// <summary>
        /// Zwraca listę NIP-ów pod donglem
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<string> GetNipList()
        {
            string lSecCode = "0000000000000000";
            ADODB.Connection lHaspConnection = OptimaContext.Instance.OptimaAccess.Application.HASPConnection;
            string lHaspServer = OptimaContext.Instance.OptimaAccess.Application.HASPKeyServer;

            ADODB.Recordset lRs;
            // Single quotes in the server name are doubled so it stays inside the SQL string
            // literal.
            string lSql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo2 @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", lSecCode, lHaspServer?.Replace("'", "''"));
            List<string> lNips = new List<string>();
            try
            {
                // The newer procedure is tried first, and any exception switches to the older
                // procedure below.
                lRs = lHaspConnection.Execute(lSql, out _, (int)ADODB.CommandTypeEnum.adCmdText);
            }
            catch
            {
                // The fallback passes the qualified name only when the server string contains
                // "::".
                if (lHaspServer.Contains("::"))
                {
                    lSql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", lSecCode, lHaspServer.Replace("'", "''"));
                }
                else
                {
                    lSql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC;set nocount off", lSecCode);
                }

                // An exception from this second attempt is not caught and reaches the caller.
                lRs = lHaspConnection.Execute(lSql, out _, (int)ADODB.CommandTypeEnum.adCmdText);
            }

            while (!lRs.EOF)
            {
                // The value is cut at the first NUL character and then trimmed, so "123\0\0 "
                // gives "123".
                string lNip = lRs.Fields["User Name"].Value.ToString().Split(new char[] { '\0' })[0];
                lNip = lNip.Trim();
                // Duplicates are dropped and first-seen order is kept.
                if (!lNips.Contains(lNip))
                    lNips.Add(lNip);
                lRs.MoveNext();
            }

            return lNips;
        }

        /// <summary>
        /// Tworzy tabele do widoku licencji z danych wg przekazanego predykatu
        /// </summary>
        /// <param name="aPredykat"></param>
        /// <returns></returns>
        private DataTable BuildLicenseTable(System.Predicate<int> aPredykat)
        {
            // Item2 is unused here. Item3 is already the formatted argument text appended to the
            // procedure name.
            var lDane = HaspHelper.GetHaspConnectionData(); // (HaspConnection, HaspServer, HaspServerQualifiedName)
            var lHaspConnection = lDane.Item1;
            var lHaspServerQualifiedName = lDane.Item3;

            // With no HASP connection the result is null rather than an empty table, so callers
            // must handle both.
            if (lHaspConnection == null)
                return null;

            ADODB.Recordset lRs;
            string sqlParameters = "master..xp_HASPLicenceStateInfo" + lHaspServerQualifiedName; // to nie jest parametr procedury !
            try
            {
                lRs = lHaspConnection.Execute(sqlParameters, out _);
            }
            catch (COMException lEx)
            {
                // Only this one COM error code means "no data" and returns null. Every other COM
                // error is rethrown.
                if (lEx.ErrorCode == unchecked((int)0x800A0E78))
                    return null;

                throw;
            }
            // The column names are the ones the license view binds to.
            DataTable lDt = new DataTable();
            lDt.Columns.Add("lp", typeof(int));
            lDt.Columns.Add("sNazwa", typeof(string));
            lDt.Columns.Add("lOryginalnaLiczba", typeof(int));
            lDt.Columns.Add("lAktualnaLiczba", typeof(int));
            lDt.Columns.Add("lData", typeof(System.DateTime));
            lDt.Columns.Add("lOpcje", typeof(int));
            lDt.Columns.Add("lNumerFAS", typeof(int));

            if (lRs.State == (int)ADODB.ObjectStateEnum.adStateOpen && lRs.EOF == false)
            {
                // lp counts only accepted rows from 1, so it has no gaps even when FAS numbers do.
                int lLP = 0;
                while (lRs.EOF == false)
                {
                    if (aPredykat.Invoke((int)lRs.Fields["FAS"].Value))
                    {
                        DataRow lRow = lDt.NewRow();
                        lRow["lp"] = ++lLP;
                        lRow["sNazwa"] = GetModuleName((int)lRs.Fields["FAS"].Value);
                        lRow["lOryginalnaLiczba"] = lRs.Fields["Original Count"].Value;
                        lRow["lAktualnaLiczba"] = lRs.Fields["Count"].Value;
                        // Date is a day count from 1 Jan 2000, so 366 gives 1 Jan 2001 because
                        // 2000 is a leap year.
                        lRow["lData"] = new System.DateTime(2000, 1, 1).AddDays((int)lRs.Fields["Date"].Value);
                        lRow["lOpcje"] = lRs.Fields["Options"].Value;
                        lRow["lNumerFAS"] = lRs.Fields["FAS"].Value;
                        lDt.Rows.Add(lRow);
                    }
                    lRs.MoveNext();
                }
            }

            return lDt;
        }

        /// <summary>
        /// Zwraca nazwę modułu na podstawie numeru FAS
        /// </summary>
        /// <param name="aFasNumber"></param>
        /// <returns></returns>
        private string GetModuleKey(int aFasNumber)
        {
            // The terminal fiscal printing FAS is checked before the enum lookups, so its key
            // stays "TERMINAL_FISC".
            if (aFasNumber == TerminalFiscalPrintingFas) return "TERMINAL_FISC";

            // Lookup order is PrimaModul, then BIAnalysesModule, then PrimaModulHRSubscription,
            // and the first name found wins. An unknown number gives a key like "Module 57".
            string lModulName = System.Enum.GetName(typeof(PrimaModul), aFasNumber);
            if (string.IsNullOrEmpty(lModulName)) lModulName = System.Enum.GetName(typeof(BIAnalysesModule), aFasNumber);
            if (string.IsNullOrEmpty(lModulName)) lModulName = System.Enum.GetName(typeof(PrimaModulHRSubscription), aFasNumber);
            if (string.IsNullOrEmpty(lModulName)) lModulName = "Module " + aFasNumber;
            return lModulName;
        }
    }
}
