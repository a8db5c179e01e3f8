/*
 * Reads a view's settings from the current user's registry, under the application's registry
 * sub-path plus the view id, into a flat dictionary that is wrapped in a ViewSettingsCollection
 * and exposed as Base. Subkeys are walked depth-first, and each value is keyed by its subkey path
 * joined with backslashes followed by its value name. IsEmpty reports whether nothing was found,
 * including the case where the key does not exist.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Settings.View
{
    public class LegacyViewSettings : ILegacyViewSettings
    {
        private readonly Dictionary<string, string> _data = new Dictionary<string, string>();
        private ViewSettingsCollection _base;
        private string _delim;
        private bool _isEmpty;

        public LegacyViewSettings(ViewId viewId)
        {
            // The delimiter must be assigned before the registry read below, because the recursive
            // walk uses it to build the keys.
            _delim = @"\";
            RegistryHelper registryHelper = new RegistryHelper();
            string path = Path.Combine(registryHelper.ApplicationRegistrySubPath, viewId.ToString());
            Base = GetViewSettingsFromRegistry(path);
        }

        public ViewSettingsCollection Base
        {
            get { return _base; }
            private set { _base = value; }
        }

        public bool IsEmpty
        {
            get { return _isEmpty; }
        }

        private ViewSettingsCollection GetViewSettingsFromRegistry(string path)
        {
            // OpenSubKey returns null when the key is absent; the collection is then empty and
            // IsEmpty is true.
            RegistryKey openPath = Registry.CurrentUser.OpenSubKey(path);

            if (openPath != null)
            {
                //get settings for all versions recurently
                GetViewSettingsRecurently(openPath, string.Empty);
            }

            // The values are copied into a new dictionary because _data is only scratch space and
            // is cleared before returning.
            Dictionary<string, string> columnChoiceCustomizations = new Dictionary<string, string>();
            foreach (var data in _data)
            {
                columnChoiceCustomizations[data.Key] = data.Value;
            }
            _isEmpty = columnChoiceCustomizations.Count == 0;
            ViewSettingsCollection vsc = new ViewSettingsCollection(columnChoiceCustomizations);
            _data.Clear();
            return vsc;
        }

        private void GetViewSettingsRecurently(RegistryKey registryKey, string registryParentKeyName)
        {
            string valueIdentifier;

            foreach (string branch in registryKey.GetSubKeyNames())
            {
                RegistryKey subKey = registryKey.OpenSubKey(branch);
                string subKeyName;

                // Top-level values are keyed by their name alone; a value "Width" under subkey
                // "Grid\Columns" becomes "Grid\Columns\Width".
                if(registryParentKeyName == string.Empty)
                {
                    subKeyName = branch;
                }
                else
                {
                    subKeyName = registryParentKeyName + _delim + branch;
                }
                GetViewSettingsRecurently(subKey, subKeyName);
            }

            foreach (string valueName in registryKey.GetValueNames())
            {
                // The unnamed default value of a key is stored under "default"; a repeated key
                // keeps the value written last.
                valueIdentifier = string.IsNullOrEmpty(valueName) ? "default" : valueName;
                _data[string.IsNullOrEmpty(registryParentKeyName) ? valueIdentifier : registryParentKeyName + _delim + valueIdentifier] = registryKey.GetValue(valueName).ToString();
            }
        }
	}
}
