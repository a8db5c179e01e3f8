/*
 * Runs one offline export or import through the OP_IMPEXPLib COM objects created from an Optima
 * session, and reports progress through an optional log callback. DoJob checks that the database
 * and company allow exchange, then builds an ExpImpConfig through CreateExpImpConfig. It then
 * creates the OffLineExpImp object, marks the selected item keys, and calls Import or Eksport.
 * Derived classes shape the run by overriding ConfigureInputData and SelectedItemsKeys. The mode
 * and parent mode fixed in the constructor decide the logging target, the extra item keys and the
 * SOA package folder handling.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Optima.Common.Helpers;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Iwd
{
    /// <summary>
    /// Holds the settings for one job; DoJob can be called repeatedly on the same instance.
    /// </summary>
    public abstract class IwdExportImportBase
    {
        private readonly IwdImportExportMode _mode;
        private readonly IwdImportExportParentMode _parentMode;
        private readonly Action<JobInProgressStateEnum, string> _logAction;
        private readonly OptimaContext _optimaContext;

        /// <summary>
        /// Default item keys passed to SetItem; SelectedItemsKeys returns this same list instance,
        /// so keys that DoJob adds to it stay in it for later calls on this object.
        /// </summary>
        private readonly List<int> _selectedItemsKeys = new List<int>
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10,
            11,
            12,
            13,
            14,
            15,
            16,
            21,
            22,
            24,
            25,
            28,
            29,
            30,
            31,
            32,
            58,
            59
        };

        /// <summary>
        /// The log callback may be null, because OnLogAction uses a null-conditional invoke.
        /// </summary>
        protected IwdExportImportBase(IwdImportExportMode mode, IwdImportExportParentMode parentMode, OptimaContext optimaContext, Action<JobInProgressStateEnum, string> logAction)
        {
            _mode = mode;
            _parentMode = parentMode;
            _optimaContext = optimaContext;
            _logAction = logAction;
        }

        /// <summary>
        /// Builds {IwdPackagesBasePath}\{firm}\Shared\IWD\{time folder} and creates it on disk. For
        /// example, base C:\Pkg and firm F give C:\Pkg\F\Shared\IWD\{time folder}. Each call can
        /// produce a new timestamped folder.
        /// </summary>
        protected string GetSoaIwdErrorFilesFolderFromRunnerConfigFile(string configDatabaseName)
        {
            var packagesBasePath = ConfigurationManager.AppSettings["IwdPackagesBasePath"];
            if (string.IsNullOrEmpty(packagesBasePath)) // jesli brak klucza w pliku konfiguracyjnym to zwraca pusta wartosc i zapis nastapi po domyslnej sciezce
            {
                return "";
            }

            //Full path: {IwdPackagesBasePath}\{FirmName}\Shared\IWD\{CurrentTimeAsFolderName}
            var destination = Path.Combine(packagesBasePath, new SoaAspHelper(_optimaContext).FirmNameFromConfigDataBaseName(configDatabaseName));
            destination = Path.Combine(destination, "Shared");
            destination = Path.Combine(destination, "IWD");
            destination = Path.Combine(destination, DateTimeHelper.CurrentTimeAsFolderName());

            PathHelper.EnsurePathExists(destination);

            return destination;
        }

        /// <summary>
        /// Returns false when exchange is not configured or when an export has no items; otherwise
        /// returns whether the COM object reports all packages as correct.
        /// </summary>
        public bool DoJob(string externalLogFileName = "", string configDatabaseName = "")
        {
            // The session is kept reachable through the GC.KeepAlive calls below, so it is not
            // collected while the COM objects created from it are still in use.
            var session = _optimaContext.OptimaAccess.CreateSession();
            var firm = (OP_IMPEXPLib.IKonfBazy)session.CreateObject("CDN.KonfiguracjaBaz", $"UKn_BazID={session.Login.Firm.ID}");

            // Możliwość eksportu/importu jest uzależniona od ustawienia globalnego parametru
            // ["PrRozpStatusServer"] W preferencjach firmy "PrRozpStatusServer" (true/false).
            if (_optimaContext.ConfigAccess.GetIntValue("PrRozpStatusServer") == 0 || firm.TypWymiany == 0)
            {
                OnLogAction(JobInProgressStateEnum.Error, Properties.Resources.IwdExportImportBase_Wybrana_baza_nie_jest_skonfigurowana);
                return false;
            }

            var log = _mode == IwdImportExportMode.Import ? Properties.Resources.IwdExportImportBase_Inicjowanie_obiektu_importu : Properties.Resources.IwdExportImportBase_Inicjowanie_obiektu_eksportu;
            OnLogAction(JobInProgressStateEnum.Info, log);
            var expImpCfg = CreateExpImpConfig(session, firm.RodzajBazy, externalLogFileName);

            // Stays empty except in a non-CIV SOA import whose config key is set; an empty value
            // means no custom base path is passed and no folder cleanup happens.
            string importBasePath = "";
            // SOA is 1 only for imports run under the SOA parent mode; exports always use 0.
            expImpCfg.SOA = 0;
            if (_mode == IwdImportExportMode.Import)
            {
                if (_parentMode == IwdImportExportParentMode.SOA)
                {
                    expImpCfg.SOA = 1;
                    if (_optimaContext.OptimaAccess.CIV)
                        OnLogAction(JobInProgressStateEnum.Info, $"SOA ASP mode. importBasePath = {importBasePath}");
                    else
                    {
                        importBasePath = GetSoaIwdErrorFilesFolderFromRunnerConfigFile(configDatabaseName);
                        OnLogAction(JobInProgressStateEnum.Info, $"SOA local or terminal mode. importBasePath = {importBasePath}");
                    }

                    if (!string.IsNullOrEmpty(importBasePath))
                    {
                        expImpCfg.SetSoaIwdPackagesBasePath(importBasePath);
                    }
                }

            }


            var expImp = (OP_IMPEXPLib.IOffLineExpImp)session.CreateObjectEx("CDN.OffLineExpImp", "", "");
            GC.KeepAlive(session);

            // The configuration must be assigned and WithServer set before InitDoc is called.
            expImp.ExpImpCfg = expImpCfg;
            expImp.WithServer = 1;
            expImp.InitDoc();

            var selectedItems = SelectedItemsKeys();
            // BR and SOA runs always include keys 58 and 59, and exports also include 60; the
            // Contains checks prevent duplicates.
            if (_parentMode == IwdImportExportParentMode.BR || _parentMode == IwdImportExportParentMode.SOA)
            {
                if (!selectedItems.Contains(58))
                    selectedItems.Add(58);
                if (!selectedItems.Contains(59))
                    selectedItems.Add(59);
                if (_mode == IwdImportExportMode.Export && !selectedItems.Contains(60))
                    selectedItems.Add(60);
            }

            // In BR or SOA mode the list is never empty at this point, so this warning can only
            // appear for other parent modes with an empty key list.
            if (selectedItems.Count == 0 && _mode == IwdImportExportMode.Export)
            {
                OnLogAction(JobInProgressStateEnum.Warning, Properties.Resources.IwdExportImportBase_Nie_wskazano_dokumentow);
                return false;
            }

            foreach (var itemKey in selectedItems)
            {
                expImp.SetItem(itemKey, 1);
            }

            if (_mode == IwdImportExportMode.Import)
            {
                // Once the import finishes, the timestamped folder created for it is removed if
                // the import left nothing in it.
                expImp.Import();
                if (_parentMode == IwdImportExportParentMode.SOA)
                {
                    if (!string.IsNullOrEmpty(importBasePath))
                        DirectoryHelper.DeleteFolderIfEmpty(importBasePath, false);
                    
                }
            }
                
            if (_mode == IwdImportExportMode.Export)
                expImp.Eksport();

            GC.KeepAlive(session);

            // Any positive value counts as success.
            return expImp.AllPackagesIsCorrect > 0;
        }

        private void OnLogAction(JobInProgressStateEnum jobInProgressState, string log)
        {
            _logAction?.Invoke(jobInProgressState, log);
        }


        #region Private methods

        /// <summary>
        /// Logging depends on the parent mode: SOA sends messages to SOA, BR writes to the given
        /// external log file, and other modes keep the default.
        /// </summary>
        private OP_IMPEXPLib.ExpImpConfig CreateExpImpConfig(CDNBase.IAdoSession session, int dbType, string externalLogFileName)
        {
            var expImpCfg = (OP_IMPEXPLib.ExpImpConfig)session.CreateObjectEx("CDN.ExpImpConfig", "", "");
            expImpCfg.TypBazy = dbType;

            // Runs before OnlyNew, logging, OBD and the destination are set, so an override cannot
            // change those later values.
            ConfigureInputData(expImpCfg);

            expImpCfg.OnlyNew = 0;

            if (_parentMode == IwdImportExportParentMode.SOA)
            {
                expImpCfg.WithLog = (int)OP_IMPEXPLib.TExportWithMsg.ewExportMsgSOA;
            }

            if (_parentMode == IwdImportExportParentMode.BR)
            {
                expImpCfg.WithLog = (int)OP_IMPEXPLib.TExportWithMsg.ewExportMsgToFile;
                expImpCfg.LogFile = externalLogFileName;
            }

            // Reads the PRPrzenosOBD company setting as an integer.
            expImpCfg.OBD = _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD");
            if (dbType == (int)CDNBase.DatabaseTypes.ftProducer)
                expImpCfg.SetDefaultDestination();
            else
                expImpCfg.SetDefaultDestination();

            GC.KeepAlive(session);
            return expImpCfg;
        }

        /// <summary>
        /// The default turns off date filtering and sets the range to today only.
        /// </summary>
        protected virtual void ConfigureInputData(OP_IMPEXPLib.ExpImpConfig expImpCfg)
        {
            expImpCfg.WithDate = 0;
            expImpCfg.StartDate = DateTime.Today;
            expImpCfg.EndDate = DateTime.Today;
        }

        /// <summary>
        /// Overrides may return a new list; returning an empty list makes an export in a non-BR,
        /// non-SOA mode stop with a warning.
        /// </summary>
        protected virtual List<int> SelectedItemsKeys()
        {
            return _selectedItemsKeys;
        }
        #endregion Private methods
    }

}
