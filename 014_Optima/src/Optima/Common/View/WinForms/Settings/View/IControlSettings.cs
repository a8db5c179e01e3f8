/*
 * String-keyed settings for a single control. The indexer and TryGetValue give raw strings, while
 * the typed getters take a key together with a default value of the target type.
 */
using System;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Settings.View
{
    [Localizable(false)]
    public interface IControlSettings
    {
        string Default { get; set; }
        string TryGetValue(string key);
        bool Contains(string key);
        string this[string key] { get; set; }

        bool GetBoolean(string key, bool defaultValue);

        DateTime GetDateTime(string key, DateTime defaultValue);

        decimal GetDecimal(string key, decimal defaultValue);

        double GetDouble(string key, double defaultValue);

        int GetInt32(string key, int defaultValue);

        long GetLong(string key, long defaultValue);

        string GetString(string key, string defaultValue);

        TimeSpan GetTimeSpan(string key, TimeSpan defaultValue);

        /// <summary>
        /// These constraints admit any enum, but also structs such as int that meet them.
        /// </summary>
        T GetEnumValue<T>(string key, T defaultValue) where T : struct, IConvertible, IFormattable, IComparable;
    }
}
