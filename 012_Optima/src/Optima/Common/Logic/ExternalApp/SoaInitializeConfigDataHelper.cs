/*
 * Finds connection settings for the SOA service by trying sources in a fixed order and returning
 * the first credentials that are not empty. The order is: the SOA program-data config, the SOA
 * executable's own .config, two collection-service configs, the synchronisation automat's XML file
 * or its database parameters, and finally the current settings from the registry. Each file source
 * gives a connection string and a licence server name, which GetCredentials turns into
 * SoaLoginCredentials. Credentials from the later sources get UpdateSoaConfigFile set, so that
 * SoaConfigFileHelper writes them into the SOA file; the first two sources leave it false.
 */
using System;
using System.IO;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    [System.ComponentModel.Localizable(false)]
    public class SoaInitializeConfigDataHelper
    {
        private readonly Optima.Common.DataAccess.IOptimaDataContext _ctx;

        public SoaInitializeConfigDataHelper(Optima.Common.DataAccess.IOptimaDataContext context)
        {
            this._ctx = context;
        }

        /// <summary>
        /// Reads the "Serwer" value from the licence key registry key. A missing key or an empty
        /// value gives an empty string.
        /// </summary>
        private string GetOptimaLicenseServer()
        {
            string srv = string.Empty;
            Microsoft.Win32.RegistryKey keyServerRegistryKey = new Optima.Common.Helpers.RegistryHelper().KeyServerRegistryKey;
            if (keyServerRegistryKey != null)
                srv = Convert.ToString(keyServerRegistryKey.GetValue("Serwer"));
            return !srv.IsNullOrEmpty() ? srv : string.Empty;
        }

        public SoaLoginCredentials CopyFromCurrentSettings()
        {
            // The server, database and authentication mode come from the registry-based
            // configuration connection. The defaultValues argument is true, and the config-write
            // flag is set only when both server and database were found.
            Optima.Common.DataAccess.SqlClient.OpDbConnectionStringBuilder connectionStringBuilder = Optima.Common.DataAccess.CdnConnectionString.ConfigurationDbFromRegistry().DbConnectionStringBuilder;
            SoaLoginCredentials soaLoginCredentials = new SoaLoginCredentials(connectionStringBuilder.DataSource, connectionStringBuilder.InitialCatalog, connectionStringBuilder.IntegratedSecurity, this.GetOptimaLicenseServer(), true);
            if (!soaLoginCredentials.IsEmpty)
                soaLoginCredentials.UpdateSoaConfigFile = true;
            return soaLoginCredentials;
        }

        /// <summary>
        /// The order of sources sets the priority. A source counts as found only when both server
        /// name and configuration database name are present, so a file that has only HaspSerwer
        /// falls through to the next source.
        /// </summary>
        public SoaLoginCredentials Initialize()
        {
            SoaLoginCredentials credentialsFromSoaConfigFile = this.ReadCredentialsFromSoaConfigFile();
            if (!credentialsFromSoaConfigFile.IsEmpty)
                return credentialsFromSoaConfigFile;
            SoaLoginCredentials autoRozliczenia = this.ReadCredentialsFromAutomatRozliczeniaConfigFile();
            if (!autoRozliczenia.IsEmpty)
                return autoRozliczenia;
            SoaLoginCredentials windykacji = this.ReadCredentialsFromAutomatWindykacjiConfigFile();
            if (!windykacji.IsEmpty)
                return windykacji;
            SoaLoginCredentials sync = this.ReadCredentialsFileFromAutomatSynchronizacji();
            if (!sync.IsEmpty)
                return sync;
            SoaLoginCredentials loginCredentials = this.CopyFromCurrentSettings();
            return loginCredentials;
        }

        private SoaLoginCredentials ReadCredentialsFromSoaConfigFile()
        {
            string optimaConnectString = string.Empty;
            string appID = string.Empty;
            string path = SoaHelper.SoaConfigFileFullName();
            if (File.Exists(path))
            {
                // The variable named appID carries the HaspSerwer value, which becomes the licence
                // server name.
                optimaConnectString = SoaInitializeConfigDataHelper.GetAppSettingValue("KonfigConnectStr", path);
                appID = SoaInitializeConfigDataHelper.GetAppSettingValue("HaspSerwer", path);
            }
            return this.GetCredentials(optimaConnectString, appID);
        }

        private SoaLoginCredentials ReadCredentialsFromAutomatRozliczeniaConfigFile()
        {
            string assemblyName = WindowsServicesConstValues.SoaAppName;
            // ConfigFileName turns the executable name into "<name>.exe.config" in the folder of
            // the executing assembly.
            string configFileName = this.ConfigFileName(assemblyName);
            string optimaConnectString = SoaInitializeConfigDataHelper.GetAppSettingValue("KonfigConnectStr", configFileName);
            string appID = SoaInitializeConfigDataHelper.GetAppSettingValue("HaspSerwer", configFileName);
            return this.GetCredentials(optimaConnectString, appID);
        }

        private SoaLoginCredentials ReadCredentialsFromAutomatWindykacjiConfigFile()
        {
            // Tries the plain service config first and then the variant with ".2015" appended, so
            // name "X" gives "X.exe.config" and then "X.2015.exe.config".
            SoaLoginCredentials credentials = this.CreateCredentialsFromWindykacjiConfigFile(this.ConfigFileName(WindowsServicesConstValues.AutomatWindykacjiServiceAppName));
            if (!credentials.IsEmpty)
                return credentials;
            SoaLoginCredentials credentialsFromConfigFile = this.CreateCredentialsFromWindykacjiConfigFile(this.ConfigFileName(WindowsServicesConstValues.AutomatWindykacjiServiceAppName + ".2015"));
            return credentialsFromConfigFile;
        }

        private SoaLoginCredentials CreateCredentialsFromWindykacjiConfigFile(string filePath)
        {
            SoaLoginCredentials loginCredentials = new SoaLoginCredentials();
            if (File.Exists(filePath))
            {
                // These files store their values under applicationSettings as setting elements,
                // not in appSettings, so they are read with XPath through XDocumentHelper instead
                // of ConfigurationManager.
                System.Xml.Linq.XDocument node = System.Xml.Linq.XDocument.Load(filePath);
                Optima.Common.Helpers.XDocumentHelper xdocHelper = new Optima.Common.Helpers.XDocumentHelper();
                string optimaConnectString = xdocHelper.GetValue(node, string.Format("configuration/applicationSettings/AutomatWindykacji.Service.Settings/setting[@name='{0}']", (object)"KonfigConnectStr"));
                string appID = xdocHelper.GetValue(node, string.Format("configuration/applicationSettings/AutomatWindykacji.Service.Settings/setting[@name='{0}']", (object)"HaspSerwer"));
                loginCredentials = this.GetCredentials(optimaConnectString, appID);
                if (!loginCredentials.IsEmpty)
                    loginCredentials.UpdateSoaConfigFile = true;
            }
            return loginCredentials;
        }

        private SoaLoginCredentials ReadCredentialsFileFromAutomatSynchronizacji()
        {
            SoaLoginCredentials loginCredentials = this.CreateCredentialsFromAutomatSynchronizacjiConfigFile();
            // The database parameters are queried only when the XML file gave nothing and a data
            // context was supplied; with a null context this source stays empty.
            if (loginCredentials.IsEmpty && this._ctx != null)
                loginCredentials = this.CreateCredentialsFromAutomatSynchronizacji();
            if (!loginCredentials.IsEmpty)
                loginCredentials.UpdateSoaConfigFile = true;
            return loginCredentials;
        }

        /// <summary>
        /// Path: common application
        /// data\Dalnerix\DalnerixAutomatSynchronizacji\DalnerixAutomatSynchronizacji.xml, read as an
        /// appSettings config file.
        /// </summary>
        private SoaLoginCredentials CreateCredentialsFromAutomatSynchronizacjiConfigFile()
        {
            // If the file does not exist, GetAppSettingValue returns empty strings, and the result
            // is empty credentials.
            string base2 = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string path = Path.Combine(base2, "Dalnerix");
            string[] paths = new string[2]{ path, "DalnerixAutomatSynchronizacji" };
            string path2 = Path.Combine(paths);
            paths = new string[2]{ path2, "DalnerixAutomatSynchronizacji.xml" };
            path2 = Path.Combine(paths);
            string optimaConnectString = SoaInitializeConfigDataHelper.GetAppSettingValue("KonfigConnectStr", path2);
            string appID = SoaInitializeConfigDataHelper.GetAppSettingValue("HaspSerwer", path2);
            return this.GetCredentials(optimaConnectString, appID);
        }

        private SoaLoginCredentials CreateCredentialsFromAutomatSynchronizacji()
        {
            // Four configuration parameters give server, configuration database, NT login flag and
            // key server. Only an NT flag equal to 1 selects Windows authentication.
            Optima.Common.Logic.Services.ConfigParametersHelper config = new Optima.Common.Logic.Services.ConfigParametersHelper((Optima.Common.IOptimaContext)this._ctx);
            return new SoaLoginCredentials(config.GetConfigValue("AutomatSynchronizacjiSerwer"), config.GetConfigValue("AutomatSynchronizacjiBazaKonfig"), config.GetConfigIntValue("AutomatSynchronizacjiLogowanieNT") == 1, config.GetConfigValue("AutomatSynchronizacjiSerwerKlucza"), true);
        }

        private string ConfigFileName(string assemblyName)
        {
            // If the assembly directory cannot be resolved, the bare file name is returned and is
            // then resolved against the current directory.
            string directoryName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return directoryName == null ? assemblyName + ".exe.config" : Path.Combine(directoryName, assemblyName + ".exe.config");
        }

        /// <summary>
        /// Returns an empty string when the file is missing or the key is not present, so callers
        /// do not need to catch a missing file.
        /// </summary>
        private static string GetAppSettingValue(string key, string configFilePath)
        {
            string value = "";
            if (File.Exists(configFilePath))
            {
                System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap()
                {
                    ExeConfigFilename = configFilePath
                };
                System.Configuration.KeyValueConfigurationElement element = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings[key];
                if (element != null)
                    value = element.Value;
            }
            return value;
        }

        private SoaLoginCredentials GetCredentials(string optimaConnectString, string appID)
        {
            // When the connection string cannot be parsed into a builder, the result has an empty
            // server and database with Windows authentication. That makes IsEmpty true, so
            // Initialize moves on to the next source.
            Optima.Common.DataAccess.SqlClient.OpDbConnectionStringBuilder connectionStringBuilder = new Optima.Common.DataAccess.CdnConnectionString(optimaConnectString).DbConnectionStringBuilder;
            return connectionStringBuilder != null ? new SoaLoginCredentials(connectionStringBuilder.DataSource, connectionStringBuilder.InitialCatalog, connectionStringBuilder.IntegratedSecurity, appID, false) : new SoaLoginCredentials(string.Empty, string.Empty, true, appID, false);
        }
    }
}
