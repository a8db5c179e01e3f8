/*
 * Creates, updates and later undoes a per-user ODBC data source in the registry so that report
 * tables using an "ODBC (RDO)" connection can reach the chosen SQL Server database. In the other
 * part of the class, UstawPolaczenieZBaza calls DSNExists first, then CreateDSN when the name is
 * not listed or UpdateDSN when it is, and records which case happened in m_DSNTworzony,
 * m_DSNPrzywracany and m_KluczOdbcTworzony. UsunODBC reads those flags to call RemoveDSN (plus
 * RemoveODBCKey) or RestoreDSN. RestoreDSN only has values to write back if UpdateDSN ran earlier
 * on the same ODBCManager instance, because the previous settings live in its fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

#pragma warning disable IL2073

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Obsługa wydruków Crystal Reports .NET wersja 10.5
    /// </summary>
    public partial class WykonywaczWydrukuDedykowany_Crystal_NET_105 : IWykonywaczWydrukuDedykowany
    {
        #region ODBC

        /// <summary>
        /// Nazwa źródła danych v.10.5
        /// </summary>
        private string m_DSN;

        /// <summary>
        /// Obiekt zarządzający źródłem danych ODBC w rejestrze
        /// </summary>
        private ODBCManager m_ODBCManager;

        /// <summary>
        /// Czy DSN został utworzony (i należy go usunąć)
        /// </summary>
        private bool m_DSNTworzony;

        /// <summary>
        /// Czy DSN został zaktualizowany (i należy przywrócić jego poprzedni stan)
        /// </summary>
        private bool m_DSNPrzywracany;

        /// <summary>
        /// Czy klucz ODBC został utworzony (i należy go usunąć)
        /// </summary>
        private bool m_KluczOdbcTworzony;

        /// <summary>
        /// Zarządzanie źródłami danych ODBC w rejestrze
        /// </summary>
        public class ODBCManager
        {
            /// <summary>
            /// Kopia poprzedniego DSN
            /// </summary>
            string m_dsnNameOld;

            /// <summary>
            /// Previous DSN settings captured by UpdateDSN and written back by RestoreDSN. Values
            /// that were absent are kept as empty strings. The trusted flag is kept as a bool, so
            /// any earlier value other than exactly "Yes" is restored as "No".
            /// </summary>
            string m_descriptionOld;
            string m_driverNameOld;
            string m_lastUserOld;
            string m_serverOld;
            string m_databaseOld;
            bool m_trustedConnectionOld;
            
            /// <summary>
            /// Czy klucz ODBC został utworzony przez DSNExists
            /// </summary>
            public bool ODBCKeyCreated;

            /// <summary>
            /// Tworzy DSN w rejestrze (CurrentUser), używając informacji o sterowniku z rejestru (LocalMachine).
            /// </summary>
            public void CreateDSN(string dsnName, string description,
                string server, string driverName,
                bool trustedConnection,
                string database)
            {
                // The driver's own key under ODBCINST.INI in LocalMachine is looked up by
                // driverName (the caller passes "SQL Server"). Its "Driver" value, the driver file
                // path, is copied into the DSN. A missing key throws before anything is written.
                RegistryKey driverListKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\" + driverName);
                if (driverListKey == null)
                {
                    throw new InvalidOperationException(string.Format(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_sterownika_0, driverName));
                }
                string driver = driverListKey.GetValue("Driver").ToString();

                //HKCU\SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources
                RegistryKey dataSourcesKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources");
                if (dataSourcesKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_źródeł_danych);
                }

                // Entry name is the DSN and its value is the driver name. DSNExists tests exactly
                // this entry.
                dataSourcesKey.SetValue(dsnName, driverName);

                // The DSN's own key holds the connection settings the ODBC driver reads.
                RegistryKey newDSN = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + dsnName);
                if (newDSN == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_został_utworzony_klucz_ODBC_dla_DSN);
                }

                newDSN.SetValue("Description", description);
                newDSN.SetValue("Driver", driver);
                newDSN.SetValue("LastUser", Environment.UserName);
                newDSN.SetValue("Server", server);
                newDSN.SetValue("Database", database);
                // ODBC expects the strings "Yes" or "No" here. No user name or password is stored
                // in the DSN; the login comes through ConnectionInfo.
                newDSN.SetValue("Trusted_Connection", trustedConnection ? "Yes" : "No");
            }


            /// <summary>
            /// Aktualizuje ODBC w rejestrze (CurrentUser), używając informacji z rejestru (LocalMachine).
            /// Zapamiętuje poprzedni stan
            /// </summary>
            public void UpdateDSN(string dsnName, string description,
                string server, string driverName,
                bool trustedConnection,
                string database)
            {
                RegistryKey driverListKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\" + driverName);
                if (driverListKey == null)
                {
                    throw new InvalidOperationException(string.Format(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_sterownika_0, driverName));
                }
                string driver = driverListKey.GetValue("Driver").ToString();

                // Unlike CreateDSN, keys are opened for writing rather than created, so a missing
                // key throws.
                RegistryKey dataSourcesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", true);
                if (dataSourcesKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_źródeł_danych);
                }

                // Convert.ToString turns a missing value into an empty string, and that empty
                // string is what RestoreDSN will write back.
                m_dsnNameOld = Convert.ToString(dataSourcesKey.GetValue(dsnName));
                dataSourcesKey.SetValue(dsnName, driverName);

                RegistryKey newDSN = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + dsnName, true);
                if (newDSN == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_został_utworzony_klucz_ODBC_dla_DSN);
                }

                // Each old value is read just before it is overwritten, so every field pairs with
                // one registry value.
                m_descriptionOld = Convert.ToString(newDSN.GetValue("Description"));
                newDSN.SetValue("Description", description);

                m_driverNameOld = Convert.ToString(newDSN.GetValue("Driver"));
                newDSN.SetValue("Driver", driver);

                m_lastUserOld = Convert.ToString(newDSN.GetValue("LastUser"));
                newDSN.SetValue("LastUser", Environment.UserName);

                m_serverOld = Convert.ToString(newDSN.GetValue("Server"));
                newDSN.SetValue("Server", server);

                m_databaseOld = Convert.ToString(newDSN.GetValue("Database"));
                newDSN.SetValue("Database", database);

                // Only the exact string "Yes" counts as true.
                m_trustedConnectionOld = (Convert.ToString(newDSN.GetValue("Trusted_Connection")) == "Yes");
                newDSN.SetValue("Trusted_Connection", trustedConnection ? "Yes" : "No");
            }


            /// <summary>
            /// Przywraca poprzedni stan po wywołaniu UpdateDSN
            /// </summary>
            public void RestoreDSN(string dsnName)
            {
                RegistryKey dataSourcesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", true);
                if (dataSourcesKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_źródeł_danych);
                }
                // Puts back the driver name saved by UpdateDSN. That field is empty if UpdateDSN
                // did not run first on this instance.
                dataSourcesKey.SetValue(dsnName, m_dsnNameOld);

                RegistryKey newDSN = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + dsnName, true);
                if (newDSN == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_DSN);
                }

                newDSN.SetValue("Description", m_descriptionOld);
                newDSN.SetValue("Driver", m_driverNameOld);
                newDSN.SetValue("LastUser", m_lastUserOld);
                newDSN.SetValue("Server", m_serverOld);
                newDSN.SetValue("Database", m_databaseOld);
                newDSN.SetValue("Trusted_Connection", m_trustedConnectionOld ? "Yes" : "No");
            }


            /// <summary>
            /// Usuwa DSN z rejestru (CurrentUser)
            /// </summary>
            public void RemoveDSN(string dsnName)
            {
                // The DSN's key and all its values are removed first, then its entry in the
                // data-source list.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\ODBC\\ODBC.INI\\" + dsnName);

                RegistryKey dataSourcesKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources");
                if (dataSourcesKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_źródeł_danych);
                }
                dataSourcesKey.DeleteValue(dsnName);
            }


            /// <summary>
            /// Kasuje klucz ODBC z rejestru na użytek aplikacji Optima
            /// </summary>
            public void RemoveODBCKey()
            {
                // Deletes the whole HKCU\SOFTWARE\ODBC tree, including any other user DSNs.
                // UsunODBC calls this only when ODBCKeyCreated was set, meaning the tree was
                // absent before DSNExists built it.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\ODBC\\");
            }


            /// <summary>
            /// Sprawdza, czy DSN istnieje w rejestrze; w razie braku tworzy klucz ODBC
            /// </summary>
            public bool DSNExists(string dsnName)
            {
                // When HKCU\SOFTWARE\ODBC is absent, the whole chain down to "ODBC Data Sources"
                // is built here. ODBCKeyCreated marks this so cleanup can remove the tree later.
                // The flag is only ever set to true.
                if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\") == null)
                {
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true).CreateSubKey("ODBC").CreateSubKey("ODBC.INI").CreateSubKey("ODBC Data Sources");
                    ODBCKeyCreated = true;
                }

                RegistryKey dataSourcesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources");
                if (dataSourcesKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_sterowników);
                }
                // Only the list entry is checked, not whether the DSN's own key exists. UpdateDSN
                // later needs that key and throws without it.
                return (dataSourcesKey.GetValue(dsnName) != null);
            }


            /// <summary>
            /// Zwraca listę zainstalowanych sterowników ODBC
            /// </summary>
            public string[] GetInstalledDrivers()
            {
                // Installed drivers appear as value names under "ODBC Drivers" in LocalMachine.
                RegistryKey driverListKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\ODBC Drivers");
                if (driverListKey == null)
                {
                    throw new InvalidOperationException(Properties.Wydruki_Resources.W_rejestrze_nie_istnieje_klucz_ODBC_dla_sterowników);
                }
                string[] driverEntries = driverListKey.GetValueNames();
                List<string> result = new List<string>();
                foreach (string driverEntry in driverEntries)
                {
                    // An entry literally named "(Default)" is skipped; every other name is
                    // returned in registry order.
                    if (driverEntry != "(Default)")
                        result.Add(driverEntry);
                }

                return result.ToArray();
            }
        }

        #endregion
    }
}
