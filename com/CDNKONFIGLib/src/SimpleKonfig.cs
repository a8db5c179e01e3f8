// The program's own COM library CDNKONFIGLib, written from its .NET callers: the workstation's own settings.
using Microsoft.Win32;

namespace CDNKONFIGLib
{
    /// <summary>
    /// Settings of this workstation and user (skin, window position, language, wallpaper, log level...), kept under
    /// HKEY_CURRENT_USER\Software\CDN\SimpleKonfig; a setting never written reads as empty text.
    /// </summary>
    public class SimpleKonfig
    {
        private const string KeyPath = @"Software\CDN\SimpleKonfig";

        public string get_Value(string Name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
                return key?.GetValue(Name) as string ?? string.Empty;
        }

        public void set_Value(string Name, string Value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                key.SetValue(Name, Value ?? string.Empty);
        }

        /// <summary>The settings by name (config.Value["Name"]).</summary>
        public SimpleKonfigValues Value
        {
            get { return new SimpleKonfigValues(this); }
        }
    }

    public class SimpleKonfigClass : SimpleKonfig
    {
    }

    public class SimpleKonfigValues
    {
        private readonly SimpleKonfig _konfig;

        internal SimpleKonfigValues(SimpleKonfig konfig)
        {
            _konfig = konfig;
        }

        public string this[string Name]
        {
            get { return _konfig.get_Value(Name); }
            set { _konfig.set_Value(Name, value); }
        }
    }
}
