// Stand-in for the HASP key reader of the licensing library (Optima.Licensing.Hasp), which is not in the first commit.
// The key server address is read from the registry as the program writes it ("Serwer kluczy\Serwer", the user's key
// first, then the machine's). No HASP key exists here: no key number is read and ValidateHaspKey always refuses.
using System;
using Microsoft.Win32;
using Optima.Common.Helpers;

namespace Optima.Licensing.Hasp
{
    public class HaspKeyReader
    {
        private const string ServerSeparator = "::";

        /// <summary>Adres serwera kluczy, np. "KOMPUTER::Instancja"; pusty, gdy nie ustawiono.</summary>
        public string GetHaspKeyServer()
        {
            var registryHelper = new RegistryHelper();
            string server = ReadServer(registryHelper.KeyServerRegistryKey);
            return string.IsNullOrEmpty(server) ? ReadServer(registryHelper.LocalMachineKeyServerRegistryKey) : server;
        }

        /// <summary>Numer klucza HASP: tu nie ma klucza, wiec pusty.</summary>
        public string GetHaspKeyNumber()
        {
            return string.Empty;
        }

        /// <summary>
        /// Logowanie do serwera kluczy: bez zapisanych danych uzytkownika - konto domenowe (useDomainUser), bez nazwy i hasla.
        /// </summary>
        public (bool useDomainUser, string user, string password) ReadRemoteSettings(string server)
        {
            return (true, string.Empty, string.Empty);
        }

        /// <summary>Dane logowania do serwera kluczy dla sterownikow urzadzen: bez zapisanych danych - nie offline, bez nazwy i hasla.</summary>
        public (bool isOfflineMode, string user, string password) GetKeyCredentials(string server)
        {
            return (false, string.Empty, string.Empty);
        }

        /// <summary>Sprawdzenie klucza na serwerze: klucza nie ma, wiec zawsze odmowa.</summary>
        public (bool isValid, string user, string password) ValidateHaspKey(string server)
        {
            return (false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Rozpoznaje adres serwera kluczy wskazujacy ten komputer (pusty, "localhost", "127.0.0.1", ".", "(local)",
        /// nazwa komputera; przed "::"). Dla innego adresu zwraca go bez zmian i jego przedrostek (nazwe komputera
        /// przed "::"); dla tego komputera - puste teksty.
        /// </summary>
        public (bool isLocalhost, string replacedAddress, string prefix) SetPrefixToLocalHostAddress(string address)
        {
            string value = address ?? string.Empty;
            int separator = value.IndexOf(ServerSeparator, StringComparison.Ordinal);
            string host = (separator >= 0 ? value.Substring(0, separator) : value).Trim();
            bool isLocalhost = host.Length == 0
                || host == "."
                || host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1"
                || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            return isLocalhost ? (true, string.Empty, string.Empty) : (false, value, host);
        }

        private static string ReadServer(RegistryKey key)
        {
            using (key)
            {
                return key?.GetValue("Serwer", string.Empty)?.ToString() ?? string.Empty;
            }
        }
    }
}
