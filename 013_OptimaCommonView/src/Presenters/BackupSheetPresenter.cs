/*
 * Prepares the backup wizard. It reads the firm and configuration connection details, chooses what
 * the backup holds, builds default backup file names and adds the wizard pages to the view.
 * Whether a firm is set decides between a main-database backup and a configuration-only one.
 * OnInitialize fills the state in order and ends by building the page list. Create passes the
 * presenter itself to a DatabaseBackup and calls its Create. The remote file check lists a folder
 * on the SQL Server host with xp_CmdShell, run inside an XpCmdShellUnlocker scope.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ADODB;
using Optima.Common.Logic;
using Optima.Common.View.Helpers;
using log4net;
using Optima.Common;

namespace Optima.Common.View.Presenters
{
    public class BackupSheetPresenter : BaseSheetPresenter
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(BackupSheetPresenter));

        private string name = "";

        private string nip = "";

        private string haspKeyNumber = "";

        public BackupSheetPresenter(IBackupSheet view)
            : base(view)
        {
            WizzardMode = WizzardModeEnum.Backup;
            CreateApplication(Context.OptimaAccess.Application);
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Nip
        {
            get { return nip; }
            set { nip = value; }
        }

        public string HaspKeyNumber
        {
            get { return haspKeyNumber; }
            set { haspKeyNumber = value; }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both connections are read before SetFileNames, which needs Firma and
            // Application.Configuration, and before the authentication checks.
            ReadFirmConnection(this.Firma);
            ReadConfigConnection();
            SetFileNames();
            if (IsFirma)
            {
                FirmAutenticationOk = CheckServerFirm(false);
            }
            ConfigAutenticationOk = CheckServerConfig(false);
            FirstRun = Application.FirstRun;
            if (ConfigBaseName == string.Empty)
            {
                ConfigBaseName = "CDN_KNF_Konfiguracja";
            }            /* podczas archiwizacji nie podajemy hasła SA */
            if (!this.NoTrustedConnection)
            {
                this.SAOperator = false;
            }
            // FirstRun 1 marks the server as remote and 2 as local. Any other value leaves
            // ServerIsLocal as it was.
            if (FirstRun == 1)
            {
                ServerIsLocal = false;
            }
            else if (this.FirstRun == 2)
            {
                ServerIsLocal = true;
            }
            // The page set depends on WizardBackupConfig and on the servers read above, so it must
            // come last.
            DecideWizardScenario();
        }

        public bool IsFirma
        {
            // A null Firma means only the configuration database can be backed up.
            get { return !(this.Firma == null); }
        }

        /// <summary>
        /// Określenie zawartości kopii w zależności czy wykonujemy kopię firmy czy konfiguracji
        /// </summary>
        private void SetFileNames()
        {
            if (!IsFirma)
            {
                BackupMode = BackupModeEnum.OnlyConfig;
            }
            else
            {
                BackupMode = BackupModeEnum.OnlyMain;
            }
            // Both names are always built. FirmFileName stays empty when there is no firm.
            FirmFileName = ConstructFirmBackupFileName();
            ConfigFileName = ConstructConfigBackupFileName();
        }

        private string ConstructFirmBackupFileName()
        {
            string firmFileName = "";
            if (!IsFirma)
            {
                return firmFileName;
            }
            string path = Firma.LastBackupName;
            if (path != string.Empty)
            {
                // Keeps the folder of the last backup, trailing backslash included:
                // C:\Kopie\old.BAC gives C:\Kopie\. A name without a backslash makes LastIndexOf
                // return -1, which leaves an empty folder.
                path = path.Substring(0, path.LastIndexOf('\\') + 1);
            }
            else
            {
                path = ERPBackupRegistryPath;
            }
            // Version times 100, padded to six digits between underscores: a Version of 2021.5
            // gives _202150_.
            string version = string.Format("_{0:000000}_", Firma.Version * 100);
            // Ten digits: year, month, day, hour on the 12-hour clock, and minute.
            string date = DateTime.Now.ToString("yyMMddhhmm");
            // Folder, normalized database name, version part and timestamp, then the .BAC
            // extension.
            firmFileName = string.Format("{0}{1}{2}{3}.BAC", path, NormalizeDatabaseName(Firma.Database), version, date);
            return firmFileName;
        }

        private string ConstructConfigBackupFileName()
        {
            // The configuration backup always uses the registry path and never the folder of an
            // earlier backup.
            string path = ERPBackupRegistryPath;
            string version = string.Format("_{0:000000}_", Application.Configuration.Version * 100);
            string date = DateTime.Now.ToString("yyMMddhhmm");
            return string.Format("{0}{1}{2}{3}.BAC", path, NormalizeDatabaseName(Application.Configuration.Database), version, date);
        }

        private void DecideWizardScenario()
        {
            View.AddPage(WizardPagesEnum.pageBackupFirmStartPage);
            if (WizardBackupConfig)
            {
                View.AddPage(WizardPagesEnum.pageServerConfigAutenticationMethod);
                View.AddPage(WizardPagesEnum.pageConfigDestinationFileName);
                View.AddPage(WizardPagesEnum.pageBackupVerify);
                View.AddPage(WizardPagesEnum.pageBackupSummary);
            }
            else
            {
                View.AddPage(WizardPagesEnum.pageBackupContent);/// wybór zawartości kopii bezpieczeństwa
                View.AddPage(WizardPagesEnum.pageServerAutenticationMethod);
                // An extra authentication page appears only when the configuration database is on
                // a different server from the firm database.
                if (ConfigBaseServer != FirmBaseServer)
                {
                    View.AddPage(WizardPagesEnum.pageServerConfigAutenticationMethod);
                }
                View.AddPage(WizardPagesEnum.pageFirmDestinationFileName);
                View.AddPage(WizardPagesEnum.pageConfigDestinationFileName);
                View.AddPage(WizardPagesEnum.pageBackupVerify);/// weryfikacja wprowadzonych danych
                View.AddPage(WizardPagesEnum.pageBackupSummary);/// pokazanie podsumowania kopii
            }
            // Called once, after every page has been added in display order.
            View.EndAddPage();
           
        }

        public void Create()
        {
            DatabaseBackup backup = new DatabaseBackup();
            backup.Presenter = this;
            backup.Create();
        }

        public string NazwaBazyFromId(int _id)
        {
            configBaseName = Configuration.Database;
            // The true flag selects the configuration connection, as the config argument does in
            // remoteDirFileList. The result is the first column of the first row, and _id is
            // formatted into the SQL as a number.
            Recordset rs = ExecuteSQL(String.Format("select Baz_Nazwa from cdn.bazy where baz_baxid={0}", _id), true,1);
            return rs.Fields[0].Value.ToString();
        }

        public bool WizardBackupConfig
        {
            get
            {
                bool r = false;
                // A view that does not implement IBackupSheet gives false.
                IBackupSheet v = View as IBackupSheet;
                if (v != null)
                {
                    r = v.WizardBackupConfig;
                }
                return r;
            }
        }
        protected override bool RemoteBackupFileExists(string filePath,bool config)
        {
            using (XpCmdShellUnlocker unlocker = new XpCmdShellUnlocker(OpenADOConnection(config, false), true))
            {
                bool r = false;
                string fPath = filePath;
                // Reduces the path to its folder: C:\Kopie\a.BAC gives C:\Kopie\. A path with no
                // backslash, or one that ends in a backslash, is used whole.
                int slashIndex=filePath.LastIndexOf('\\');
                if (slashIndex != -1)
                {
                    if (slashIndex+1 < (filePath.Length ))
                    fPath = filePath.Substring(0,slashIndex+1);
                }
                if (fPath != string.Empty)
                {
                    // The listing holds full paths, so the whole filePath is compared, ignoring
                    // case.
                    r = this.remoteDirFileList(fPath, config).Any(f => f.ToUpper() == filePath.ToUpper());
                }
                return r;
            }
        }

         private static  string CreateRemoteCMDSql(string  dosCmd)
        {
            // Double quotes are removed and single quotes doubled, so the value stays inside both
            // the quoted dir argument and the T-SQL string literal. The dir switches /b and
            // /a-d-s-h list bare file names and leave out folders, system files and hidden files.
            string safePath = (dosCmd ?? string.Empty).Replace("\"", string.Empty).Replace("'", "''");
            return string.Format("EXEC master..xp_CmdShell 'dir \"{0}\" /b/a-d-s-h'", safePath);
        }

         private System.Collections.Generic.List<string> remoteDirFileList(string path,bool config)
         {
             var list = new System.Collections.Generic.List<string>();
             var  rs = this.ExecuteSQL(CreateRemoteCMDSql(path),config,1);
             if (rs != null)
             {
                 ADODB.Recordset r2 = rs;
                 // An empty recordset returns the empty list without moving through rows.
                 if (r2.RecordCount != 0)
                 {
                     r2.MoveFirst();
                     while (!r2.EOF)
                     {
                         object v = r2.Fields[0].Value;
                         if (v != null)
                         {
                             string s=v.ToString().Trim();
                             // Skips blank rows, the "File Not Found" text that dir prints, and
                             // names ending in a dot.
                             if (s != string.Empty && s != @"File Not Found" && s.LastIndexOf('.') != (s.Length-1)  && list.IndexOf(s) == -1)
                             {
                                 // Stored as full paths so they match the file path that
                                 // RemoteBackupFileExists compares against.
                                 list.Add(System.IO.Path.Combine(path, s));
                             }
                         }
                         r2.MoveNext();
                     }
                 }
             }
             return list;
         }

    }
}
