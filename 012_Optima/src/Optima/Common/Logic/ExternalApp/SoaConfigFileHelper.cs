/*
 * Keeps the SOA service's config file in its program-data location up to date.
 * InitSoaConfigInProgramDataLocation seeds that file once, by copying the .config that sits beside
 * the SOA executable, and only when no file exists yet. UpdateSoaConfigFile then either writes a
 * new file from an XML template or opens the existing one through ConfigurationManager and sets
 * its KonfigConnectStr and HaspSerwer appSettings. The credentials object decides whether anything
 * is written: if its UpdateSoaConfigFile flag is false, the file is left untouched. SoaHelper
 * supplies every path, folder and file name used here.
 */
using System.IO;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    [System.ComponentModel.Localizable(false)]
    public class SoaConfigFileHelper
    {
        /// <summary>
        /// Public wrapper over UpdateSoaConfig. Passing refreshSection as true also reloads the
        /// appSettings section, so that ConfigurationManager in the current process returns the new
        /// values.
        /// </summary>
        public void UpdateSoaConfigFile(
          SoaLoginCredentials soaLoginCredentials,
          bool refreshSection = false)
        {
            this.UpdateSoaConfig(soaLoginCredentials, refreshSection);
        }

        /// <summary>
        /// Seeds the file only when the target is missing, so an existing program-data file is
        /// never overwritten here. If the source .config is also missing, the method does nothing.
        /// </summary>
        public static void InitSoaConfigInProgramDataLocation()
        {
            if (File.Exists(SoaHelper.SoaConfigFileFullName()))
                return;
            // The source is the SOA executable path from SoaHelper with ".config" appended, so
            // "...\App.exe" becomes "...\App.exe.config".
            string str1 = SoaHelper.GetSoaAppExeFilePath() + ".config";
            if (File.Exists(str1))
            {
                SoaConfigFileHelper.InitializeSoaConfig(str1);
            }
        }

        /// <summary>
        /// When the file is missing, a complete file is created from the template. When it exists,
        /// only the two connection keys are changed. The method returns early when the credentials
        /// do not ask for a write.
        /// </summary>
        private void UpdateSoaConfig(SoaLoginCredentials credentials, bool refreshSection = false)
        {
            if (!credentials.UpdateSoaConfigFile)
                return;
            string path = SoaHelper.SoaConfigFileFullName();
            if (!File.Exists(path))
            {
                // File.WriteAllText does not create missing directories, so the SoaHelper folder
                // call has to come before the write.
                SoaHelper.SoaConfigFolder(true);
                this.CreateSoaConfigFile(path, credentials);
            }
            else
            {
                System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap()
                {
                    ExeConfigFilename = path
                };
                // ConfigurationUserLevel.None opens exactly the mapped file, not a per-user
                // configuration.
                System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);
                System.Configuration.KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
                // If there is no settings collection, the method returns before Save, so nothing
                // is written.
                if (settings == null)
                    return;
                // Only these two keys are inserted or overwritten. Any other keys in an existing
                // file, such as OptimaRunningMode, keep their values.
                SoaConfigFileHelper.UpdateConfig(settings, "KonfigConnectStr", credentials.OptimaConnectString);
                SoaConfigFileHelper.UpdateConfig(settings, "HaspSerwer", credentials.LicenceKeyServerName);
                // ConfigurationSaveMode.Modified writes back only the properties that changed.
                configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
                if (!refreshSection)
                    return;
                // Only the appSettings section is reloaded, looked up by its section name; other
                // sections stay cached.
                System.Configuration.ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
            }
        }

        /// <summary>
        /// Inserts or updates: an existing key gets its value replaced, and a missing key is added
        /// with the given value.
        /// </summary>
        private static void UpdateConfig(System.Configuration.KeyValueConfigurationCollection config, string key, string value)
        {
            if (config[key] != null)
                config[key].Value = value;
            else
                config.Add(key, value);
        }

        private static void InitializeSoaConfig(
          string sourceSoaConfigFileFullName)
        {
            // The destination name comes from SoaHelper.SoaConfigFileName, not from the source
            // file name. The overwrite flag is true, although the only caller checks first that
            // the target does not exist.
            File.Copy(sourceSoaConfigFileFullName, Path.Combine(SoaHelper.SoaConfigFolder(true), SoaHelper.SoaConfigFileName()), true);
        }

        private void CreateSoaConfigFile(string path, SoaLoginCredentials soaLoginCredentials)
        {
            // The template is written with single quotes, which are then swapped for double quotes
            // before string.Format runs. The inserted values are therefore not touched by the
            // swap. New files always get OptimaRunningMode set to Normal and a probing path for
            // the Interop, Genrap and log4net subfolders.
            string str = string.Format("<?xml version='1.0'?>\r\n<configuration>\r\n    <runtime>\r\n    <assemblyBinding xmlns='urn:schemas-microsoft-com:asm.v1'>\r\n        <probing privatePath='Interop;Genrap;log4net'/>\r\n    </assemblyBinding>\r\n    </runtime>\r\n    <appSettings>\r\n    <add key='KonfigConnectStr' value='{0}'/>\r\n    <add key='HaspSerwer' value='{1}'/>\r\n    <add key='OptimaRunningMode' value='Normal'/>\r\n    </appSettings>\r\n</configuration>".Replace("'", "\""), soaLoginCredentials.OptimaConnectString, soaLoginCredentials.LicenceKeyServerName);
            File.WriteAllText(path, str);
        }

        /// <summary>
        /// Builds the full path of the SOA executable in the folder of the executing assembly. If
        /// that directory cannot be resolved, only the bare "&lt;name&gt;.exe" is returned.
        /// </summary>
        private string SoaAppName()
        {
            string str = WindowsServicesConstValues.SoaAppName + ".exe";
            string directoryName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return directoryName == null ? str : Path.Combine(directoryName, str);
        }
    }
}
