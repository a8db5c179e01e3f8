/*
 * Reads, writes and checks named values under the application registry root supplied by one static
 * RegistryHelper that all instances share. Each method catches only security, I/O and argument
 * exceptions. After a caught exception, reads return the default, writes change nothing, and the
 * existence check returns false.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Config
{
    public class RegistryParameterResolver
    {
        private static readonly RegistryHelper _registry = new RegistryHelper();

        public object GetValue(string key)
        {
            return GetValue(key, null);
        }
        public object GetValue(string key, object defaultValue)
        {
            var applicationRegistryRootPath = _registry.ApplicationRegistryRootPath;
            try
            {
                // Registry.GetValue returns null when the root key path is missing and
                // defaultValue when only the value is missing; the ?? also maps a null result to
                // defaultValue.
                return Microsoft.Win32.Registry.GetValue(applicationRegistryRootPath, key, defaultValue) ?? defaultValue;
            }
            // Za bezpieczeństwem przechwytujemy jedynie możliwe wyjątki, każdy inny wyjątek nie jest tutaj obsługiwany
            // tak samo jak i w pozostałych metodach.
            catch (System.Security.SecurityException) { } // Brak uprawnień
            catch (System.IO.IOException) { } // Nieprzewidziany błąd softu
            catch (System.ArgumentException) { } // Błędna ścieżka
            return defaultValue;
        }

        public void SetValue(string key, object value)
        {
            var applicationRegistryRootPath = _registry.ApplicationRegistryRootPath;
            try
            {
                // Registry.SetValue creates the root key path if absent; after a caught exception
                // the caller gets no signal that nothing was written.
                Microsoft.Win32.Registry.SetValue(applicationRegistryRootPath, key, value);
            }
            catch (System.Security.SecurityException) { }
            catch (System.IO.IOException) { }
            catch (System.ArgumentException) { }
        }

        public bool HasValue(string key)
        {
            try
            {
                var current = _registry.ApplicationRegistryRoot;
                // Works on the opened root key, not the path string: a null root means the key is
                // absent, and a value counts as present only when GetValue returns non-null.
                return current != null && current.GetValue(key) != null;
            }
            catch (System.Security.SecurityException) { }
            catch (System.IO.IOException) { }
            catch (System.ArgumentException) { }
            return false;
        }
    } 
}
