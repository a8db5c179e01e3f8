/*
 * Stores one control's settings as string key/value pairs, with the empty-string key acting as the
 * unnamed default entry, and offers typed getters that parse the stored text or fall back to a
 * caller-supplied default. The dictionary is exposed directly through Settings, so code that
 * writes into it and the typed getters share the same state. The getters differ in tolerance:
 * boolean and enum values are parsed strictly and throw on text they cannot read, while the
 * numeric, date and time getters use TryParse and return the default instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.View
{
    [Localizable(false)]
    public class ControlSettings : IControlSettings
    {
        private readonly Dictionary<string, string> _settings;
        private readonly ColumnChoiceCustomizationSettingsInfo _columnChoiceCustomizationSettingsInfo;

        /// <summary>
        /// Maps to the empty-string key; reading it before anything is stored yields an empty
        /// string, not null.
        /// </summary>
        public string Default
        {
            get
            {
                return _settings.ContainsKey(String.Empty) ? _settings[String.Empty] : String.Empty;
            }
            set
            {
                _settings[String.Empty] = value;
            }
        }

        /// <summary>
        /// A missing key and a stored empty value both come back as an empty string; use Contains
        /// to tell them apart.
        /// </summary>
        public string TryGetValue(string key)
        {
            return _settings.ContainsKey(key) ? _settings[key] : String.Empty;
        }

        public bool Contains(string key)
        {
            return _settings.ContainsKey(key);
        }

        public string this[string key]
        {
            get { return TryGetValue(key); }
            // The setter adds the key or overwrites an existing value.
            set { _settings[key] = value; }
        }

        /// <summary>
        /// Čistí všechna nastavení
        /// </summary>
        public void Clear()
        {
            _settings.Clear();
        }

        public Dictionary<string, string> Settings
        {
            get { return _settings; }
        }

        public ColumnChoiceCustomizationSettingsInfo ColumnChoiceCustomizationSettingsInfo
        {
            get { return _columnChoiceCustomizationSettingsInfo; }
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            // Boolean.Parse accepts only "True" or "False" (case-insensitive), so any other stored
            // text throws a FormatException instead of returning the default.
            return _settings.ContainsKey(key) ? Boolean.Parse(_settings[key]) : defaultValue;
        }

        public DateTime GetDateTime(string key, DateTime defaultValue)
        {
            long tmp;
            // The date is stored as a tick count, e.g. "0" gives DateTime.MinValue; non-numeric
            // text falls back to the default.
            if (_settings.ContainsKey(key) && Int64.TryParse(_settings[key], out tmp))
            {
                return new DateTime(tmp);
            }
            return defaultValue;
        }

        public decimal GetDecimal(string key, decimal defaultValue)
        {
            decimal decimalValue;
            // Invariant culture with NumberStyles.Any makes "1,234.5" read as 1234.5 on any
            // locale, while "1,5" reads as 15 because the comma is taken as a group separator.
            if (_settings.ContainsKey(key) && Decimal.TryParse(_settings[key], NumberStyles.Any, CultureInfo.InvariantCulture, out decimalValue))
            {
                return decimalValue;
            }
            return defaultValue;
        }

        public double GetDouble(string key, double defaultValue)
        {
            double doubleValue;
            if (_settings.ContainsKey(key) && Double.TryParse(_settings[key], NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
            {
                return doubleValue;
            }
            return defaultValue;
        }

        public int GetInt32(string key, int defaultValue)
        {
            int tmp;
            // Text outside the int range, e.g. "3000000000", fails TryParse and returns the
            // default.
            if (_settings.ContainsKey(key) && Int32.TryParse(_settings[key], out tmp))
            {
                return tmp;
            }
            return defaultValue;
        }

        public long GetLong(string key, long defaultValue)
        {
            long tmp;
            if (_settings.ContainsKey(key) && Int64.TryParse(_settings[key], out tmp))
            {
                return tmp;
            }
            return defaultValue;
        }

        public string GetString(string key, string defaultValue)
        {
            return _settings.ContainsKey(key) ? _settings[key] : defaultValue;
        }

        public TimeSpan GetTimeSpan(string key, TimeSpan defaultValue)
        {
            long tmp;
            // Stored as ticks, so "10000000" is one second.
            if (_settings.ContainsKey(key) && Int64.TryParse(_settings[key], out tmp))
            {
                return new TimeSpan(tmp);
            }
            return defaultValue;
        }

        public T GetEnumValue<T>(string key, T defaultValue) where T : struct, IFormattable, IComparable, IConvertible
        {
            // Enum.Parse accepts member names (case-sensitive) or numeric text and throws for
            // unknown names, unlike the TryParse-based getters.
            return _settings.ContainsKey(key) ? (T)Enum.Parse(typeof(T), _settings[key]) : defaultValue;
        }

        /// <summary>
        /// Both fields are created here and never replaced, so Settings and
        /// ColumnChoiceCustomizationSettingsInfo are never null.
        /// </summary>
        public ControlSettings()
        {
            _settings = new Dictionary<string, string>();
            _columnChoiceCustomizationSettingsInfo = new ColumnChoiceCustomizationSettingsInfo();
        }
    }
}
