using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    /// <summary>
    /// Provides installation path to SPrint.
    /// First it tries to fetch installation path from Windows registry.
    /// If valid path cannot be found, calculates the path based on the current folder of the given assembly.
    /// </summary>
    public class SPrintInstallationPathProvider
    {
        private readonly Action<Exception> _exceptionLogger;

        /// <summary>
        /// Creates new instance of SPrintInstallationPathProvider
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when exceptionLogger is null</exception>
        /// <param name="exceptionLogger"><see cref="Action{T}"/>This action will be called every time an exception occurs in this utility.</param>
        public SPrintInstallationPathProvider(Action<Exception> exceptionLogger)
        {
            // A logger is required; callers that want to ignore errors pass an empty lambda.
            _exceptionLogger = exceptionLogger ?? throw new ArgumentNullException(nameof(exceptionLogger));
        }
        /// <summary>
        /// Fetches installation path of currently installed sPrint
        /// </summary>
        /// <returns>Path to the root location of currently installed sPrint in the system.</returns>
        public string GetPath()
        {
            // An empty registry value counts as missing, same as an absent key.
            var result = GetFromRegistry();
            if (string.IsNullOrEmpty(result))
                return GetFromCurrentAssembly();

            return result;
        }

        private string GetFromCurrentAssembly()
        {
            // Fallback: an "sPrint" folder next to the executing assembly, whether or not it
            // exists.
            return Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "sPrint");
        }

        private string GetFromRegistry()
        {
            // The default view is tried first, then the 64-bit and 32-bit views, so an install
            // recorded in either hive is found from a 32- or 64-bit process.
            var result = GetFromRegistry(RegistryView.Default);
            if (!string.IsNullOrEmpty(result)) return result;

            result = GetFromRegistry(RegistryView.Registry64);
            if (!string.IsNullOrEmpty(result)) return result;

            return GetFromRegistry(RegistryView.Registry32);
        }

        private string GetFromRegistry(RegistryView registryView)
        {
            try
            {
                using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                {
                    using (var sPrintKey = hklm.OpenSubKey("SOFTWARE\\Dalnerix sPrint"))
                    {
                        // A missing key or a non-string value yields null, which sends the search
                        // on to the next view.
                        return sPrintKey?.GetValue("InstallationDirectory") as string;
                    }
                }
            }
            catch (Exception ex)
            {
                // Registry errors are logged and treated as not found, so path lookup never throws
                // from here.
                _exceptionLogger(ex);
                return null;
            }
        }
    }
}
