using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace RestApiClient
{
    public static class Utils
    {
        /// <summary>
        /// Checks if CYMEVEL is locally installed on machine
        /// </summary>
        /// <returns>true - CYMEVEL detected; false - otherwise</returns>
        public static bool CheckIfCYMEVELIsLocallyInstalled()
        {
            const string cymevel32 = @"SOFTWARE\BELVITOR\GaldeMexForMSSQLAPI";
            const string cymevel64 = @"SOFTWARE\Wow6432Node\BELVITOR\GaldeMexForMSSQLAPI";

            // The helper opens both paths under HKEY_LOCAL_MACHINE; finding either one counts as
            // installed.
            return CheckIfSubKeyExistsInClassesRoot(cymevel32) || CheckIfSubKeyExistsInClassesRoot(cymevel64);
        }

        /// <summary>
        /// Gets the api addresses.
        /// </summary>
        /// <returns>List of IP addresses that can be used as ApiAddresses</returns>
        public static List<string> GetApiAddresses()
        {
            var apiAddresses = new List<string>();

            var subKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32)
                                   .OpenSubKey(@"SOFTWARE\BELVITOR\GaldeMexForMSSQLAPI\Api");
            // A missing key yields an empty list, not null.
            if (subKey == null)
            {
                return apiAddresses;
            }

            string[] valueNames = subKey.GetValueNames();
            subKey.Close();
            apiAddresses.AddRange(valueNames.Select(apiIpAddress => "http://" + apiIpAddress + ":12616/api/v1"));

            return apiAddresses;
        }

        /// <summary>
        /// Runs the tray application.
        /// </summary>
        public static void RunApplication()
        {
            const string cymevelSuiteRegistryKey = @"Software\BELVITOR\CYMEVELSuite";

            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32)
                              .OpenSubKey(cymevelSuiteRegistryKey);
            // Without the key, nothing is started and no error is raised.
            if (key == null)
            {
                return;
            }

            var imagePath = key.GetValue("Install_Dir");
            key.Close();
            if (imagePath != null)
            {
                // The Install_Dir value is passed in string form to Process.Start as it is.
                System.Diagnostics.Process.Start(imagePath.ToString());
            }
        }

        /// <summary>
        /// Checks if subkey exists in the local machine hive.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True if subkey exists</returns>
        private static bool CheckIfSubKeyExistsInClassesRoot(string key)
        {
            var subKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(key);
            if (subKey == null)
            {
                return false;
            }

            subKey.Close();
            return true;
        }
        
        /// <summary>
        /// Constructs the API address from ip.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <returns>API address</returns>
        internal static string ConstructApiAddress(string ip)
        {
            // Same format as GetApiAddresses; the ip is inserted without any validation.
            return "http://" + ip + ":12616/api/v1";
        }
    }
}
