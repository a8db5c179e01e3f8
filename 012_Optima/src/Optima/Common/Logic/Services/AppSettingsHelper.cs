/*
 * Exposes application settings to COM clients. GetValue reads a key from the appSettings section
 * of the application configuration, and ResolveIBardValue passes its argument through
 * AsciiDigitCodec.DecodeFromDigits. Both return an empty string instead of null or an empty
 * result.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.InteropServices;
using AsciiCodec;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// With ClassInterfaceType.None, COM callers reach this class only through IAppSettingsHelper,
    /// registered under this ProgId and GUID.
    /// </summary>
    [ComVisible(true)]
    [ProgId("CDN.AppSettingsHelper")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EF2FD257-9F7B-43B4-8DE7-4DFF96A381C0")]
    [ComDefaultInterface(typeof(IAppSettingsHelper))]
    [Localizable(false)]
    public class AppSettingsHelper : IAppSettingsHelper
    {
        public string GetValue(string settingsName)
        {
            string value = ConfigurationManager.AppSettings.Get(settingsName);
            // AppSettings.Get gives null for a missing key, and that becomes an empty string here.
            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
            return value;
        }

        public string ResolveIBardValue(string settingsName)
        {
            var value = AsciiDigitCodec.DecodeFromDigits(settingsName);
            if (!value.IsNullOrEmpty())
            {
                return value;
            }
            return string.Empty;
        }
    }
}
