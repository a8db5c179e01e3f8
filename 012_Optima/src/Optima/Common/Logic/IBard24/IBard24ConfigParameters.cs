/*
 * Reads and writes the iBard24 login, password and current folder as string values in the Optima
 * configuration of the given or default context. Every access goes through one routine that forces
 * the configuration open, performs the read or write, and then restores the previous open flag.
 * With no context, reads yield an empty string and writes are dropped.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Logic.IBard24
{
    public class IBard24ConfigParameters
    {
        private readonly IOptimaContext _context;

        public IBard24ConfigParameters(IOptimaContext context)
        {
            _context = context;
        }

        public IBard24ConfigParameters()
        {
            // Without an explicit context, the shared OptimaContext.Instance is used.
            _context = OptimaContext.Instance;
        }
        public string CurrentFolder
        {
            get => GetStringValue("IBard24Folder");
            set => SetValue("IBard24Folder", value);
        }
        public string Login
        {
            get => GetStringValue("IBard24Login");
            set => SetValue("IBard24Login", value);
        }

        public string Password
        {
            get => GetStringValue("IBard24Haslo");
            set => SetValue("IBard24Haslo", value);
        }

        private void SetValue(string optimaConfigPath, string value)
        {
            GetConfigurationValue(optimaConfigPath, value);
        }

        private string GetStringValue(string optimaConfigPath)
        {
            return ReadConfigurationValue(optimaConfigPath);
        }

        private void GetConfigurationValue(string optimaConfigPath, string stringValue)
        {
            GetConfigurationValue(optimaConfigPath, stringValue, false);
        }

        private string ReadConfigurationValue(string optimaConfigPath)
        {
            return GetConfigurationValue(optimaConfigPath, string.Empty, true);
        }

        private string GetConfigurationValue(string optimaConfigPath, string stringValue, bool isRead)
        {
            var retValue = string.Empty;

            if (_context != null)
            {
                // Remembering the prior flag lets a configuration the caller already opened stay
                // open after this access.
                var closeOnRelease = _context.ConfigAccess.ConfigurationOpened;
                _context.ConfigAccess.ConfigurationOpened = true;

                if (isRead)
                    retValue = _context.ConfigAccess.GetValue(optimaConfigPath);
                else
                {
                    _context.ConfigAccess.SetValue(optimaConfigPath, stringValue);
                    // A write echoes the written value back, though the public setters ignore it.
                    retValue = stringValue;
                }

                _context.ConfigAccess.ConfigurationOpened = closeOnRelease;
            }

            return retValue;
        }

        public void SetCurrentFolderIfEmpty()
        {
            // Only a null or empty folder is replaced with the root path, whereas
            // OverrideCurrentFolder replaces it unconditionally.
            if (CurrentFolder.IsNullOrEmpty())
                CurrentFolder = IBard24.RootFolderPath;
        }

        public void OverrideCurrentFolder()
        {
            CurrentFolder = IBard24.RootFolderPath;
        }

        public bool Check()
        {
            // True only when both login and password are stored non-empty; the folder is not
            // checked.
            return !Login.IsNullOrEmpty() && !Password.IsNullOrEmpty();
        }
    }
}
